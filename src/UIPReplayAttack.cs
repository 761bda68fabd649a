/*
 * Drives the overlay shown while a stored attack report is replayed: the damage percentage, the
 * filled stars and a countdown clock. initSelfView closes the view when there is no report.
 * Otherwise it fills the labels and caps the countdown at 240000 ms. goStateTimer starts playback
 * and a one-second tick. The battle is ended when the countdown runs out or the player goes home.
 * When the star count rises, a star scales, tweens to its slot, resets, and then the slots are
 * redrawn.
 */
using UnityEngine; 

public class UIPReplayAttack : UIPBase {
    /// <summary>
    /// Set by the constructor, so it refers to the most recently constructed instance.
    /// </summary>
    public static UIPReplayAttack self;
    public GameObject topLTRate,
        topLTStar,
        botMoveStar;
    public UILabel topLeftPerMs,
        topLeftPer,
        topTimeMS,
        topTimes,
        topReplay,
        btnReturnHomeLab;
    int starNum;
    long timeL;
    /// <summary>
    /// Keeps goStateTimer from starting playback and the tick twice; initSelfView clears it.
    /// </summary>
    bool isTimer;

    public UIPReplayAttack() {  
        self = this;
    }
    public override bool  isAddBoxCollider() { 
        return false;
    }
    public override bool  isAddScaleEffect() {  
        return false;
    }
    public override void  initSelfView() { 
        if (StorageStruct.targert.stAttackReport == null) {
            clickCloseView();
            return;
        }
        base.initSelfView();
        botMoveStar.gameObject.SetActive(false);
        topTimeMS.text = data.DTexts.getStrByTid("TID_REPLAY_TIME");
        topLeftPerMs.text = data.DTexts.getStrByTid("TID_OVERALL_DAMAGE");
        btnReturnHomeLab.text = data.DTexts.getStrByTid("TID_BUTTON_HOME");
        topReplay.text = data.DTexts.getStrByTid("TID_BUTTON_REPLAY");
        refreshTopLeftView(0, 0);
        setLeftStarViewByNum();
        timeL = StorageStruct.targert.stAttackReport.attackSumTime;
        // A 300000 ms report is shown and counted down as 240000 ms.
        if (timeL>240000) {
            timeL = 240000;
        }
        topTimes.text = UIDataUtil.getTimeStrMS(timeL, false);
        isTimer = false;
    }
    public override void  operateWhenCloseView() {  
        base.operateWhenCloseView();
        // Stops the repeating tick so it does not keep ending the battle after the view is gone.
        CancelInvoke("attackTimeChange");
    }
    void clickToGoHome() {   
        attackEnd();
        UIDataUtil.goToSelfView(clickCloseView);
    }
    private void setLeftStarViewByNum() {   
        int cilNum = topLTStar.transform.GetChildCount();
        string strMove = "Sprite_MoveStar";
        for (int i = 0; i < cilNum; i++) {
            Transform childTSF = topLTStar.transform.GetChild(i);
            UISprite childSprite = childTSF.GetComponent<UISprite>();
            // The moving star shares this parent and is left alone, though its index still counts
            // toward i.
            if (strMove.Equals(childTSF.name)) {
                continue;
            }
            // With starNum 2, children at index 0 and 1 get the filled sprite.
            if (i < starNum) {
                childSprite.spriteName = "fubeng_xingxing_01";
            } else {
                childSprite.spriteName = "fubeng_xingxing_03";
            }
        }
    }
    public void refreshTopLeftView(int rate, int stNum) {
        topLeftPer.text = rate + "%";
        // Only an increase animates; an equal or lower count is just recorded, and the slots are
        // not redrawn here.
        bool isNumAdd = stNum > starNum ? true : false;
        starNum = stNum;
        if (isNumAdd) {
            moveStar();
        }
    }
    private void moveStar() {    
        UIDataUtil.addScaleEffect(botMoveStar, base.gameObject, "finishScaleWhenMoveStar");
        botMoveStar.gameObject.SetActive(true);
    }
    private void finishScaleWhenMoveStar() {  
        string strSp = "Sprite_" + starNum;
        GameObject childObj = null;
        int cilNum = topLTStar.transform.GetChildCount();
        for (int i = 0; i < cilNum; i++) {
            Transform childTSF = topLTStar.transform.GetChild(i);
            if (strSp.Equals(childTSF.name)) {
                childObj = childTSF.gameObject;
                break;
            }
        }
        // With no child named Sprite_ plus starNum, for example for 0, the tween is skipped and
        // the star is reset at once.
        if (childObj == null) {
            finishPosWhenMoveStar();
            return;
        }
        TweenPosition tp = botMoveStar.GetComponent<TweenPosition>();
        // The tween and its finish callback are set up once, then reused with new endpoints.
        if (tp == null) {   
            tp = botMoveStar.AddComponent<TweenPosition>();
            tp.eventReceiver = base.gameObject;
            tp.callWhenFinished = "finishPosWhenMoveStar";
        }
        tp.from = botMoveStar.transform.localPosition;
        tp.to = childObj.transform.localPosition;
        tp.Reset();
        tp.Play();

    }
    void finishPosWhenMoveStar() {  
        // Restores the start position and scale so the next star animates from the same place.
        botMoveStar.transform.localPosition = new Vector3(444f, -150f, 0);
        botMoveStar.transform.localScale = new Vector3(66f, 64, 1);
        botMoveStar.gameObject.SetActive(false);
        setLeftStarViewByNum();
    }

    public void goStateTimer() {
        if (!isTimer) {     
            SCfg.self.battle.playBack(StorageStruct.targert.stAttackReport);
            InvokeRepeating("attackTimeChange", 0, 1);
            isTimer = true;
        }        
    }
    void attackTimeChange() {
        // From 1000 the next tick shows 0; the tick after that goes negative and ends the battle.
        timeL -= 1000;
        if (timeL >= 0) {
            topTimes.text = UIDataUtil.getTimeStrMS(timeL, false);
        } else {
            CancelInvoke("attackTimeChange");
            attackEnd();
        }
    }
    void attackEnd() {
        SCfg.self.battle.end();
    }
}
