using UnityEngine;
using System.Collections;

/// <summary>
/// Barrack info and upgrade panel. Info shows the training queue against the barrack's capacity
/// (UnitProduction) and the troops it trains, each with the number queued; upgrade shows the
/// capacity gain and the troops the next level unlocks.
/// </summary>
public class UIBarrack : UIBuiding
{
    public static UIBarrack self;

    public GameObject prefableUnlock;
    public GameObject armyGrid;
    public GameObject unlockGrid;
    public UILabel capLab;
    public UILabel unLockLab;
    public UISlider capBar;
    private GameObject capBarAdd;
    private string capStr = string.Empty;

    public UIBarrack()
    {
        self = this;
    }

    public override void preInitView(bool isUp)
    {
        base.preInitView(isUp);
        unLockLab.text = data.DTexts.getStrByTid(isUp ? "TID_UNLOCK_BARRACK_TROOP" : "TID_BARRACK_TROOPS");
        capStr = data.DTexts.getStrByTid("TID_TRAINING_CAPACITY");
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
        int bid = uide.stbEnt.id;
        int num = UIDataUtil.currStUser.getTrainingArmySpaceByUserBuildingId(bid);
        int all = uide.bEntity.UnitProduction;
        capLab.text = UIDataUtil.getRepleaseStr(capStr, num + "/" + all);
        capBar.sliderValue = num * 1f / all;

        ArrayList list = UIDataUtil.currStUser.getBarrckCanTrain(bid);
        resetList(armyGrid.GetComponent<UIGrid>(), prefableUnlock, list, typeof(CellUnLock), trainArmyView);
    }

    private void trainArmyView(GameObject obj, object o)
    {
        Database.Character one = (Database.Character)o;
        StCharacterFactoryItem item = UIDataUtil.currStUser.getStcFItemByBidGid(uide.stbEnt.id, one.GID);
        obj.GetComponent<CellUnLock>().initView(false, item == null ? 0 : item.num, UIDataUtil.getArmyImgStr(one.Name));
    }

    public override void specialUpgradeView()
    {
        base.specialUpgradeView();
        Database.Building maxStDB = data.DBuildings.maxLvl(uide.bEntity.GID);
        int bb = uide.bEntity.UnitProduction;
        float cf = (float)bb / (float)maxStDB.UnitProduction;
        float perVal = 0;
        string cStpStr = string.Empty;
        // The troops to unlock are listed only when there is a next level.
        if (maxStDB.ID != uide.bEntity.ID)
        {
            perVal = uide.nextLvlBent.UnitProduction - bb;
            cStpStr = UIDataUtil.getRepleaseStr(capStr, bb + "+" + perVal);
            ArrayList list = StorageStruct.my.getBarrckNextLvlCanTrain(uide.stbEnt.id);
            resetList(unlockGrid.GetComponent<UIGrid>(), prefableUnlock, list, typeof(CellUnLock), unlockView);
        }
        else
        {
            cStpStr = UIDataUtil.getRepleaseStr(capStr, bb);
        }
        capLab.text = cStpStr;
        capBar.sliderValue = cf;
        capBarAdd = addUISliderNextView(capBarAdd, capBar, "capBarAddSpr", cf, perVal / maxStDB.UnitProduction);
    }

    private void unlockView(GameObject obj, object o)
    {
        Database.Character one = (Database.Character)o;
        obj.GetComponent<CellUnLock>().initView(true, 0, UIDataUtil.getArmyImgStr(one.Name));
    }
}
