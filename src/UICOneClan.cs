/*
 * Shows one clan's profile: its name, total points, member count, description, icon and member
 * list, along with a top button and an edit button whose visibility depends on the player's own
 * clan. preInitOneClanView finds or creates the panel, stores the StAlliance and calls
 * refreshOneClanView, which also records isMyClan, isHaseClan and the player's own member entry.
 * Clicking a member opens a UIPVisit popup whose management buttons depend on both the player's
 * post and the target's post. Each management choice shows a UIPAlert and, once confirmed, sends
 * its request through Net.Client(). The top button leaves or joins, and the edit button hands this
 * panel to a callback supplied by the caller.
 */
using UnityEngine;

public class UICOneClan : UIPBase
{
	/// <summary>
	/// 军团简介上的一些控件
	/// </summary>
    public UISprite acIconSpr;
    public UILabel ocName;
    public UILabel ocPointMS;
    public UILabel ocPointVal;
    public UILabel ocMembersMS;
    public UILabel ocMembersVal;
    public UILabel ocDesc;

    public UITable clanMemberTable;

    public UILabel ocTopBtnLab;
    public UILabel ocTopBtn2Lab;
    public UnityEngine.GameObject ocTopBtn;
    public UnityEngine.GameObject ocTopBtn2;
    public UnityEngine.GameObject prefableOCMember;

    /// <summary>
    /// 当前查看的军团的信息
    /// </summary>
    public StAlliance oneClanEntity = null;
    /// <summary>
    /// Passed to goToVisitTargetView when a member is visited.
    /// </summary>
    public CallbackNoneParam visitMemberExceFun = null;

    /// <summary>
    /// Cached by refreshOneClanView and read by the click handlers, so they act on the state from
    /// the last refresh.
    /// </summary>
    private bool isMyClan = false;
    private bool isHaseClan = false;
    private CallbackWithParam exceFunOnClickBtn2 = null;
    /// <summary>
    /// The player's own entry in their clan, set only when the viewed clan is theirs;
    /// clickOneClanMember reads its post.
    /// </summary>
    private StAllianceMember selfMem = null;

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
    /// 初始化军团简介视图所要的内容
    /// </summary>
    /// <returns></returns>
    public static GameObject preInitOneClanView(GameObject parent, GameObject selfPre, StAlliance pam, Vector3 pos, CallbackWithParam exceFunWhenClickBtn2 = null)
    {
        // Same find-or-create pattern as the chat panel: reuse a child named Panel_OneClan,
        // otherwise instantiate the prefab and rename it.
        Transform mTr = parent.transform.FindChild("Panel_OneClan");
        UICOneClan comInCurParent = null;
        if (mTr != null)
        {
            comInCurParent = mTr.GetComponent<UICOneClan>();
        }

        if (comInCurParent == null)
        {
            mTr = NGUITools.AddChild(parent, selfPre).transform;
            comInCurParent = mTr.GetComponent<UICOneClan>();
        }

        comInCurParent.oneClanEntity = pam;
        comInCurParent.initOneClanView();
        mTr.localPosition = pos;
        mTr.name = "Panel_OneClan";
        // Assigned after the view is built and read only when the edit button is clicked; left at
        // its null default, the button does nothing.
        comInCurParent.exceFunOnClickBtn2 = exceFunWhenClickBtn2;

        return mTr.gameObject;
    }

    /// <summary>
    /// 首次加载时,初始化一些文本数据
    /// </summary>
    public void initOneClanView()
    {
        if (oneClanEntity == null) return;
        refreshOneClanView();
    }

