using UnityEngine;
using System.Collections;

/// <summary>
/// Clan castle info and upgrade panel. Info shows the clan troops inside against the castle's
/// housing space; upgrade shows the space gain of the next level.
/// </summary>
public class UIAllianceCastle : UIBuiding
{
    public static UIAllianceCastle self;

    public GameObject prefableArmy;
    public GameObject armyGrid;
    public UILabel capLab;
    public UILabel troopLab;
    public UISlider capBar;
    private GameObject capBarAdd;
    private string capStr = string.Empty;

    public UIAllianceCastle()
    {
        self = this;
    }

    public override void preInitView(bool isUp)
    {
        base.preInitView(isUp);
        capStr = data.DTexts.getStrByTid("TID_CLAN_CASTLE_CAPACITY");
        troopLab.text = data.DTexts.getStrByTid("TID_CLAN_CASTLE_TROOPS_INSIDE");
        troopLab.gameObject.SetActive(!isUp);
        if (capBarAdd != null)
        {
            capBarAdd.SetActive(false);
        }
    }

    public override void specialInfoView()
    {
        base.specialInfoView();
        StUser user = UIDataUtil.currStUser;
        if (user == null)
        {
            return;
        }
        ArrayList list = user.allianceCharacters != null ? user.allianceCharacters : new ArrayList();
        int num = user.getArmySpaceByLst(list);
        int all = uide.bEntity.HousingSpace;
        capLab.text = UIDataUtil.getRepleaseStr(capStr, num + "/" + all);
        capBar.sliderValue = num * 1f / all;
        resetList(armyGrid.GetComponent<UIGrid>(), prefableArmy, list, typeof(CellOwnArmy), armyView);
    }

    private void armyView(GameObject obj, object o)
    {
        CellOwnArmy cell = obj.GetComponent<CellOwnArmy>();
        cell.uade.StCh = (StCharacter)o;
        cell.initView(0, null);
    }

    public override void specialUpgradeView()
    {
        base.specialUpgradeView();
        Database.Building maxStDB = data.DBuildings.maxLvl(uide.bEntity.GID);
        int bb = uide.bEntity.HousingSpace;
        float cf = (float)bb / (float)maxStDB.HousingSpace;
        float perVal = 0;
        string cStpStr = string.Empty;
        if (maxStDB.ID != uide.bEntity.ID)
        {
            perVal = uide.nextLvlBent.HousingSpace - bb;
            cStpStr = UIDataUtil.getRepleaseStr(capStr, bb + "+" + perVal);
        }
        else
        {
            cStpStr = UIDataUtil.getRepleaseStr(capStr, bb);
        }
        capLab.text = cStpStr;
        capBar.sliderValue = cf;
        capBarAdd = addUISliderNextView(capBarAdd, capBar, "capBarAddSpr", cf, perVal / maxStDB.HousingSpace);
    }
}
