/*
 * Fills the attack selection map. The left side offers multiplayer matchmaking paid in gold, plus
 * a diamond-paid special match when UIDataUtil.isCanSpecialMatch allows it. The right side lists
 * the single-player NPC stages with star totals. Both search paths set
 * GLVar.isSpecialSearchPlayer, check the balance, warn through UIPAlert when a shield is active,
 * then lower the stored balance and open the fight view. choosedCSP holds the one selected NPC
 * cell, so getPVEAttactObject can return its attack button.
 */
using UnityEngine;
using System.Collections;
using Database;
using CEnum;

public class UIPAttackMap : UIPBase
{

    public static UIPAttackMap self;

    public UILabel ltLab1;
    public UILabel ltLab2;
    public UILabel ltLab3; //multi
    public UILabel ltPoint;

    public UILabel ltNmBtnLab;
    public UILabel ltNmBtnCostVal;
    public UILabel ltSpBtnLab;
    public UILabel ltSpBtnCostVal;
    
    public GameObject nmBtnObj;
    public GameObject spBtnObj;

    public UILabel rtLab1;
    public UILabel rtLab2;
    public UILabel rtLab3; //singer

    public GameObject pveBtnBoxObj;
    

    public UIPAttackMap()
    {
        self = this;
    }

    override public bool isAddScaleEffect()
    {
        return false;
    }

    override public void initSelfView()
    {
        base.initSelfView();
        leftView();

        rightView();
        UIPGuide.self.setNextArrow();
    }

    private void leftView()
    {
        this.ltLab1.text = data.DTexts.getStrByTid("TID_MULTIPLAYER_POINTS"); //多人比赛杯数
        this.ltPoint.text = StorageStruct.my.points + "";
        this.ltLab2.text = data.DTexts.getStrByTid("TID_MULTIPLAYER"); // 多人比赛
        this.ltLab3.text = data.DTexts.getStrByTid("TID_MULTIPLAYER_COST"); // 多人比赛费用
        this.ltNmBtnLab.text = data.DTexts.getStrByTid("TID_PVP_BUTTON"); //寻找对手
        this.ltNmBtnCostVal.text = UIDataUtil.getMatchCost() + "";
        // With the special button visible the normal one moves to x 120 to make room; otherwise it
        // is centred at x 0.
        if (UIDataUtil.isCanSpecialMatch())
        {
            ltSpBtnLab.text = data.DTexts.getStrByTid("TID_PVP_BUTTON_senior");
            ltSpBtnCostVal.text = UIDataUtil.getSpecialMatchCost() + "";
            nmBtnObj.transform.localPosition = new Vector3(120, -160, 0);
            spBtnObj.SetActive(true);
        }
        else {     
            spBtnObj.SetActive(false);
            nmBtnObj.transform.localPosition = new Vector3(0, -160, 0);
        }
    }

    private void clickLtNormalBtn()
    {
        GLVar.isSpecialSearchPlayer = false;
        int cost = UIDataUtil.getMatchCost();
        int goldRest = StorageStruct.my.gold - cost;
        // The balance is only checked here. The deduction happens in exceFunToSearchPlayer, which
        // may run later from the shield alert, so it recomputes the cost itself.
        if (goldRest >= 0)
        {
            // An active shield is warned about first; the search only runs when that alert's
            // confirm callback fires.
            if (StorageStruct.my.shield > 0)
            {
                UIPAlert.self.initView("TID_POPUP_SHIELD_REMOVAL_TITLE", "TID_POPUP_SHIELD_REMOVAL", exceFunToSearchPlayer, null, 0);
            }else{
                exceFunToSearchPlayer(null);
            }
        }else{
            UIDataUtil.noteNotEnoughGold();
        }
    }

    private void exceFunToSearchPlayer(object o) { 
        int cost = UIDataUtil.getMatchCost();
        int goldRest = StorageStruct.my.gold - cost;
        // The gold in StorageStruct.my is lowered before the fight view opens.
        StorageStruct.my.gold = goldRest;
        UIDataUtil.goToFightView(true);
    }

    private void clickLtSpecialBtn()
    {
        string tmsg = "TID_zuanshishouditishi";
        // A confirmation alert is always shown first; the diamond check happens only after it is
        // confirmed, in sureExceWhenSpecial.
        UIPAlert.self.initView(string.Empty, tmsg, sureExceWhenSpecial, null, 0);
    }