    /// <summary>
    /// 再次显示时只需要修改一下无变化的数据
    /// </summary>
    public void refreshOneClanView()
    {
        // With no clan assigned, the panel is left unchanged and is not activated.
        if (oneClanEntity == null) return;

        // The player counts as being in a clan when their alliance id is above zero; the viewed
        // clan is their own when the two ids match.
        isHaseClan = (StorageStruct.my.alliance != null && StorageStruct.my.alliance.id > 0);
        isMyClan = StorageStruct.my.alliance != null && StorageStruct.my.alliance.id == oneClanEntity.id;

        string topBtnLab = string.Empty;

        ocTopBtn2Lab.text = data.DTexts.getStrByTid("TID_ALLIANCE_BUTTON_EDIT");
        // The edit button is hidden on every refresh and shown again below only for the player's
        // own clan when their post equals TYPE_ONE.
        ocTopBtn2.SetActive(false);

        if (isMyClan)
        {
            // Looked up here and kept so that clickOneClanMember can choose which options to
            // offer.
            selfMem = StorageStruct.my.alliance.getMemberByUid(StorageStruct.my.id);
            topBtnLab = data.DTexts.getStrByTid("TID_ALLIANCE_BUTTON_LEAVE");
            ocTopBtn.SetActive(true);

            if (selfMem.post == StorageStruct.TYPE_ONE)
            {
                ocTopBtn2.SetActive(true);
            }
        }
        else
        {
            // For another clan the top button means join. It is hidden while the player is in any
            // clan; otherwise it is shown only if the building returned by getClanStB exists at
            // level 1 or higher.
            topBtnLab = data.DTexts.getStrByTid("TID_BUTTON_JOIN");
            if (isHaseClan)
            {
                ocTopBtn.SetActive(false);
            }
            else
            {
                bool haseBar = false;
                StBuilding jl = StorageStruct.my.getClanStB();
                if (jl != null)
                {
                    haseBar = jl.lvl >= 1;
                }
                ocTopBtn.SetActive(haseBar);
            }
        }

        ocName.text = oneClanEntity.name;
         
        ocPointMS.text = data.DTexts.getStrByTid("TID_CLAN_TOTAL_POINTS");
        ocPointVal.text = oneClanEntity.allPoints + string.Empty;

        ocMembersMS.text = data.DTexts.getStrByTid("TID_CLAN_MEMBERS");
        // For example, 12 current members and a limit of 50 give "12 / 50".
        ocMembersVal.text = oneClanEntity.curMemberNum + " / " + oneClanEntity.maxMemberNum();

        ocDesc.text = oneClanEntity.desc;


        ocTopBtnLab.text = topBtnLab;

        // The clan's icon index selects an entry in UIOwnerAC.icons, which is cast to the sprite
        // name and fitted into 90 by 90.
        string tarIconStr = (string)UIOwnerAC.icons[oneClanEntity.icon];
        UIDataUtil.setUIImgAutoScale(acIconSpr, tarIconStr, 90f, 90f);

        UIScrollList.reListForTable(clanMemberTable, prefableOCMember,
            oneClanEntity.allianceMembers, typeof(CellClanMembers), clanMemberView);

        gameObject.SetActive(true);
    }

    private void clanMemberView(GameObject obj, object o)
    {
        CellClanMembers mCell = obj.GetComponent<CellClanMembers>();
        StAllianceMember itInfo = (StAllianceMember)o;
        mCell.clanMenber = itInfo;
        mCell.initClanMemberView(clickOneClanMember);
    }

    /// <summary>
    /// Builds the popup for a clicked member. Outside the player's own clan, or when the player's
    /// post is neither 1 nor 2, only a visit option is offered; clicking oneself in one's own clan
    /// opens nothing.
    /// </summary>
    private void clickOneClanMember(object o)
    {
        CellClanMembers mCell = (CellClanMembers)o;
        int cId = mCell.clanMenber.userId;
        string uName = mCell.clanMenber.userName;
        string visitBtn1 = data.DTexts.getStrByTid("TID_VISIT_BUTTON");

        if (isMyClan)
        {
            if (cId != StorageStruct.my.id)
            {
                string btn1Str = data.DTexts.getStrByTid("TID_KICK_OUT_FROM_ALLIANCE");
                string btn3Str = data.DTexts.getStrByTid("TID_ALLIANCE_ROLE_LEADER");

                // Post 1 gets visit, the admin button and kick, plus a member button when the
                // target's post is 2 or a leader button otherwise. Post 2 gets leader and kick
                // buttons only for targets whose post is 3.
                switch (selfMem.post)
                {
                    case 1:
                        string btn2Str = data.DTexts.getStrByTid("TID_ALLIANCE_ROLE_ADMIN");
                        string btnTitleStr = data.DTexts.getStrByTid("TID_ALLIANCE_ROLE_MEMBER");
                        if (mCell.clanMenber.post == 2)
                        {
                            UIPVisit.self.initVisitView(uName, visitBtn1, btn2Str, btnTitleStr, btn1Str,
                                clickVisitClanMember, cId, clickSetClanAdim, mCell.clanMenber, clickSetMember, mCell.clanMenber,
                                clickKickOut, mCell.clanMenber, false);
                        }
                        else
                        {
                            UIPVisit.self.initVisitView(uName, visitBtn1, btn2Str, btn3Str, btn1Str,
                                clickVisitClanMember, cId, clickSetClanAdim, mCell.clanMenber, clickSetLeader, mCell.clanMenber,
                                clickKickOut, mCell.clanMenber, false);
                        }
                        break;
                    case 2:
                        if (mCell.clanMenber.post == 3)
                        {
                            UIPVisit.self.initVisitView(uName, visitBtn1, btn3Str, btn1Str,
                                clickVisitClanMember, cId, clickSetLeader, mCell.clanMenber, clickKickOut, mCell.clanMenber, false);
                        }
                        else
                        {
                            UIPVisit.self.initVisitView(uName, visitBtn1, 
                                clickVisitClanMember, cId, false);
                        }
                        break;
                    default:
                        UIPVisit.self.initVisitView(uName, visitBtn1, 
                            clickVisitClanMember, cId, false);
                        break;
                }
            }
        }
        else
        {
            UIPVisit.self.initVisitView(uName, visitBtn1, 
                clickVisitClanMember, cId, false);
        }
    }

    private void clickVisitClanMember(object o)
    {
        // The boxed user id given to the popup as the visit argument.
        int uId = (int)o;
        UIDataUtil.goToVisitTargetView(uId, visitMemberExceFun);
    }

