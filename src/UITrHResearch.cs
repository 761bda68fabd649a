/*
 * Drives the laboratory research panel. initSelfView takes the SLaboratory from uide.sfObject, or
 * closes at once if there is none; it then marks it as shown, registers refreshAllView as its UI
 * callback, resets the view and draws the top area and the research grid. The top area shows
 * either the idle prompts, when UIDataUtil.isEnoughOrderForLab is true, or the item in progress
 * with its remaining time and the diamond price to finish now. isChangeOnce is set whenever
 * something changes and cleared once the title and image have been redrawn, so repeated timer
 * refreshes only update the time labels. Clicking a grid cell opens a troop or spell info view
 * whose upgrade button leads to exceFunClickBtnUp.
 */
using System.Collections;
using UnityEngine;

public class UITrHResearch : UIPBase
{
    public static UITrHResearch self;
    public GameObject backBtnObj;
    public GameObject finishBtnObj;
    public GameObject prefableTroop;
    public GameObject researchGrid;
    public UILabel title;
    public UILabel lab_1;
    public UILabel lab_2;
    public UILabel lab_3;
    public UILabel lab_4;
    public UILabel lab_5;
    public UILabel finishLab;
    public UISprite topWtSpr;
    /// <summary>
    /// Laboratory behind this panel, set in initSelfView; later methods use it without a null
    /// check, so they rely on initSelfView having set it.
    /// </summary>
    private SLaboratory _slaboratory;
    /// <summary>
    /// Diamond price to finish the current research, recomputed on each top-area refresh and read
    /// by clickTopBtnToFinishResearch.
    /// </summary>
    private int finishNowCostDia = 0;
    public GameObject prefableUIC;
    private GameObject armyInfoObj;
    public GameObject prefableUICSpell;
    private GameObject spellInfoObj;
    /// <summary>
    /// Starts true so the first top-area draw sets the title and image.
    /// </summary>
    private bool _isChangeOnce = true;

    public UITrHResearch()
    {
        self = this;
    }

