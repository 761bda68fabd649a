/*
 * One popup panel is reused for two layouts. Layout 1 is a title with one to four buttons: each
 * initVisitView overload stores a callback and an argument per button, shows that many buttons and
 * then shows the panel. A click calls that button's callback, if one is set, and then hides the
 * panel. Layout 2 fills a table with one CellOwnArmy cell per character kind and hands each cell
 * the caller's click callback. Callbacks stay in fields between shows, so a shorter overload
 * leaves the hidden buttons' earlier callbacks in place.
 */
using UnityEngine;
using System.Collections; 

public class UIPVisit : UIPBase {
    public static UIPVisit self;
    public UILabel visitTit,
        btn2Lab,
        btn1Lab,
        btn3Lab,
        btn4Lab;
    public GameObject btn2Obj,
        btn3Obj,
        btn4Obj,
        vw1Obj,
        vw2Obj,
        prefableVW2;
    public UITable vw2Table;
    CallbackWithParam btn1CWP,
        btn2CWP,
        btn3CWP,
        btn4CWP;
    object o1, o2,
        o3, o4;
    CallbackWithParam exceFunWhenClick;
    bool isSetClickScene = true;
    public UIPVisit() {  
        self = this;
    }
    void OnClick() {    
        // NGUI sends OnClick when this object itself is clicked, so a click outside the buttons
        // closes the popup.
        clickCloseUIPVisitView();
    }
    public override bool isAddScaleEffect() {  
        return false;
    }

    //==view 1
    private void initViewState(int showBtnNum = 1) {
        initVWObj();
        // Buttons 2 to 4 show by count, while button 1 is not toggled here. A count of 3 shows
        // buttons 2 and 3 and hides 4.
        btn2Obj.SetActive(showBtnNum >= 2);
        btn3Obj.SetActive(showBtnNum >= 3);
        btn4Obj.SetActive(showBtnNum >= 4);
    }
    private void initVWObj(int vwType = 1) {
        // Any value other than 2 selects layout 1, and only 2 selects layout 2.
        vw1Obj.SetActive(vwType != 2);
        vw2Obj.SetActive(vwType == 2);
    }
    public void initVisitView(string title, string btnStr1, CallbackWithParam click1 = null, object obj1 = null, bool isCanSet = false) {
        isSetClickScene = isCanSet;
        btn1CWP = click1;
        o1 = obj1;
        visitTit.text = title;
        btn1Lab.text = btnStr1;
        initViewState();
        NPanelManager.showPanel(self);
    }
    public void initVisitView(string title, string btnStr1, string btnStr2, CallbackWithParam click1 = null, object obj1 = null, CallbackWithParam click2 = null, object obj2 = null, bool isCanSet = false) {
        isSetClickScene = isCanSet;
        btn1CWP = click1;
        o1 = obj1;
        btn2CWP = click2;
        o2 = obj2;
        visitTit.text = title;
        btn1Lab.text = btnStr1;
        btn2Lab.text = btnStr2;
        initViewState(2);
        NPanelManager.showPanel(self);
    }
    public void initVisitView(string title, string btnStr1, string btnStr2, string btnStr3, CallbackWithParam click1 = null, object obj1 = null, CallbackWithParam click2 = null, object obj2 = null, CallbackWithParam click3 = null, object obj3 = null, bool isCanSet = false) {
        isSetClickScene = isCanSet;
        btn1CWP = click1;
        o1 = obj1;
        btn2CWP = click2;
        o2 = obj2;
        btn3CWP = click3;
        o3 = obj3;
        visitTit.text = title;
        btn1Lab.text = btnStr1;
        btn2Lab.text = btnStr2;
        btn3Lab.text = btnStr3;
        initViewState(3);
        NPanelManager.showPanel(self);
    }
    public void initVisitView(string title, string btnStr1, string btnStr2, string btnStr3, string btnStr4, CallbackWithParam click1 = null, object obj1 = null, CallbackWithParam click2 = null, object obj2 = null, CallbackWithParam click3 = null, object obj3 = null, CallbackWithParam click4 = null, object obj4 = null, bool isCanSet = false) {
        isSetClickScene = isCanSet;
        btn1CWP = click1;
        o1 = obj1;
        btn2CWP = click2;
        o2 = obj2;
        btn3CWP = click3;
        o3 = obj3;
        btn4CWP = click4;
        o4 = obj4;
        visitTit.text = title;
        btn1Lab.text = btnStr1;
        btn2Lab.text = btnStr2;
        btn3Lab.text = btnStr3;
        btn4Lab.text = btnStr4;
        initViewState(4);
        NPanelManager.showPanel(self);
    }

    public void initVisitView(string title, CallbackWithParam clickBtnVisit = null, object visitObj = null, CallbackWithParam clickBtnClan = null, object clanObj = null) {
        string btnVisit = data.DTexts.getStrByTid("TID_VISIT_BUTTON");
        string btnClan = data.DTexts.getStrByTid("TID_VIEW_ALLIANCE");
        // With a clan callback, two buttons are shown (Visit and Alliance); without one, only
        // Visit. Both paths pass isCanSet as true.
        if (clickBtnClan != null) {
            initVisitView(title, btnVisit, btnClan, clickBtnVisit, visitObj, clickBtnClan, clanObj, true);
        } else {
            initVisitView(title, btnVisit, clickBtnVisit, visitObj, true);
        }
    }
    public void clickCloseUIPVisitView() {
        // Blocks scene clicks and then hides the panel; every button handler ends here.
        GLVar.isCanClickScene = false; 
        NPanelManager.hidePanel(self);
    }
    void clickBtn1() {  
        // The callback runs first with its stored argument, and the panel hides even when no
        // callback was set.
        if (btn1CWP != null) {
            btn1CWP(o1);
        }
        clickCloseUIPVisitView();
    }
    void clickBtn2() {
        if (btn2CWP != null) {
            btn2CWP(o2);
        }
        clickCloseUIPVisitView();
    }
    void clickBtn3() {   
        if (btn3CWP != null) {
            btn3CWP(o3);
        }
        clickCloseUIPVisitView();
    }
    void clickBtn4() {
        if (btn4CWP != null) {
            btn4CWP(o4);
        }
        clickCloseUIPVisitView();
    }
    //visit2===========================================
    public void initVisitView2(CallbackWithParam exceFunWhenClickView2) {
        // Switches to layout 2, then stores the callback that every cell built below receives.
        initVWObj(2);
        exceFunWhenClick = exceFunWhenClickView2;
        isSetClickScene = true;
        GLVar.isCanClickScene = false;
        UITable tableNGui = vw2Table.GetComponent<UITable>();
        // One table cell is built per kind in the returned list, each through cellTroopArmyView.
        ArrayList listCellObj = data.DCharacters.getKindLsts();
        UIScrollList.reListForTable(tableNGui, prefableVW2, listCellObj, typeof(CellOwnArmy), cellTroopArmyView);
        NPanelManager.showPanel(self);
    }
    private  void cellTroopArmyView(GameObject obj, object o) {   
        CellOwnArmy armyInfoUI = obj.GetComponent<CellOwnArmy>();
        Database.Character chaT = (Database.Character)o;
        // If the player owns this kind, the cell gets the owned entry. Otherwise it gets only the
        // static Army data.
        armyInfoUI.uade.StCh = StorageStruct.my.getStChaByGid(chaT.GID);
        if (armyInfoUI.uade.StCh == null) {
            armyInfoUI.uade.Army = chaT;
        }
        armyInfoUI.initView(2, exceFunWhenClick);
    }
}
