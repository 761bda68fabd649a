/*
 * Lets the player search for clans by name and lists the results. clickClanSearchbtn checks the
 * query and sends it to the server. refreshSearchResultView draws whatever
 * StorageStruct.my.searchAllians holds, and clicking a result passes its StAlliance to
 * exceFunWhenClickOneClan.
 */
using UnityEngine;



public class UICSearchClan : UIPBase {
    public UITable searchTable;
    public UILabel searchMS;
    public UILabel searchMS1;
    public UILabel searchBtnLab;
    public UIInput searchInp;
    public GameObject prefableClan;
    public CallbackWithParam exceFunWhenClickOneClan;

    /// <summary>
    /// The last submitted query, kept so that reopening the panel shows it again and the results
    /// header can quote it.
    /// </summary>
    private string inpStr = string.Empty;

    private void OnClick()
    {

    }

    public override bool isAddScaleEffect()
    {
        return false;
    }

    public override bool isAddBoxCollider()
    {
        return false;
    }

    public override void initSelfView()
    {
        base.initSelfView();
    }

    /// <summary>
    /// Finds or creates the child Panel_SearchClan, fills it in and places it at pos.
    /// </summary>
    public static GameObject preInitSearchClanView(GameObject parent, GameObject selfPre, Vector3 pos)
    {
        Transform mTr = parent.transform.FindChild("Panel_SearchClan");
        UICSearchClan comInCurParent = null;
        if (mTr != null)
        {
            comInCurParent = mTr.GetComponent<UICSearchClan>();
        }

        if (comInCurParent == null)
        {
            mTr = NGUITools.AddChild(parent, selfPre).transform;
            comInCurParent = mTr.GetComponent<UICSearchClan>();
        }

        comInCurParent.initSearchACView();
        mTr.localPosition = pos;
        mTr.name = "Panel_SearchClan";
        return mTr.gameObject;
    }

    public void initSearchACView()
    {
        searchMS.text = data.DTexts.getStrByTid("TID_ALLIANCE_SEARCH");
        searchBtnLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_BUTTON_SEARCH");
        searchInp.text = inpStr;
        refreshSearchResultView();
    }

    private void clickClanSearchbtn()
    {
        // Queries shorter than 2 characters after trimming are refused with a notice; for example,
        // " a " becomes "a" and is rejected. The trimmed text is stored even when it is rejected.
        inpStr = searchInp.text.Trim();
        if (inpStr.Length < 2)
        {
            UIDataUtil.noticeInfo("TID_TOO_SHORT_ALLIANCE_NAME", Color.red);
            return;
        }
        // Only sends the request; this method does not redraw the list itself.
        Net.Client().searchAlliance(inpStr);
    }

    public void refreshSearchResultView()
    {
        if (StorageStruct.my.searchAllians != null)
        {
            string mstr = string.Empty;
            // With no stored query the hint text is shown; otherwise the results header is shown
            // with the query inserted.
            if (string.Empty.Equals(inpStr))
            {
                mstr = data.DTexts.getStrByTid("TID_ALLIANCE_SEARCH_HINT");
            }
            else
            {
                mstr = data.DTexts.getStrByTid("TID_CLAN_SEARCH_RESULTS");
                mstr = UIDataUtil.getRepleaseStr(mstr, inpStr);
            }
            searchMS1.text = mstr;
            UIScrollList.reListForTable(searchTable, prefableClan,
                StorageStruct.my.searchAllians, typeof(CellClan), cellClanView);
        }
        else
        {
            searchMS1.text = data.DTexts.getStrByTid("TID_ALLIANCE_SEARCH_HINT");
        }

        gameObject.SetActive(true);
    }

    private void cellClanView(GameObject obj, object o)
    {
        CellClan mCell = obj.GetComponent<CellClan>();
        mCell.oneClan = (StAlliance)o;
        mCell.initClanView(clickOneClan);
    }

    private void clickOneClan(object o)
    {
        CellClan mCell = (CellClan)o;
        if (exceFunWhenClickOneClan != null)
        {
            exceFunWhenClickOneClan(mCell.oneClan);
        }
    }
}
