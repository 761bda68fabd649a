/*
 * Popup warning about an attack, with two modes chosen by isFighted. When false, it counts down
 * bfiTimes in milliseconds once per second through InvokeRepeating and shows the OK button once
 * the count drops below zero. When true, it shows the stored attack report: the total score and
 * one grid row per StAttackMail. UIPBase.handleNetwork sets bfiTimes or isFighted before it calls
 * showTopPanel. Closing clears isFighted and cancels the timer.
 */
using UnityEngine;
using data;
/// <summary>
/// 必须继承 NAbsPanel 接口
/// </summary>
public class UIPBeFightedNote : UIPBase
{
    public static UIPBeFightedNote self = null;
    private bool _isFighted = false;
    private int _bfiTimes = 0;
    public int bfiTimes { get { return _bfiTimes; } set { _bfiTimes = value; } }
    public bool isFighted { get { return _isFighted; } set { _isFighted = value; } }
    public GameObject beFightingObj;
    public GameObject beFightedObj;
    public GameObject btnSureObj;
    public GameObject bfdGridObj;
    public GameObject bfdPrefableObj;
    public UILabel bfiWarning, bfiWaringms, bfiTimeMS, bfiTimeVal;
    public UILabel bfdTit, bfdConTit, bfdConMs, bfdScore, bfdSoreVal, btnSureLab;


    public UIPBeFightedNote()
    {
        // Every new instance overwrites the static self reference.
        self = this;
    }

    void OnClick()
    {
        
    }

    public override void operateWhenCloseView()
    {
        base.operateWhenCloseView();
        // Resetting here makes the next show default to countdown mode unless a caller sets the
        // flag again. CancelInvoke stops any running countdown.
        isFighted = false;
        CancelInvoke();
    }

    public override bool isAddScaleEffect()
    {
        return false;
    }

    public override void initSelfView()
    {
        UIMainBotAnchor.self.hideBottomObj();
        base.initSelfView();
        btnSureLab.text = DTexts.getStrByTid("TID_BUTTON_OKAY");
        // Countdown mode reveals the button later; the attacked mode shows it at once.
        btnSureObj.SetActive(false);
        setViewState();
        if (isFighted)
        {
            initBeFightedView();
        }
        else
        {
            initBeFightingView();
        }
    }

    void clickBtnSure()
    {
        if (isFighted)
        {
            // The report is cleared only in attacked mode, so it is not shown again the next time
            // mailsBack is checked.
            StorageStruct.my.beFigthed = null;
        }
        clickCloseView();
    }

    void setViewState()
    {
        beFightedObj.SetActive(isFighted);
        beFightingObj.SetActive(!isFighted);
        if (shaderSSpr != null)
        {
            shaderSSpr.gameObject.SetActive(isFighted);
        }
    }

    void initBeFightingView()
    {
        bfiWarning.text = DTexts.getStrByTid("TID_POPUP_HEADER_WARNING");
        bfiWaringms.text = DTexts.getStrByTid("TID_POPUP_UNDER_ATTACK");
        bfiTimeMS.text = DTexts.getStrByTid("TID_POPUP_TRY_AGAIN");
        bfiTimeVal.text = UIDataUtil.getTimeStrMS(bfiTimes, false);

        // Cancelling first prevents a second timer from stacking when the panel is shown again.
        CancelInvoke("beFightingTimeCountdown");
        InvokeRepeating("beFightingTimeCountdown", 1, 1);
    }

    void beFightingTimeCountdown()
    {
        // Example: starting from 2500, the value goes to 1500, then 500, then -500 on the third
        // tick. At that point the timer stops and the button appears.
        bfiTimes -= 1000;
        if (bfiTimes < 0)
        {
            CancelInvoke("beFightingTimeCountdown");
            btnSureObj.SetActive(true);
        }
        else
        {
            bfiTimeVal.text = UIDataUtil.getTimeStrMS(bfiTimes, false);
        }
    }

    long nowtime;
    void initBeFightedView()
    {
        btnSureObj.SetActive(true);
        bfdTit.text = DTexts.getStrByTid("TID_YOU_HAVE_BEEN_ATTACKED");
        bfdConTit.text = DTexts.getStrByTid("TID_YOU_HAVE_BEEN_ATTACKED_TITLE");

        bfdConMs.text = DTexts.getStrByTid("TID_YOU_HAVE_BEEN_ATTACKED_HEADER");
        bfdScore.text = DTexts.getStrByTid("TID_SCORE");
        bfdSoreVal.text = StorageStruct.my.beFigthed.allPoint + string.Empty;

        // The time is captured once, so each row's age (nowtime minus createTime) uses the same
        // reference point.
        nowtime = Toolkit.DateEx.newDateLong(false);
        UIGrid uiGrid = bfdGridObj.GetComponent<UIGrid>();
        resetList(uiGrid, bfdPrefableObj, StorageStruct.my.beFigthed.lst, typeof(CellFighedScore), beFighedScoreView);
    }

    void beFighedScoreView(GameObject obj, object o)
    {
        CellFighedScore cbs = obj.GetComponent<CellFighedScore>();
        StAttackMail uvc = (StAttackMail)o;
        cbs.initView(uvc.enemyLvl, uvc.enemyUserName, nowtime - uvc.createTime);
    }
}
