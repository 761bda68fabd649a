/*
 * Drives the player's own home-screen panel. initSelfView fills labels and bars from
 * StorageStruct.my, and on the first show in self mode it fires a batch of Net.Client requests,
 * then sets isSendRequst so later shows skip them. Chat and alliance replies that arrive through
 * handleNetwork refresh the chat view, which exists only after clickChat has built it. Button
 * handlers hide the bottom bar, hand UIMainBotAnchor's uide to the target panel and push that
 * panel with NPanelManager.showTopPanel. A one-second repeating invoke counts the shield down, and
 * texts queued in StorageStruct.my.noteInfos scroll across one at a time through a TweenPosition.
 */
using UnityEngine; 

public class UIPMyAnchor : UIPBase { 
    /// <summary>
    /// Assigned in the constructor, so it points at the most recently constructed instance.
    /// </summary>
    public static UIPMyAnchor self;
    /// <summary>
    /// Once true, initSelfView stops resending the startup requests; nothing in this class sets it
    /// back to false.
    /// </summary>
    bool _isSendRequst;
    public UILabel unameLab,
        udjLab,
        ujyLab,
        xlLab,
        fydLab,
        maxGoldLab,
        goldLab,
        pointsLab,
        maxElixirLab,
        elixirLab,
        bsLab,
        btnShopLab,
        btnFightLab,
        btnMailLab,
        btnTopsLab,
        scrollNoteInfoLab;
    public UISprite chatArrowSpr,
        chatPromptSpr,
        taskPromptSpr,
        mailPromptSpr,
        activitePromptSpr;
    public UISlider expBar,
        goldBar,
        elixirBar;
    public GameObject emailBtnObj,
        topsBtnObj,
        shopBtnObj,
        attackBtnObj,
        addOrderBtnObj,
        taskBtnObj,
        activityBtnObj,
        chatOffsetObj,
        prefableUIChat;
    /// <summary>
    /// Null until clickChat first runs, and while it is null refreshChatView does nothing.
    /// </summary>
    GameObject chatUIObj;
    /// <summary>
    /// Divisors for the three slider fractions and the source of the max labels, all filled by
    /// readLocalData: the exp needed for the current level and the gold and elixir caps.
    /// </summary>
    float djExpVal,
    ckGoldVal,
    ckElixirVal;
    /// <summary>
    /// canShieldTime records whether the shield had time left at the last initVisitSelfView;
    /// _isChatViewOpen is flipped on each clickChat.
    /// </summary>
    bool canShieldTime,
    _isChatViewOpen;
    public UIPMyAnchor() {  
        self = this;
    }
    public bool isSendRequst{ 
        get{ 
            return _isSendRequst;
        }
        set{ 
            _isSendRequst = value;
        }
    }
    public override bool  isAddBoxCollider() {  
        return false;
    }
    public override bool  isAddScaleEffect() {  
        return false;
    }
    void onReleaseBtn() {   
    }
    /// <summary>
    /// Blocks clicks from reaching the scene while a button is held; onReleaseBtn is empty, so
    /// nothing in this class turns the flag back on.
    /// </summary>
    void onPressBtn() {  
        GLVar.isCanClickScene = false;
    }
    /// <summary>
    /// Every chat and alliance reply named below triggers the same refresh of the chat view; any
    /// other interface name gets only the base handling.
    /// </summary>
    public override void  handleNetwork(NAbsPanel.OnNetWorkData netData) {  
        base.handleNetwork(netData);
        switch (netData.interfaceName){ 
        case "onGetChatsBack":
        case "onGetNewChatsBack":
        case "onGetNewPrivateChats":
        case "onGetNewJoinRequest":
        case "onGetNewAllianceChats":
        case "onNewAllianceEvent":
        case "onGetNewNeedHelps":
        case "onReinforceAlliance":
            refreshChatView();
            break;
        }
    }
    public bool isChatViewOpen{ 
        get{ 
            return _isChatViewOpen;
        }
        set{ 
            _isChatViewOpen = value;
        }
    }
    public override void  initSelfView() {  
        base.initSelfView();
        // The language setting is written to PlayerPrefs on every show, not only on the first one.
        PlayerPrefs.SetInt("userLanguage", StorageStruct.my.language);
        btnShopLab.text = data.DTexts.getStrByTid("TID_SHOP_TITLE");
        btnMailLab.text = string.Empty;
        btnFightLab.text = data.DTexts.getStrByTid("TID_NPC_ATTACK_BUTTON");
        btnTopsLab.text = string.Empty;
        initVisitSelfView();
        isReShowMainBot = false;
        onReleaseBtn();
        chatArrowSpr.spriteName = "icon_jiantouyou";
        if (UIDataUtil.isNeedNewGuidOpen()) {   
            UIPGuide.self.showGuide();
        }
        // The request batch runs only in self mode and only while isSendRequst is false. The flag
        // is set after the calls, so each later show skips this whole block.
        if (!isSendRequst && GLVar.currMode == GLVar.Mode.self) {   
            isChatViewOpen = false;
            activityBtnObj.SetActive(false);
            topsBtnObj.SetActive(false);
            emailBtnObj.SetActive(false);
            Net.Client().getOrderNotifys();
            Net.Client().getChats();
            Net.Client().top();
            Net.Client().mails();
            Net.Client().getEmail(0);
            Net.Client().getActivity();
            // Alliance requests go out only when the alliance id is above zero, and
            // viewJoinRequest only when the member post is below 3: post 2 sends it, post 3 does
            // not.
            if (StorageStruct.my.alliance.id > 0) {  
                StAllianceMember member = StorageStruct.my.alliance.getMemberByUid(StorageStruct.my.id);
                if (member.post < 3) {   
                    Net.Client().viewJoinRequest();
                    
                }
                Net.Client().getNeedHelps();
                Net.Client().getAllianceEvent();
                Net.Client().getAllianceChats();
            }
            isSendRequst = true;
            // The announcement opens only if the trimmed text is non-empty and does not contain
            // "not found".
            string gonggao = data.DTexts.getStrByTid("TID_gonggao_text").Trim();
            if (!string.Empty.Equals(gonggao)&&gonggao.IndexOf("not found")==-1) {
                UIPAnnouncement.self.initAnView(gonggao,null,null);                 
            }           
        }
        initNoteInfoView();
    }
    /// <summary>
    /// The four shop entries differ only in VW_Type: 0 from clickShop, 1 here, 2 from clickAddDia
    /// and 3 from clickAddShield. Each sets it before showTopPanel.
    /// </summary>
    void clickBuilders() {   
        UIPShop.self.VW_Type = 1;
        UIMainBotAnchor.self.hideBottomObj();
        UIPShop.self.uide = UIMainBotAnchor.self.uide;
        NPanelManager.showTopPanel(UIPShop.self, true);
    }
    void clickAddShield() {  
        UIPShop.self.VW_Type = 3;
        UIMainBotAnchor.self.hideBottomObj();
        UIPShop.self.uide = UIMainBotAnchor.self.uide;
        NPanelManager.showTopPanel(UIPShop.self, true);
    }
    void clickAddDia() { 
        UIPShop.self.VW_Type = 2;
        UIMainBotAnchor.self.hideBottomObj();
        UIPShop.self.uide = UIMainBotAnchor.self.uide;
        NPanelManager.showTopPanel(UIPShop.self, true);
    }
    /// <summary>
    /// refreshTaskPrompt with its default of false hides the task badge before the task panel
    /// opens.
    /// </summary>
    void clickTasks() { 
        refreshTaskPrompt();
        UIPTask.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPTask.self, true);
    }
    /// <summary>
    /// After this first visit isActivetFirst stays false, so refreshActivitePrompt can no longer
    /// show the activity badge. The call here hides it.
    /// </summary>
    void clickAcitivity() {
        UIPActivity.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPActivity.self, true);
        onReleaseBtn();
        self.refreshActivitePrompt();
        isActivetFirst=false;
    }
    bool isActivetFirst=true;
    /// <summary>
    /// The mail badge is hidden with the default false before the mail panel opens.
    /// </summary>
    void clickMail() {
        refreshMailPrompt();
        UIPMail.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPMail.self, true);
        onReleaseBtn();
    }
    public void clickTops() {  
        UIPRank.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPRank.self, true);
        onReleaseBtn();
    }
    public void showGuide() {  
        UIPGuide.self.uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPGuide.self, true);
        onReleaseBtn();
    }
    /// <summary>
    /// The attack map opens only when the player has at least one entry in characters. With zero, a
    /// red TID_NO_TROOPS notice appears and the NoRoomForTroop sound plays.
    /// </summary>
    void clickAttack() {   
        int cNum = StorageStruct.my.characters.Count;
        if (cNum > 0) { 
            UIMainBotAnchor.self.hideBottomObj();
            UIPAttackMap.self.uide = UIMainBotAnchor.self.uide;
            NPanelManager.showTopPanel(UIPAttackMap.self, true);
        } else {
            UIDataUtil.noticeInfo("TID_NO_TROOPS", Color.red);
            UIDataUtil.playAudio("NoRoomForTroop");
        }
        onReleaseBtn();
    }
    void clickShop() { 
        UIPShop.self.VW_Type = 0;
        UIMainBotAnchor.self.hideBottomObj();
        UIPShop.self.uide = UIMainBotAnchor.self.uide;
        NPanelManager.showTopPanel(UIPShop.self, true);
        onReleaseBtn();
    }
    void clickFriend() { 
        onReleaseBtn();
    }
    void clickSet() {  
        // UIPSet is reached through a self() method call, unlike the other panels' self fields.
        UIPSet.self().uide = UIMainBotAnchor.self.uide;
        UIMainBotAnchor.self.hideBottomObj();
        NPanelManager.showTopPanel(UIPSet.self(), true);
        onReleaseBtn();
    }

    public void clickChat() {       
        // This runs before the flag flips, so the chat badge is hidden only when the chat is about
        // to open. If the chat was open, refreshChatPrompt returns early.
        refreshChatPrompt();
        UIMainBotAnchor.self.hideBottomObj();
        isChatViewOpen = !isChatViewOpen;
        onReleaseBtn();
        Vector3 pos = new Vector3(0f, -23f, -1f);
        // The flag is already flipped, so the builder gets the new state, for example true when
        // the chat was closed. chatUIObj is replaced by the returned object on every toggle, and
        // EffectExceFunWhenEnd is passed along to update the arrow.
        chatUIObj = UICChat.preInitOneClanView(chatOffsetObj, prefableUIChat, pos, isChatViewOpen, EffectExceFunWhenEnd);
        // Any notes still queued for the scrolling strip are dropped whenever the chat is toggled.
        StorageStruct.my.noteInfos.Clear();
    }
    void EffectExceFunWhenEnd() {
        // The arrow follows isChatViewOpen, which clickChat has already flipped by the time this
        // runs.
        chatArrowSpr.spriteName = isChatViewOpen ? "icon_jiantouzuo" : "icon_jiantouyou";
    }

    public void refreshChatView() {
        // The chat view is rebuilt only in self mode and only once clickChat has created it.
        if (GLVar.currMode == GLVar.Mode.self && chatUIObj != null) {
            UICChat chatView = chatUIObj.GetComponent<UICChat>();
            chatView.initChatContentView();
        }
    }

    //visit self================================================================
    public void initVisitSelfView() {   
        unameLab.text = StorageStruct.my.name;
        udjLab.text = StorageStruct.my.lvl + string.Empty;
        // The label shows the total minus GLVar.buildUnits.Count over the total. With 5 total and
        // 2 units it reads 3/5.
        int totalBground = StorageStruct.my.buildingNum(16);
        int xlNum=totalBground - GLVar.buildUnits.Count;
        xlLab.text =xlNum + "/" + totalBground;
        pointsLab.text = StorageStruct.my.points + string.Empty;
        // This must run before the next call and the sliders, because both read the divisors it
        // fills.
        readLocalData();
        visitTargetOrSelfSetLtView();
        ujyLab.text = StorageStruct.my.exp + string.Empty;
        // The divisors are floats, so these are fractional: exp 150 with djExpVal 300 gives 0.5.
        expBar.sliderValue = StorageStruct.my.exp / djExpVal;
        goldBar.sliderValue = StorageStruct.my.gold / ckGoldVal;
        elixirBar.sliderValue = StorageStruct.my.elixir / ckElixirVal;
        // Any running countdown is cancelled first, so repeated calls never stack two timers.
        CancelInvoke("invokeShieldTime");
        canShieldTime = StorageStruct.my.shield > 0;
        fydLab.text = canShieldTime ? UIDataUtil.getTimeStrMS(StorageStruct.my.shield,false) : UIDataUtil.getNoneStr();
        if (canShieldTime) {
            // The first tick comes one second from now, then one each second.
            InvokeRepeating("invokeShieldTime", 1.0f, 1.0f);
        }
        refreshMailPrompt();
        refreshChatPrompt();
        preFreshTaskPrompt();
        initNoteInfoView();
    }

    // g,e,d num------------------------------------------------------------------
    void visitTargetOrSelfSetLtView() {
        goldLab.text = StorageStruct.my.gold + string.Empty;
        elixirLab.text = StorageStruct.my.elixir + string.Empty;
        bsLab.text = StorageStruct.my.diamond + string.Empty;
        string strMax = data.DTexts.getStrByTid("TID_CONTAINER_MAX");
        maxGoldLab.text = strMax + ckGoldVal;
        maxElixirLab.text = strMax + ckElixirVal;
    }

    void readLocalData() {
        Database.ExperienceLevel lvInfo = data.DExperienceLevels.getById(StorageStruct.my.lvl);
        // Falls back to level 1's data when the current level has no row.
        if (lvInfo == null) {
            lvInfo = data.DExperienceLevels.getById(1);
        }
        djExpVal = lvInfo.ExpPoints;
        ckGoldVal = StorageStruct.my.getMaxGold();
        ckElixirVal = StorageStruct.my.getMaxElixir();
    }

    void invokeShieldTime() {
        // Takes 1000 off on each one-second tick. The timer stops only once the value goes below
        // zero: from 2000 it shows 1000, then the none text at 0, and stops on the tick that
        // reaches -1000.
        StorageStruct.my.shield -= 1000;
        string shieldTime = StorageStruct.my.shield > 0 ? UIDataUtil.getTimeStrMS(StorageStruct.my.shield,false) : UIDataUtil.getNoneStr();
        fydLab.text = shieldTime;
        if (StorageStruct.my.shield < 0) {
            CancelInvoke("invokeShieldTime");
        }
    }
    //task
    public void preFreshTaskPrompt() {
        // UserTask.init runs before the finished check, and a finished task is what shows the task
        // badge.
        UserTask.init();
        bool isTaskFinished = UserTask.isFinishedTask();
        refreshTaskPrompt(isTaskFinished);
    }
    /// <summary>
    /// Every prompt method defaults to false, so calling one with no argument hides its badge.
    /// </summary>
    public void refreshTaskPrompt(bool isShow = false) {
        taskPromptSpr.gameObject.SetActive(isShow);               
    }
    public void refreshMailPrompt(bool isShow = false) {
        mailPromptSpr.gameObject.SetActive(isShow);
    }
    public void refreshActivitePrompt(bool isShow = false) {
        // The badge shows only when isShow is true and the activity panel has not yet been opened.
        activitePromptSpr.gameObject.SetActive(isActivetFirst&&isShow);
    }
    public void refreshChatPrompt(bool isShow = false) {
        // While the chat is open, the badge is left as it is.
        if (isChatViewOpen) {
            return;
        }
        chatPromptSpr.gameObject.SetActive(isShow);
    }

    //  NoteInfo--------------  
    public void initNoteInfoView() {
        // Shows a note only while this panel is the top panel and the queue is non-empty. Each
        // call dequeues one text.
        if (NPanelManager.topPanel != self || StorageStruct.my.noteInfos.Count <= 0) {
            return;
        }
        scrollNoteInfoLab.transform.parent.gameObject.SetActive(true);
        scrollNoteInfoLab.text = StorageStruct.my.noteInfos.Dequeue();
        // Label width in local units, used both for the duration and for the end point.
        float labX = scrollNoteInfoLab.relativeSize.x * scrollNoteInfoLab.transform.localScale.x;
        int moveTime = 5;
        // Duration is 5 seconds plus one second per whole 200 units of width. A width of 450 gives
        // 7 seconds and an end x of -650.
        moveTime += (int)(labX / 200);
        Vector3 toPos = Vector3.zero;
        toPos.z = -5f;
        toPos.x = -200 - labX;
        TweenPosition tp = scrollNoteInfoLab.GetComponent<TweenPosition>();        
        tp.to = toPos;
        tp.duration = moveTime;
        tp.Play();
    }
    void exceFunWhenNoteInfoEnd() {   
        // Resets the tween and hides the strip, then starts the next queued note. Through
        // initNoteInfoView, that happens only while this panel is still on top.
        TweenPosition tp = scrollNoteInfoLab.GetComponent<TweenPosition>();  
        tp.Reset();
        scrollNoteInfoLab.transform.parent.gameObject.SetActive(false);
        if (StorageStruct.my.noteInfos.Count > 0) {
            initNoteInfoView();
        }
    }
}
