/*
 * Fills the troop housing panel. Info mode shows occupied space against total housing space as
 * text and a bar, then a grid of the player's characters followed by placeholder cells. Upgrade
 * mode shows this level's housing space relative to the highest level's, adding "+n" and an extra
 * slider segment when a next level exists.
 */
using System.Collections;
using UnityEngine;

public class UITroopHourse : UIBuiding
{
    public static UITroopHourse self;
    public GameObject prefableArmy;
    public GameObject armyGrid;
    public UILabel capLab;
    public UILabel troopLab;
    public UISlider capBar;
    private GameObject capBarAdd;
    private string capStr = string.Empty;

    public UITroopHourse()
    {
        self = this;
    }

    public override void preInitView(bool isUp)
    {
        base.preInitView(isUp);
        capStr = data.DTexts.getStrByTid("TID_UNIT_STORAGE_CAPACITY_ALL");
        troopLab.text = data.DTexts.getStrByTid("TID_HOUSING_TROOPS_INSIDE");
        troopLab.gameObject.SetActive(!isUp);
        if (capBarAdd != null)
        {
            capBarAdd.SetActive(false);
        }
    }

    public override void specialInfoView()
    {
        base.specialInfoView();
        if (UIDataUtil.currStUser == null)
        {
            return;
        }
        // Example: 30 of 50 space used shows "30/50" and a bar of 0.6.
        int num = UIDataUtil.currStUser.getOwnCharacetersSpace();
        int num2 = UIDataUtil.currStUser.getTroopHouseAllSpace();
        float sliderValue = 0f;
        sliderValue = num * 1f / num2;
        capLab.text = UIDataUtil.getRepleaseStr(capStr, num + "/" + num2);
        capBar.sliderValue = sliderValue;
        UIGrid component = armyGrid.GetComponent<UIGrid>();
        int kindNum = data.DCharacters.getKindNum();
        ArrayList arrayList = new ArrayList();
        if (UIDataUtil.currStUser.characters != null)
        {
            arrayList = UIDataUtil.currStUser.characters;
        }
        int num3 = arrayList.Count;
        resetList(component, prefableArmy, arrayList, typeof(CellOwnArmy), haveArmyView);
        // Placeholder cells are appended after the owned characters, starting at their count,
        // using the number of character kinds.
        ArrayList noneLstBy = UIDataUtil.getNoneLstBy(kindNum, num3);
        appendList(component, prefableArmy, noneLstBy, typeof(CellOwnArmy), num3, haveNotArmyView);
    }

    private void haveArmyView(GameObject obj, object o)
    {
        CellOwnArmy component = obj.GetComponent<CellOwnArmy>();
        component.uade.StCh = (StCharacter)o;
        // Mode 0 draws an owned character; haveNotArmyView uses mode 1 for an empty placeholder.
        component.initView(0, null);
    }

    private void haveNotArmyView(GameObject obj, object o)
    {
        CellOwnArmy component = obj.GetComponent<CellOwnArmy>();
        component.initView(1, null);
    }

    public override void specialUpgradeView()
    {
        base.specialUpgradeView();
        Database.Building building = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
        float sliderValue = 0f;
        string formatString = string.Empty;
        float num = 0f;
        // Example: space 20 now, 25 next, 60 at the highest level gives bar 0.333, label "20+5"
        // and an added segment of 5/60. At the highest level num stays 0.
        sliderValue = uide.bEntity.HousingSpace * 1f / building.HousingSpace;
        if (building.ID != uide.bEntity.ID)
        {
            num = uide.nextLvlBent.HousingSpace - uide.bEntity.HousingSpace;
            formatString = UIDataUtil.getRepleaseStr(capStr, uide.bEntity.HousingSpace + "+" + num);
        }
        else
        {
            formatString = UIDataUtil.getRepleaseStr(capStr, uide.bEntity.HousingSpace);
        }
        capLab.text = formatString;
        capBar.sliderValue = sliderValue;
        addNextCapView(sliderValue, num / building.HousingSpace);
    }

    private void addNextCapView(float bl1, float bl2)
    {
        // Keeps the object returned by addUISliderNextView so preInitView can hide it the next
        // time the panel opens.
        capBarAdd = addUISliderNextView(capBarAdd, capBar, "capBarAddSpr", bl1, bl2);
    }
}