    /// <summary>
    /// Each management action takes two steps: this method shows a confirmation with the member's
    /// name inserted, and the matching sure* method sends the request only once it is confirmed.
    /// </summary>
    private void clickSetClanAdim(object o)
    {
        StAllianceMember mSAM = (StAllianceMember)o;

        string titleStr = data.DTexts.getStrByTid("TID_PROMOTE_TO_ADMIN_CONFIRMATION_TITLE");
        string contStr = data.DTexts.getStrByTid("TID_PROMOTE_TO_ADMIN_CONFIRMATION");
        contStr = UIDataUtil.getRepleaseStr(contStr, mSAM.userName);
        UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
        UIPAlert.self.initView(titleStr, contStr, sureSetClanAdmin, mSAM);
    }

    private void sureSetClanAdmin(object o)
    {
        StAllianceMember mSAM = (StAllianceMember)o;
        // Sends TYPE_ONE as this member's new post; the leader and member handlers send TYPE_TWO
        // and TYPE_THREE.
        Net.Client().upgradeMember(mSAM.userId, StorageStruct.TYPE_ONE);
    }

    private void clickSetLeader(object o)
    {
        StAllianceMember mSAM = (StAllianceMember)o;

        string titleStr = data.DTexts.getStrByTid("TID_PROMOTE_TO_ADMIN_CONFIRMATION_TITLE");
        string contStr = data.DTexts.getStrByTid("TID_PROMOTE_TO_LEADER_CONFIRMATION");
        contStr = UIDataUtil.getRepleaseStr(contStr, mSAM.userName);
        UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
        UIPAlert.self.initView(titleStr, contStr, sureSetClanLeader, mSAM);
    }

    private void sureSetClanLeader(object o)
    {
        StAllianceMember mSAM = (StAllianceMember)o;
        Net.Client().upgradeMember(mSAM.userId, StorageStruct.TYPE_TWO);
    }

    private void clickSetMember(object o)
    {
        StAllianceMember mSAM = (StAllianceMember)o;

        string titleStr = data.DTexts.getStrByTid("TID_DEMOTE_TO_MEMBER_CONFIRMATION_TITLE");
        string contStr = data.DTexts.getStrByTid("TID_DEMOTE_TO_MEMBER_CONFIRMATION");
        contStr = UIDataUtil.getRepleaseStr(contStr, mSAM.userName);
        UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
        UIPAlert.self.initView(titleStr, contStr, sureSetClanMember, mSAM);
    }

    private void sureSetClanMember(object o)
    {
        StAllianceMember mSAM = (StAllianceMember)o;
        Net.Client().upgradeMember(mSAM.userId, StorageStruct.TYPE_THREE);
    }

    private void clickKickOut(object o)
    {
        StAllianceMember mSAM = (StAllianceMember)o;

        string titleStr = data.DTexts.getStrByTid("TID_KICK_MEMBER_CONFIRMATION_TITLE");
        string contStr = data.DTexts.getStrByTid("TID_KICK_MEMBER_CONFIRMATION");
        contStr = UIDataUtil.getRepleaseStr(contStr, mSAM.userName);
        UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
        UIPAlert.self.initView(titleStr, contStr, sureKickOutOne, mSAM);
    }

    private void sureKickOutOne(object o)
    {
        StAllianceMember mSAM = (StAllianceMember)o;
        Net.Client().expelMember(mSAM.userId);
    }

    /// <summary>
    /// For the player's own clan this asks to leave. Otherwise it joins only when the player has no
    /// clan and buildingMaxLvl(15) is above zero; in every other case the click does nothing.
    /// </summary>
    private void clickOCTopBtn()
    {
        if (isMyClan)
        {
            string titleStr = data.DTexts.getStrByTid("TID_ALLIANCE_LEAVE_CONFIRMATION_TITLE");
            string tStr = data.DTexts.getStrByTid("TID_ALLIANCE_LEAVE_CONFIRMATION");
            UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
            UIPAlert.self.initView(titleStr, tStr, sureExitAC, null);
        }
        else
        {
            //判断时候有军团大厅
            if (!isHaseClan)
            {
                int lv = StorageStruct.my.buildingMaxLvl(15);
                if (lv > 0)
                {
                    Net.Client().joinAlliance(oneClanEntity.id);
                }
            }
        }
    }

    void sureExitAC(object o)
    {
        //set loading to force exit
        UIPRequestLoading.self.initLoadingView();

        // Pending join requests are cleared before the leave request goes out.
        StorageStruct.my.clanJoinRequests = null;
        // The clan's creator disbands it; any other member only quits.
        if (oneClanEntity.createUserId == StorageStruct.my.id)
        {
            Net.Client().disbandAlliance();
        }
        else
        {
            Net.Client().quitAlliance();
        }
    }

    /// <summary>
    /// Passes this panel itself, so the callback can read oneClanEntity.
    /// </summary>
    private void clickOCTopBtn2()
    {
        if (exceFunOnClickBtn2 != null)
        {
            exceFunOnClickBtn2(this);
        }
    }
}
