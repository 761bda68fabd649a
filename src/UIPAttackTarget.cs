/*
 * Drives the in-battle panel for an attack on another player's base or a PVE target, from the
 * pre-attack countdown through troop deployment to the result screen. initSelfView fills the
 * labels and troop grid from StorageStruct.attLoot and StorageStruct.targert. firstReduceTime then
 * starts a once-a-second countdown, and when it runs out attackTimeChange calls
 * attackingTimeChange. That call switches to the attack phase the first time and ends the battle
 * the second time. reduceChooseArmyNum deploys one unit from the chosen cell, reports the attack
 * start on the first deploy and records each unit with its delay. attackEnd runs once, guarded by
 * isExceAttackEnd, and opens UIPAttackEnd.
 */
using UnityEngine;
using System.Collections;
using System;
public class UIPAttackTarget : UIPBase
{
    /// <summary>
    /// Set by the constructor; UIPCloud reaches this panel through it, and the last instance built
    /// overwrites it.
    /// </summary>
    public static UIPAttackTarget self = null;
   
    /// <summary>
    /// Set by UIPCloud before the panel shows and cleared in operateWhenCloseView; a revenge attack
    /// hides the right-hand buttons and passes false as the last argument of beginAttack3.
    /// </summary>
    private bool _isRevenge = false;
    public bool isRevenge
    {
        get 
        { 
            return _isRevenge; 
        }
        set 
        { 
            _isRevenge = value; 
        }
    }

    /// <summary>
    /// PVE mode starts no countdown timers, blanks the time labels and hides pointBoxObj.
    /// </summary>
    private bool _isPVE = false;
    public bool isPVE
    {
        get 
        {
            return _isPVE; 
        }

        set 
        {
            _isPVE = value; 
        }
    }

 
    public UILabel lvlLab;
    public UILabel nameLab;
    public UILabel topBtnLab;

    public UILabel timeMs;
    public UILabel timeVal;

    public UILabel lootMs;
    public UILabel lootGold;
    public UILabel lootExlir;
    public UILabel lootPoint;
    public UILabel lostPoint;
    public UILabel lostPointVal;

    public UILabel botMS;
    public UILabel btnNext;
    public UILabel btnNextVal;

    public UILabel botLeftMS;
    public UILabel botLeftPer;

    public UILabel selfGoldMax;
    public UILabel selfGold;
    public UILabel selfExlirMax;
    public UILabel selfExlir;
    public UILabel selfDam;

    public UILabel botFullLab;

    public GameObject prefableArmy;
    public GameObject armyGrid;

    public GameObject botLeft;
    public GameObject botRight;
    public GameObject botRightFullObj;
    public GameObject botLtStar;
    public GameObject botObj;

    public GameObject topObj;

    public GameObject botMoveStar;
    public GameObject pointBoxObj;

    public UISlider goldBar;
    public UISlider exlirBar;
    public UISprite cost_Spr;

    /// <summary>
    /// Sprite names swapped onto the star children in setLeftStarViewByNum: black for unearned
    /// stars, light for earned ones.
    /// </summary>
    string star_black = "fubeng_xingxing_03";
    string star_light = "fubeng_xingxing_01";

    #region void
  
    void btnOnPress()
    {
        // Blocks scene clicks while a panel button is held, so the press does not also act on the
        // battlefield.
        GLVar.isCanClickScene = false;
    }

    void btnOnRelease()
    {
    }

    void OnDisable()
    {
        // Stops the countdown and any pending delayed endAttackFun when the panel is disabled.
        CancelInvoke();
    }
    #endregion
    public UIPAttackTarget() { self = this;}
    public override bool isAddBoxCollider()
    {
        return false;
    }

    public override bool isAddScaleEffect()
    {
        return false;
    }

