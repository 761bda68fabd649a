/*
 * Fills the battle result screen from StorageStruct.attLoot: damage percent, win or loss banner,
 * gold, elixir and trophy values, the earned stars and a grid of the units and spells used. A
 * result counts as a win when at least one star was earned. The grid is built in order from lost
 * armies, an optional clan entry and filler entries for spells. currCount carries the next index
 * between those calls. Leaving goes through UIDataUtil.goToSelfView and closes both this view and
 * the attack target view.
 */
using UnityEngine;
using System.Collections;
using CEnum;
using CocService;

public class UIPAttackEnd : UIPBase
{

    public UILabel topMs;
    public UILabel topPer;
    public UILabel topEndTit;
    public UILabel boxGetTit;
    public UILabel boxGet1;
    public UILabel boxGet2;
    public UILabel boxGet3; //获得奖杯
    public UILabel lostMS;
    public UILabel btnTxt; //返回家园

    public GameObject starsObj;
    public GameObject prefableLostArmy;

    public GameObject gridWrap; //放消耗兵种列表容器

    public GameObject pointObj;
    public GameObject btnGoHomeObj;

    private string winStr = "fubeng_shengli";
    private string defStr = "fubeng_shibai";
    private string winEnStr = "fubeng_WIN";
    private string lostStr = "fubeng_LOSE";
    public UISprite topResultSpr;
    public UIPAttackEnd()
    {
        self = this;
    }

    public static UIPAttackEnd self = null;

    /// <summary>
    /// When true the trophy line (pointObj) is hidden, so it has to be set before initSelfView
    /// runs.
    /// </summary>
    private bool _isFightPVE;
    public bool isFightPVE
    {
        get
        {
            return _isFightPVE;
        }
        set
        {
            _isFightPVE = value;
        }
    }
    /// <summary>
    /// Static, so once the end sound has played the flag stays set for every instance until other
    /// code clears it.
    /// </summary>
    public static bool isPlayedSound = false;

    public override bool isAddBoxCollider() {
        return false;
    }
    override public bool isAddScaleEffect()
    {
        return false;
    }

    override public void initSelfView()
    {
        base.initSelfView();
        this.topMs.text = data.DTexts.getStrByTid("TID_TOTAL_DAMAGE");
        this.topPer.text = StorageStruct.attLoot.attRate+"%";
        bool isWin = StorageStruct.attLoot.attStarNum > 0;
        string endSound = "winwinwin";
        var shownPoint = StorageStruct.attLoot.attPoint;
        if (isWin == false)
        {
            // Only the displayed value is negated on a loss; the shared loot record is left as is.
            shownPoint = -shownPoint; //失败扣除杯数;
            endSound = "battle_lost_02";
        }
        string resultstr = winStr;
        // Language 1 uses the fubeng_shengli and fubeng_shibai sprites; every other language uses
        // fubeng_WIN and fubeng_LOSE.
        switch (StorageStruct.my.language)
        {
            case 1:
                resultstr = isWin ? winStr : defStr;
                break;
            default:
                resultstr = isWin ? winEnStr : lostStr;
                break;
        }
        this.topResultSpr.spriteName = resultstr;
        this.boxGetTit.text = data.DTexts.getStrByTid("TID_WHAT_YOU_GOT");
        this.boxGet1.text = StorageStruct.attLoot.attGetGold + "";
        this.boxGet2.text = StorageStruct.attLoot.attGetElixir + "";
        this.boxGet3.text = shownPoint + "";
        this.pointObj.SetActive(!isFightPVE);
        this.lostMS.text = data.DTexts.getStrByTid("TID_TROOPS_USED");
        this.btnTxt.text = data.DTexts.getStrByTid("TID_BUTTON_HOME");

        UIGrid grid= this.gridWrap.GetComponent<UIGrid>();
        this.resetList(grid,this.prefableLostArmy,StorageStruct.attLoot.lostKindArmys,typeof(CellLostArmys),lostArmyView);
        // Passed as the start index of each appended part: with 4 lost army kinds the clan entry
        // gets index 4 and the spell fillers start at 5.
        int currCount = StorageStruct.attLoot.lostKindArmys.Count;
        // The clan entry is added only when the attacker had clan troops and also used them.
        if (StorageStruct.attLoot.isHasClan && StorageStruct.attLoot.isUsedClan) {
            this.appendList(grid, this.prefableLostArmy, UIDataUtil.getNoneLstBy(1, 0), typeof(CellLostArmys), currCount,lostClanChaView);
            currCount++;
        }

        ArrayList spellLst = UIDataUtil.getNoneLstBy(StorageStruct.attLoot.allArmySpellKind, currCount);
        this.appendList(grid, this.prefableLostArmy, spellLst, typeof(CellLostArmys), currCount, noneArmySpellView);
        setGetStars();
        UIPGuide.self.setNextArrow();
        if (isPlayedSound == false) {
            Utl.playBackSound(endSound, false);
            isPlayedSound = true;
        } 
    }

    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
        // Closing the result screen also closes the attack target view through its static self.
        UIPAttackTarget.self.clickCloseView();
    }

    private void clickOverAttackBtn()
    {
        // preOpenCloud is passed as the callback, and it closes this view.
        UIDataUtil.goToSelfView(this.preOpenCloud);
    }

    private void preOpenCloud() {
        UIPAttackEnd.self.clickCloseView();
    }

    private void lostArmyView(GameObject obj, object o)
    {
        // Lost armies use display mode 0 with their StAttackArmy data. The clan entry uses mode 2
        // and spell fillers use mode 1, and both ignore the data item.
        CellLostArmys cla= obj.GetComponent<CellLostArmys>();
        cla.uade.StAttA = (StAttackArmy)o;
        cla.initView(0);
    }

    private void lostClanChaView(GameObject obj, object o) {
        CellLostArmys cla = obj.GetComponent<CellLostArmys>();
        cla.initView(2);
    }
    private void noneArmySpellView(GameObject obj, object o)
    {
        CellLostArmys cla = obj.GetComponent<CellLostArmys>();
        cla.initView(1);
    }

    /// <summary>
    /// Every star first gets the empty sprite, and those with an index below attStarNum are then
    /// switched to the filled one. Child 1 is drawn larger (130x125 instead of 81x78). With 2
    /// stars, children 0 and 1 are filled and child 2 stays empty.
    /// </summary>
    private void setGetStars()
    {
        int count = this.starsObj.transform.GetChildCount();
        int wd = 81;
        int hiht = 78;
        for (int i= 0; i < count; i++) {
            Transform ts = this.starsObj.transform.GetChild(i);
            UISprite getStarSpr = ts.GetComponent<UISprite>();
            wd = 81;
            hiht = 78;
            if (i == 1) {
                wd = 130;
                hiht = 125;
            }
            UIDataUtil.setUIImgAutoScale(getStarSpr, "fubeng_jiangying_03",wd,hiht);
            if (i < StorageStruct.attLoot.attStarNum)
            {
                UIDataUtil.setUIImgAutoScale(getStarSpr, "fubeng_jiangying_04", wd, hiht);
            }
        }
    }
}