    private void sureExceWhenSpecial(object o) {
        GLVar.isSpecialSearchPlayer = true;
        int cost = UIDataUtil.getSpecialMatchCost();
        int diaRest = StorageStruct.my.diamond - cost;
        if (diaRest >= 0)
        {
            if (StorageStruct.my.shield > 0)
            {
                UIPAlert.self.initView("TID_POPUP_SHIELD_REMOVAL_TITLE", "TID_POPUP_SHIELD_REMOVAL", exceFunToSpecialSearchPlayer, null, 0);
            }else{
                exceFunToSpecialSearchPlayer(null);
            }
        }else{
            // Too few diamonds leads to the buy-diamonds alert instead of a search.
            UIDataUtil.costMoneyBuyDiaAlertView(uide);
        }
    }

    private void exceFunToSpecialSearchPlayer(object o) {
        int cost = UIDataUtil.getSpecialMatchCost();
        int diaRest = StorageStruct.my.diamond - cost;
        StorageStruct.my.diamond = diaRest;
        UIDataUtil.goToFightView(true);
    }

    private void clickGoPepTops()
    {
        UIPMyAnchor.self.clickTops();
    }

    private void rightView()
    {
        this.rtLab1.text = data.DTexts.getStrByTid("TID_STARS_TOTAL");    //总星星数
        this.rtLab3.text = data.DTexts.getStrByTid("TID_SINGLEPLAYER");  //单人比赛
        ArrayList dNpcs = data.DNpcs.getAll();
        int allCount = dNpcs.Count;
        // Each NPC stage counts for three stars, so 10 stages give a total of 30. The earned count
        // sums star over the player's NPC records.
        int allStarCount = allCount * 3;
        int getAllStarsCount = 0;
        // Cleared so that only a cell matched against lastNpc below becomes selected.
        this.choosedCSP = null;
        foreach (CocService.NNpc mynpc in StorageStruct.my.npcs)
        {
            getAllStarsCount += mynpc.star;
        }
        this.rtLab2.text = getAllStarsCount + "/" + allStarCount;
        int activeState = 0;
        for (int i = 0; i < allCount; i++)
        {
            activeState = 0; 
                            
            // Cell i of pveBtnBoxObj is bound to NPC i, so the box needs at least as many children
            // as there are NPCs.
            Transform tg = this.pveBtnBoxObj.transform.GetChild(i);
            CellSiglePlayer csp = tg.GetComponent<CellSiglePlayer>();
            csp.localNpc = (Npc)dNpcs[i];
            csp.myNpc = StorageStruct.my.getMyNPCById(csp.localNpc.ID);
            if (csp.myNpc != null)
            {
                activeState = 1;                
            }
            // State 0 is a stage with no player record and 1 a stage with one. 2 marks the last
            // attacked stage, overrides 1, and also makes that cell the chosen one.
            if (StorageStruct.my.lastNpc == csp.localNpc.ID)
            {
                activeState = 2;
                csp.isChoosed = true;
                this.choosedCSP = csp;
            } 
            csp.initView(activeState, this.changePVEChooseView);                             
        }
    }

    private CellSiglePlayer choosedCSP;

    /// <summary>
    /// Toggles the clicked cell and, if a different cell was chosen, toggles that one too, so at
    /// most one stays selected. Clicking the chosen cell again toggles it off and sets choosedCSP
    /// back to null.
    /// </summary>
    private void changePVEChooseView(object o) {
        CellSiglePlayer csp = (CellSiglePlayer)o;
        csp.changeChooseState();
        if (this.choosedCSP != null && this.choosedCSP != csp)
        {
            this.choosedCSP.changeChooseState();
        }
        if (csp.isChoosed)
        {
            this.choosedCSP = csp;
        }else{
            this.choosedCSP = null;
        }
    }

    /// <summary>
    /// Returns null when no stage is selected.
    /// </summary>
    public GameObject getPVEAttactObject() {
        GameObject rt = null;
        if (this.choosedCSP != null)
        {
            rt = this.choosedCSP.attackBtnObj;
        }
        return rt;
    }
}