    public override void initSelfView()
    {
        base.initSelfView();
        // Fills the panel only once loot data is present; the resets here make a reopened panel
        // start in the pre-attack state with no unit chosen.
        if (StorageStruct.attLoot != null)
        {
            topObj.SetActive(true);
            botObj.SetActive(true);
            // true selects the pre-attack layout: right-hand buttons possible, left damage panel
            // hidden.
            setBotLtRt(true);
            starNum = 0;
            timeL = 0;
            isAttacking = false;
            isExceAttackEnd = false;
            isSendRequstToAttack = false;
            beginAttackTime = 0;
            curChooseArmy = null;
            botMoveStar.SetActive(false);
            initViewPlayer();
        }
    }

    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
        SCfg.self.battle.end();
        CancelInvoke("attackTimeChange");
        // With attLoot cleared, a later initSelfView does nothing until new loot data is stored.
        StorageStruct.attLoot = null;
        StorageStruct.targert = null;
        isRevenge = false;
        isPVE = false;
    }

    public void firstReduceTime()
    {
        if (!isPVE)
        {
            // The first tick comes after one second, then one each second; each tick takes 1000
            // from timeL in attackTimeChange.
            InvokeRepeating("attackTimeChange", 1, 1.0f);
        }
        UIPGuide.self.setNextArrow();
    }

    private long timeL = 0;
    long beginAttackTime = 0;

    int starNum = 0;
    bool isAttacking = false;
    bool isExceAttackEnd = false;
    bool isSendRequstToAttack = false;

    public void clickGoToHome()
    {
        if (isExceAttackEnd)
        {
            return;
        }

        // Once the server has been told the attack began, leaving needs confirmation and goes
        // through attackEnd so the result is reported; before that the panel is left directly.
        if (isSendRequstToAttack)
        {
            UIPAlert.self.initView("TID_END_BATTLE_POPUP_TITLE", "TID_END_BATTLE_POPUP_TEXT",
                clickSureEnd, null, 0);
        }
        else
        {
            SCfg.self.battle.end();
            UIDataUtil.goToSelfView(clickCloseView, true);
        }
    }

    void clickSureEnd(object o)
    {
        attackEnd();
    }

    CellAttArmy _curChooseArmy = null;
    public CellAttArmy curChooseArmy
    {
        get {
            return _curChooseArmy;
        }
        set
        {
            _curChooseArmy = value; 
        }
    }

    /// <summary>
    /// Same as reading curChooseArmy; null when nothing is chosen or the chosen cell has run out.
    /// </summary>
    public CellAttArmy getChooseArmy()
    {
        if (curChooseArmy != null)
        {
            return curChooseArmy;
        }
        return null;
    }


    void setBotLtRt(bool bo)
    {
        // The right-hand buttons show only in a normal searched attack; revenge and PVE always
        // hide them.
        if ((!isRevenge) && (!isPVE))
        {
            botRight.SetActive(bo);
        }
        else
        {
            botRight.SetActive(false);
        }
        pointBoxObj.SetActive(!isPVE);
        
        // The left damage panel always takes the opposite state of bo, so the phase decides which
        // bottom panel is visible.
        botLeft.SetActive(!bo);
        setFullBtnView(bo);
    }

    void setFullBtnView(bool isShow = true)
    {
        // Later checks override earlier ones: an active botRight forces true, then revenge, a sent
        // attack start or the new-player guide force false, whatever was passed in.
        if (botRight.activeSelf)
        {
            isShow = true;
        }

        if (isRevenge)
        {
            isShow = false;
        }

        if (isSendRequstToAttack)
        {
            isShow = false;
        }

        if (UIDataUtil.isInNewGuid())
        {
            isShow = false;
        }
        botRightFullObj.SetActive(isShow);
    }

    void initViewPlayer()
    {
        lootMs.text = data.DTexts.getStrByTid("TID_AVAILABLE_LOOT");
        nameLab.text = StorageStruct.targert.name;
        lvlLab.text = StorageStruct.targert.lvl + "";

        
        lootPoint.text = StorageStruct.attLoot.lootPoint + "";
        lostPoint.text = data.DTexts.getStrByTid("TID_IF_LOST");
        lostPointVal.text = StorageStruct.attLoot.lostPoint + "";

        topBtnLab.text = data.DTexts.getStrByTid("TID_END_BATTLE_BUTTON");
        if (isPVE)
        {
            timeMs.text = "";
            timeVal.text = "";
        }
        else
        {
            timeMs.text = data.DTexts.getStrByTid("TID_BATTLE_START_TIME");
            // timeL counts down by 1000 per one-second tick in attackTimeChange.
            timeL = UIDataUtil.getBefAttackTime();
            timeVal.text = UIDataUtil.getTimeStrMS(timeL);
        }
       
        selfDam.text = StorageStruct.attLoot.diam + "";
        string maxStr = data.DTexts.getStrByTid("TID_CONTAINER_MAX");
        selfGoldMax.text = maxStr + StorageStruct.attLoot.maxGold;
        selfExlirMax.text = maxStr + StorageStruct.attLoot.maxElixir;


        botMS.gameObject.SetActive(true);

        btnNext.text = data.DTexts.getStrByTid("TID_NEXT_MATCH");

        string costVal = "";
        string resImgStr = "";
        // The next-match cost is shown in diamonds for the special search and in gold otherwise;
        // clickNextPlayer charges by the same choice.
        if (GLVar.isSpecialSearchPlayer)
        {
            resImgStr = UIDataUtil.getResUIImgString("Diamonds");
            costVal = "" + UIDataUtil.getSpecialMatchCost();
        }
        else
        {
            costVal = "" + UIDataUtil.getMatchCost();
            resImgStr = UIDataUtil.getResUIImgString("Gold");
        }
        btnNextVal.text = costVal;
        UIDataUtil.setUIImgLessenBy(cost_Spr, resImgStr, 35, 35);

        botMS.text = data.DTexts.getStrByTid("TID_PLACEMENT_HINT");
        botFullLab.text = data.DTexts.getStrByTid("TID_yuanjing");

        UIGrid grid = armyGrid.GetComponent<UIGrid>();
        // One cell per owned army; attArmyView selects the first one.
        resetList(grid, prefableArmy,StorageStruct.attLoot.ownArmys,
            typeof(CellAttArmy), attArmyView);

        int attackLen = StorageStruct.attLoot.ownArmys.Count;
        // The clan troop cell goes right after the army cells, and attackLen grows so the spell
        // placeholder cells start after it.
        if (StorageStruct.attLoot.isHasClan)
        {
          
            appendList(grid,prefableArmy, UIDataUtil.getNoneLstBy(1,0),typeof(CellAttArmy), attackLen,cellAttClanArmyView);
            attackLen++;
        }

        int avSpellCnt = StorageStruct.attLoot.allArmySpellKind;
        // allArmySpellKind placeholder cells follow, built by noneArmySpellView with no click
        // handler.
        ArrayList armSpellCountLst= UIDataUtil.getNoneLstBy(avSpellCnt, attackLen);

        appendList(grid, prefableArmy, armSpellCountLst, 
            typeof(CellAttArmy), attackLen,noneArmySpellView);


        resouseView();
    }

    public void resouseView()
    {
        
        // Own stock adds what has been looted so far, capped at the storage max; available loot
        // subtracts it. Example: gold 900, attGetGold 200, maxGold 1000, lootGold 500 gives
        // selfGold 1000 (1100 capped), lootGold 300 and goldBar 1.0.
        int selfGoldNum = (StorageStruct.attLoot.gold + StorageStruct.attLoot.attGetGold);
        int AttGoldNum = StorageStruct.attLoot.lootGold - StorageStruct.attLoot.attGetGold;

        int selfExlirNum = StorageStruct.attLoot.elixir + StorageStruct.attLoot.attGetElixir;
        int AttExlirNum = StorageStruct.attLoot.lootElixir - StorageStruct.attLoot.attGetElixir;

        lootExlir.text = AttExlirNum + "";
        lootGold.text = AttGoldNum + "";
        selfGoldNum = selfGoldNum <= StorageStruct.attLoot.maxGold ? selfGoldNum : StorageStruct.attLoot.maxGold;
        selfExlirNum = selfExlirNum <= StorageStruct.attLoot.maxElixir ? selfExlirNum : StorageStruct.attLoot.maxElixir;
        selfGold.text = selfGoldNum + "";
        selfExlir.text = selfExlirNum + "";

        goldBar.sliderValue = selfGoldNum * 1.0f / StorageStruct.attLoot.maxGold;
        exlirBar.sliderValue = selfExlirNum * 1.0f / StorageStruct.attLoot.maxElixir;
    }

    void attArmyView(GameObject obj,object o)
    {
        CellAttArmy cell = obj.GetComponent<CellAttArmy>();
        cell.uade.StAttA = (StAttackArmy)o;
        // Only the cell holding the first entry of ownArmys starts selected.
        bool isChoose = cell.uade.StAttA == (StAttackArmy)StorageStruct.attLoot.ownArmys[0];

        cell.initView(1,clickAttArmy);
        if (isChoose)
        {
            setChooseBoxView(cell);
        }
    }

    void clickAttArmy(object o)
    {
        CellAttArmy cell = (CellAttArmy)o;
        setChooseBoxView(cell);
        // Advances the new-player guide only when the tapped cell is the one it points at.
        if ((UIPGuide.self.isOnClick(cell.gameObject)))
        {
            UIPGuide.self.setNextArrow();
        }
    }

    void setChooseBoxView(CellAttArmy choseCell)
    {
        // Hides the previous selection box only when a different cell is chosen; choosing the same
        // cell again leaves its box on.
        if ((curChooseArmy != null)&&(choseCell!=null)
            &&(curChooseArmy != choseCell))
        {
            curChooseArmy.chooseArmyBox.SetActive(false);
        }
        curChooseArmy = choseCell;
        curChooseArmy.chooseArmyBox.SetActive(true);
    }

    void cellAttClanArmyView(GameObject obj, object o)
    {
        CellAttArmy cell = obj.GetComponent<CellAttArmy>();
        cell.initView(2,clickAttArmy);
    }

    void noneArmySpellView(GameObject obj, object o)
    {
        CellAttArmy cell = obj.GetComponent<CellAttArmy>();
        // Type 5 cells get no click handler, so they cannot be chosen.
        cell.initView(5, null);
    }

    void clickNextPlayer()
    {
        int defCost = 0;
        int currNumber = 0;
        // The cost is taken from the local balance before leaving, e.g. 1000 gold with cost 250
        // leaves 750; if the balance would drop below zero nothing is charged and a shortage
        // notice shows instead.
        if (GLVar.isSpecialSearchPlayer)
        {
            defCost = UIDataUtil.getSpecialMatchCost();
            currNumber = StorageStruct.my.diamond - defCost;
            if (currNumber >= 0)
            {

                StorageStruct.targert = null;
                // Clearing all invokes stops the countdown before switching to the next search.
                CancelInvoke();
                StorageStruct.my.diamond = currNumber;
                UIDataUtil.goToFightView(false);
            }
            else
            {
                UIDataUtil.costMoneyBuyDiaAlertView();
            }
        }
        else
        {
            defCost = UIDataUtil.getMatchCost();
            currNumber = StorageStruct.my.gold - defCost;
            if (currNumber >= 0)
            {
                StorageStruct.targert = null;
                CancelInvoke();
                StorageStruct.my.gold = currNumber;
                UIDataUtil.goToFightView(false);
            }
            else
            {
                UIDataUtil.noteNotEnoughGold();
            }
        }

    }
    void clickToSeeFullView()
    {
        MyUIDragObject.self.fullScreem();
    }
    void attackTimeChange()
    {
        // Example: timeL 3000 shows 2000 on the first tick and 1000 on the second; the third tick
        // reaches 0, stops the timer and moves to the next phase.
        timeL -= 1000;
        if (timeL >= 1000)
        {
            timeVal.text = UIDataUtil.getTimeStrMS(timeL);
        }
        else
        {
            CancelInvoke("attackTimeChange");
            attackingTimeChange();
        }
    }
    void sendInfoWhenBeginAttacking()
    {
        // Runs once per attack; lastAttackReportId is raised before sending so each attack gets a
        // new id.
        if (!isSendRequstToAttack)
        {
            StorageStruct.my.lastAttackReportId++;
            Net.Client().beginAttack3(StorageStruct.my.lastAttackReportId,
                                     StorageStruct.targert.id, 
                                     StorageStruct.attLoot.lostPoint,
                                     StorageStruct.attLoot.lootPoint,!isRevenge);
            botMS.gameObject.SetActive(false);
            isSendRequstToAttack = true;

            string paraStr = "PVP";
            if (isPVE)
            {
                paraStr = "PVE";
            }
            Utl.playBackSound(paraStr, true);
        }
    }

    void attackingTimeChange()
    {
        // The first call (countdown ran out or first unit deployed) switches to the attack phase
        // and restarts the timer with the attack length; a later call means the attack timer ran
        // out and ends the battle. PVE starts no timer here.
        if (!isAttacking)
        {
            initBotLeft();
            if (!isPVE)
            {
                timeL = UIDataUtil.getBeginAttackTime();
                timeVal.text = UIDataUtil.getTimeStrMS(timeL);
                // Cancelling first keeps a single repeating timer when this runs from inside a
                // tick.
                CancelInvoke("attackTimeChange");
                InvokeRepeating("attackTimeChange", 1, 1.0f);
            }
            isAttacking = true;
            
        }
        else
        {
            attackEnd();
        }
    }

    void initBotLeft()
    {
        setBotLtRt(false);

        botLeftMS.text = data.DTexts.getStrByTid("TID_OVERALL_DAMAGE");
        setLeftStarViewByNum();
        refreshBotLeftView();
    }

    void setLeftStarViewByNum()
    {
        int childCount = botLtStar.transform.GetChildCount() ;
        string moveStarStr = "Sprite_MoveStar";

        // Lights children by position: with starNum 2, the children at index 0 and 1 get
        // star_light and the rest star_black; the moving-star child is skipped but still counts
        // toward the index.
        for (int i = 0; i < childCount; ++i)
        {
            Transform childStar = botLtStar.transform.GetChild(i) ;
            UISprite sprStar = childStar.GetComponent<UISprite>();

            if (moveStarStr.Equals(childStar.name))
            {
                continue;
            }
            
            if (i < starNum)
            {
                sprStar.spriteName = star_light;
            }
            else
            {
                sprStar.spriteName = star_black;
            }
        }
    }

   public void refreshBotLeftView()
    {
        botLeftPer.text = StorageStruct.attLoot.attRate + "%";
        // starNum is updated before moveStar so the flying star targets the new count, e.g. going
        // from 1 to 2 stars flies to Sprite_2.
        bool isMove = starNum < StorageStruct.attLoot.attStarNum;
        
        starNum = StorageStruct.attLoot.attStarNum;
        if (isMove)
        {
            moveStar();
        }
    }

    void moveStar()
    {
        // When the scale effect finishes it calls finishScaleWhenMoveStar by name on this object.
        UIDataUtil.addScaleEffect(botMoveStar,gameObject,"finishScaleWhenMoveStar");
        botMoveStar.SetActive(true);
    }

    void finishScaleWhenMoveStar()
    {
        string starName = "Sprite_"+starNum;

        GameObject moveEndObj = null;
        int childCount = botLtStar.transform.GetChildCount();
        for (int i = 0; i < childCount; ++i)
        {
            Transform childStar = botLtStar.transform.GetChild(i);

            if (starName.Equals( childStar.name))
            {
                moveEndObj = childStar.gameObject;
                break;
            }
        }

        // With no matching star child, the flight is skipped and the star reset at once.
        if (moveEndObj == null)
        {
            finishPosWhenMoveStar();
            return;
        }

        TweenPosition tpos = botMoveStar.GetComponent<TweenPosition>();
        // The tween is added once and keeps its finish callback; later flights reuse it with new
        // endpoints.
        if (tpos == null)
        {
            tpos = botMoveStar.AddComponent<TweenPosition>();

            tpos.eventReceiver = this.gameObject;
            tpos.callWhenFinished = "finishPosWhenMoveStar";
        }

        tpos.from = botMoveStar.transform.localPosition;
        tpos.to = moveEndObj.transform.localPosition;
        tpos.Reset();
        tpos.Play(true);
    }

    void finishPosWhenMoveStar()
    {
        // Puts the flying star back at its start position and scale, hidden, then redraws the
        // stars so the newly earned one lights up.
        botMoveStar.transform.localPosition = new Vector3(350, 255, 0);
        botMoveStar.transform.localScale = new Vector3(66, 66, 1);
        botMoveStar.SetActive(false);
        setLeftStarViewByNum();
    }

    public void reduceChooseArmyNum()
    {
        // Before the first deploy the countdown is stopped; when a unit is chosen,
        // attackingTimeChange below restarts it with the attack length.
        if (!isAttacking)
        {
            CancelInvoke("attackTimeChange");
        }
        if (curChooseArmy != null)
        {
            if (!isAttacking)
            {
                attackingTimeChange();
            }
            sendInfoWhenBeginAttacking();
            long currTime = Toolkit.DateEx.newDateLong();
            // deployTime is the gap since the previous deployed army unit: the first deploy gives
            // 0, and beginAttackTime moves to each army deploy. Example: deploys at 5000 and 5300
            // give 0 and 300. A clan deploy does not move it.
            if (beginAttackTime == 0)
            {
                beginAttackTime = currTime;
            }
            int deployTime = (int)(currTime - beginAttackTime);
            // Case values match the first argument given to initView: 1 for army cells, 2 for the
            // clan cell; type 5 placeholders do nothing here.
            switch (curChooseArmy.vwType)
            {
            case 1:
                if (curChooseArmy.uade.StAttA.num > 0) 
                {
                    beginAttackTime = currTime;

                    curChooseArmy.uade.StAttA.num--;
                    curChooseArmy.numLab.text = curChooseArmy.uade.StAttA.num + "";
                    UIDataUtil.addLostArmyForAttack(curChooseArmy.uade.StAttA, deployTime);
                }

                // An emptied army cell is greyed and deselected, so further deploys do nothing
                // until another cell is chosen.
                if (curChooseArmy.uade.StAttA.num == 0)
                {
                    UIPGuide.self.returnArrow(false);
                    curChooseArmy.setGrayView();
                    curChooseArmy = null;
                }
                
                break;
            case 2:
                // The clan troop is sent at most once; isUsedClan blocks a second send.
                if (!StorageStruct.attLoot.isUsedClan)
                {
                    FData.sendClanCharacter(deployTime, StorageStruct.attLoot.clanX, StorageStruct.attLoot.clanY);
                    curChooseArmy.setGrayView();
                    curChooseArmy = null;
                    StorageStruct.attLoot.isUsedClan = true;
                }
                break;
            }
        }
        // Re-evaluated because a sent attack start now hides the full-view button.
        setFullBtnView();
    }

    public void attackEnd()
    {
        // Makes the end run at most once, e.g. when both the confirm popup and the timer end the
        // battle.
        if (isExceAttackEnd)
        {
            return;
        }
        isExceAttackEnd = true;
        if (isSendRequstToAttack)
        {
            FData.endAttacking();
        }
        CancelInvoke("attackTimeChange");
        // At 100% destruction the result screen waits 2.1 seconds; otherwise it opens at once.
        if (StorageStruct.attLoot.attRate >= 100)
        {
            Invoke("endAttackFun", 2.1f);
        }
        else
        {
            endAttackFun();
        }
    }

    void endAttackFun()
    {
        // Hides this panel's top and bottom parts and shows the result panel, telling it whether
        // this was PVE.
        SCfg.self.battle.end();
        botObj.SetActive(false);
        topObj.SetActive(false);
        UIPAttackEnd.self.isFightPVE = isPVE;
        UIPAttackEnd.isPlayedSound = false;
        
        NPanelManager.showTopPanel(UIPAttackEnd.self,true);
    }

    public GameObject getArmyObject()
    {
        GameObject go = null;
        if (curChooseArmy != null)
        {
            go = curChooseArmy.gameObject;
        }
        return go;
    }
}