    public override void initSelfView()
    {
        base.initSelfView();
        if (uide == null || uide.sfObject == null)
        {
            clickCloseView();
            return;
        }
        _slaboratory = (SLaboratory)uide.sfObject;
        _slaboratory.isShowUI = true;
        // The laboratory calls refreshAllView through this delegate, which is how the panel
        // redraws while a research is running.
        _slaboratory.exceUIFun = refreshAllView;
        initSetStateView();
        initTopStateView();
        initTopView();
        initBotView();
    }

    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
        // Lets the laboratory know the panel is gone; this uses the _slaboratory stored by
        // initSelfView.
        _slaboratory.isShowUI = false;
    }

    public bool isChangeOnce
    {
        get
        {
            return _isChangeOnce;
        }
        set
        {
            _isChangeOnce = value;
        }
    }

    private void initSetStateView()
    {
        if (armyInfoObj != null)
        {
            armyInfoObj.SetActive(false);
        }
        if (spellInfoObj != null)
        {
            spellInfoObj.SetActive(false);
        }
        backBtnObj.SetActive(false);
        finishNowCostDia = 0;
    }

    private void initTopStateView()
    {
        isChangeOnce = true;
        lab_1.text = string.Empty;
        lab_2.text = string.Empty;
        lab_3.text = string.Empty;
        lab_4.text = string.Empty;
        lab_5.text = string.Empty;
        finishBtnObj.SetActive(false);
    }

    /// <summary>
    /// If the laboratory has no timer running yet, it asks it to start one that calls back into
    /// this method. The grid is rebuilt only after a change, while the top area is refreshed on
    /// every call.
    /// </summary>
    private void refreshAllView(object o = null)
    {
        if (!_slaboratory.isHasTimer)
        {
            _slaboratory.initLaboratoryInvoke(refreshAllView, o);
        }
        if (isChangeOnce)
        {
            initBotView();
        }
        initTopView();
    }

    private void initTopView()
    {
        // True when the laboratory is free for a new research; the top area then shows prompts
        // instead of progress.
        bool flag = UIDataUtil.isEnoughOrderForLab();
        string empty = string.Empty;
        string species = string.Empty;
        string empty2 = string.Empty;
        string empty3 = string.Empty;
        if (flag)
        {
            initTopStateView();
            empty = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_TROOP_TITLE");
            species = "icon_head";
            empty2 = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_1");
            empty3 = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_2");
            // Stops the laboratory's timed invoke while idle, since there is no remaining time to
            // count down.
            _slaboratory.cancelLaboratoryInvoke();
            // A research the timer finished shows its next level in the cells.
            initBotView();
        }
        else
        {
            // Labels and the finish button that never change during one research are set only on
            // the first draw after a change.
            if (isChangeOnce)
            {
                clickBackTo();
                finishBtnObj.SetActive(true);
                empty = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_ALREADY_IN_PROGRESS");
                // objectType 1 means the research in progress is a spell; otherwise it is a
                // character, and its name picks the image.
                if (StorageStruct.my.laboratoryfactory.objectType == 1)
                {
                    species = StorageStruct.my.laboratoryfactory.getResearchSpell().Name;
                }
                else
                {
                    species = StorageStruct.my.laboratoryfactory.getResearchCharacter().Name;
                }
                species = UIDataUtil.getArmyImgStr(species);
                lab_1.text = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_3");
                lab_3.text = data.DTexts.getStrByTid("TID_TOTAL_TRAINING_TIME");
                lab_5.text = data.DTexts.getStrByTid("TID_UPGRADE_FINISH_NOW");
            }

            // Remaining time in milliseconds is the total research time (hours times 3600000)
            // minus the time since upgradeDate. For example a 2 hour research started 30 minutes
            // ago gives 7200000 - 1800000 = 5400000.
            long num = Toolkit.DateEx.newDateLong(false);
            long num2 = _slaboratory._uade.StLF.upgradeDate;
            long num3 = num - num2;
            long num4 = 0L;
            long num5 = 0L;
            empty2 = data.DTexts.getStrByTid("TID_ITEM_LEVEL");
            switch (_slaboratory._uade.curDT)
            {
                case UIDataUtil.DataType.Army:
                    num4 = _slaboratory._uade.Army.UpgradeTimeH * 3600000L;
                    empty2 = UIDataUtil.getRepleaseStr(empty2, data.DTexts.getStrByTid(_slaboratory._uade.Army.TID));
                    // The label shows the level being researched, one above the item's current
                    // level.
                    empty2 = UIDataUtil.getRepleaseStr(empty2, _slaboratory._uade.Army.Lvl + 1);
                    break;
                case UIDataUtil.DataType.Magic:
                    num4 = _slaboratory._uade.SpellOne.UpgradeTimeH * 3600000L;
                    empty2 = UIDataUtil.getRepleaseStr(empty2, data.DTexts.getStrByTid(_slaboratory._uade.SpellOne.TID));
                    empty2 = UIDataUtil.getRepleaseStr(empty2, _slaboratory._uade.SpellOne.Lvl + 1);
                    break;
            }
            num5 = num4 - num3;
            // The price to finish now comes from the remaining time and is kept in
            // finishNowCostDia for the finish button.
            finishNowCostDia = (int)UIDataUtil.getDiamondsCostByTime(num5);
            empty3 = UIDataUtil.getTimeStrMS(num5, true);
            finishLab.text = finishNowCostDia + string.Empty;
        }
        // Title and image are redrawn once per change, and clearing the flag keeps later timer
        // ticks from redrawing them again.
        if (isChangeOnce)
        {
            UIDataUtil.setUIImgAutoScale(topWtSpr, species, 0f, 0f);
            title.text = empty;
            isChangeOnce = false;
        }
        lab_2.text = empty2;
        lab_4.text = empty3;
    }

    /// <summary>
    /// Finishes the current research for diamonds. With enough diamonds and a successful
    /// fastFinishUpgradeArmy, the price is deducted locally, sent to the server, the view redrawn
    /// and the purchase reported through TaklingData with count 1. Without enough diamonds the
    /// panel closes and the buy-diamonds alert opens.
    /// </summary>
    private void clickTopBtnToFinishResearch()
    {
        bool flag = UIDataUtil.isEnoughResourse("Diamonds", finishNowCostDia);
        if (flag)
        {
            bool flag2 = _slaboratory._uade.fastFinishUpgradeArmy();
            if (flag2)
            {
                UIDataUtil.getResAfterReCount("Diamonds", -finishNowCostDia);
                Net.Client().upgradeLvlFinishNow(finishNowCostDia);
                isChangeOnce = true;
                refreshAllView(null);
                TaklingData.self.OnPurchase("花费宝石立即完成研究", 1, finishNowCostDia);
            }
        }
        else
        {
            // Set before clickCloseView so the close logic sees that the main bottom bar should
            // not be shown again.
            isReShowMainBot = false;
            clickCloseView();
            UIDataUtil.costMoneyBuyDiaAlertView(uide);
        }
    }

    /// <summary>
    /// Grid order is troops that can be trained, troops that cannot, spells that can be made, then
    /// spells that cannot. num is the running start index for each appendList; for example 5
    /// trainable and 3 untrainable troops make the spells start at 8.
    /// </summary>
    private void initBotView()
    {
        UIGrid component = researchGrid.GetComponent<UIGrid>();
        int barrackMaxLvlBid = StorageStruct.my.getBarrackMaxLvlBid();
        ArrayList barrckCanTrain = StorageStruct.my.getBarrckCanTrain(barrackMaxLvlBid);
        ArrayList barrckCanNotTrain = StorageStruct.my.getBarrckCanNotTrain(barrackMaxLvlBid);
        int num = 0;
        resetList(component, prefableTroop, barrckCanTrain, typeof(CellTroopResearch), researchArmy);
        num = barrckCanTrain.Count;
        appendList(component, prefableTroop, barrckCanNotTrain, typeof(CellTroopResearch), num, researchArmy);
        num += barrckCanNotTrain.Count;
        ArrayList canMakeSpell = StorageStruct.my.getCanMakeSpell();
        ArrayList canNotMakeSpell = StorageStruct.my.getCanNotMakeSpell();
        appendList(component, prefableTroop, canMakeSpell, typeof(CellTroopResearch), num, researchSpell);
        num += canMakeSpell.Count;
        appendList(component, prefableTroop, canNotMakeSpell, typeof(CellTroopResearch), num, researchSpell);
    }

    private void researchArmy(GameObject obj, object o)
    {
        CellTroopResearch component = obj.GetComponent<CellTroopResearch>();
        // Each troop cell gets its character record and opens the troop info view when clicked.
        component.uade.Army = (Database.Character)o;
        component.uade.isMakingNotUp = false;
        component.initView(clickArmyToUpView);
    }

    private void clickArmyToUpView(object o)
    {
        // The clicked cell's data entity becomes the panel's uade, which the info view and the
        // upgrade button then read.
        uade = (UIArmsDataEntity)o;
        charateInfoView();
    }

    private void clickBackTo()
    {
        setArmyInfoState(false);
        setSpellInfoState(false);
    }

    private void researchSpell(GameObject obj, object o)
    {
        CellTroopResearch component = obj.GetComponent<CellTroopResearch>();
        component.uade.SpellOne = (Database.Spell)o;
        component.uade.isMakingNotUp = false;
        component.initView(clickSpellToUpView);
    }

    private void clickSpellToUpView(object o)
    {
        uade = (UIArmsDataEntity)o;
        spellInfo(o);
    }

    private void setArmyInfoState(bool bo)
    {
        title.gameObject.SetActive(!bo);
        backBtnObj.SetActive(bo);
        if (armyInfoObj != null)
        {
            armyInfoObj.SetActive(bo);
        }
    }

    private void charateInfoView()
    {
        // Opens only when both the current and the next level exist, so an item at its last level
        // shows no info view.
        if (uade != null && uade.Army != null && uade.nextArmy != null)
        {
            setArmyInfoState(true);
            Vector3 pos = new Vector3(0f, -35f, -30f);
            // The returned object is kept so setArmyInfoState and clickBackTo can hide it later.
            armyInfoObj = UICCharacter.preInitOneClanView(boxWrapObj, prefableUIC, uade, pos, true, exceFunClickBtnUp);
        }
    }

    private void setSpellInfoState(bool bo)
    {
        title.gameObject.SetActive(!bo);
        backBtnObj.SetActive(bo);
        if (spellInfoObj != null)
        {
            spellInfoObj.SetActive(bo);
        }
    }

    private void spellInfo(object o)
    {
        // Same guard for spells: a next spell level is required before the info view opens.
        if (uade != null && uade.SpellOne != null && uade.nextSpell != null)
        {
            setSpellInfoState(true);
            Vector3 pos = new Vector3(0f, -35f, -30f);
            spellInfoObj = UICSpellInfo.preInitOneClanView(boxWrapObj, prefableUICSpell, uade, pos, true, exceFunClickBtnUp);
        }
    }

    /// <summary>
    /// Upgrade button handler from the info views. If the item cannot be upgraded directly, a busy
    /// laboratory gets a red notice; otherwise the player is offered to buy the missing resources
    /// with diamonds, continuing to upgradingArmyOk.
    /// </summary>
    private void exceFunClickBtnUp(object o)
    {
        bool flag = true;
        flag = uade.isCanUpgrade();
        if (!flag)
        {
            if (!UIDataUtil.isEnoughOrderForLab())
            {
                UIDataUtil.noticeInfo("TID_POPUP_UPGRADE_4", Color.red);
                return;
            }
            uade.costDiaBuyResView(upgradingArmyOk, null);
        }
        else
        {
            upgradingArmyOk(null);
        }
    }

    /// <summary>
    /// Marks a change so the next refresh redraws the grid and the top area's title and image.
    /// </summary>
    private void upgradingArmyOk(object o)
    {
        isChangeOnce = true;
        refreshAllView(o);
    }
}
