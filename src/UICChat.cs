/*
 * Drives a chat panel with public, private and clan tabs that slides in and out.
 * preInitOneClanView finds or creates the panel under a parent, sets the open flag and the finish
 * callback, and calls initChatView. initChatView fills the labels, resets the send cooldown,
 * selects the public tab when opening and then tweens the parent. Tab checkboxes call the
 * *OnActivate handlers, which set CType and rebuild the message table from StorageStruct.my.
 * Clicking a message cell opens a UIPVisit popup that can switch to private chat, and
 * clickSendChat sends by CType, echoes the message locally and blocks further sends for 6.5
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class UICChat : UIPBase {
    /// <summary>
    /// Tab codes kept in CType; the same values are compared with a message's topic and passed to
    /// getKindChatLst.
    /// </summary>
    public const int PubChat = 1;
    public const int PriChat = 2;
    public const int ClanChat = 3;
    public GameObject chatTableObj = null;
    public GameObject chatPreable = null;
    public GameObject chatTagWrapObj = null;
    public UIInput chatInput = null;
    public UIInput chatPlayerName = null;

    public UILabel btnSendChatLab = null;
    public UILabel tag1Lab = null;
    public UILabel tag2Lab = null;
    public UILabel tag3Lab = null;

    public CallbackNoneParam exceFunWhenFinishEffect = null;

    private GameObject chatWrapObj = null;
    /// <summary>
    /// Set by the caller before initChatView. True plays the slide forward and selects the public
    /// tab; false plays it in reverse and hides the panel when the slide ends.
    /// </summary>
    private bool _isOpenChat = false;

    private int _CType = PubChat;

    private string prcUserName = string.Empty;

    /// <summary>
    /// Send cooldown flag. It is set when a message goes out and cleared by the delayed
    /// changeSendChatState call or by initChatView.
    /// </summary>
    private bool isSendChat = false;

    /// <summary>
    /// Sets the scene click flag to false on both press and release, because isPressed is not
    /// checked.
    /// </summary>
    private void OnPress(bool isPressed)
    {
        GLVar.isCanClickScene = false;
    }

    private void OnClick()
    {

    }

    public override bool isAddScaleEffect()
    {
        return false;
    }

    public override bool isAddBoxCollider()
    {
        return false;
    }

    public override void initSelfView()
    {
        base.initSelfView();
    }

    public int CType
    {
        set { _CType = value; }
        get { return _CType; }
    }

    public bool isOpenChat
    {
        set { _isOpenChat = value; }
        get { return _isOpenChat; }
    }
    /// <summary>
    /// 初始化聊天窗口所要的内容,包括动画
    /// </summary>
    /// <returns></returns>
    public static GameObject preInitOneClanView(GameObject parent, GameObject selfPre, Vector3 pos, bool isOpen, CallbackNoneParam finishExceFun)
    {
        // Reuses an existing child named Panel_Chat that carries UICChat; otherwise it
        // instantiates the prefab, and the rename below lets the next call find it.
        Transform mTr = parent.transform.FindChild("Panel_Chat");
        UICChat comInCurParent = null;
        if (mTr != null)
        {
            comInCurParent = mTr.GetComponent<UICChat>();
        }

        if (comInCurParent == null)
        {
            mTr = NGUITools.AddChild(parent, selfPre).transform;
            comInCurParent = mTr.GetComponent<UICChat>();
        }

        // Must be set before initChatView, which reads it to pick the tab and the tween direction.
        comInCurParent.isOpenChat = isOpen;
        comInCurParent.initChatView();
        mTr.localPosition = pos;
        mTr.name = "Panel_Chat";
        // Read only in EffectExceFunWhenEnd, when the slide tween finishes.
        comInCurParent.exceFunWhenFinishEffect = finishExceFun;
        return mTr.gameObject;
    }

    public void initChatView()
    {
        curInp = chatInput;

        chatInput.label.text = string.Empty;
        chatPlayerName.label.text = data.DTexts.getStrByTid("TID_siliaoduixiang");

        // The name input is shown only on the private tab; the *OnActivate handlers set it again
        // whenever the tab changes.
        chatPlayerName.gameObject.SetActive(CType == PriChat);
        btnSendChatLab.text = data.DTexts.getStrByTid("TID_BUTTON_SEND");
        tag1Lab.text = data.DTexts.getStrByTid("TID_gongliao");
        tag2Lab.text = data.DTexts.getStrByTid("TID_siliao");
        tag3Lab.text = data.DTexts.getStrByTid("TID_ALLIANCE_MAIN_BUTTON");

        // Clears the cooldown and drops any pending changeSendChatState call, so a timer from an
        // earlier send cannot end a later cooldown early.
        isSendChat = false;
        CancelInvoke("changeSendChatState");

        if (isOpenChat)
        {
            CType = PubChat;
            // Clicking the checkbox switches the visible tab. pubChatOnActivate is also called
            // directly, so the public list is rebuilt here as well.
            clickChatTag(PubChat);
            pubChatOnActivate(true);
        }

        refreshChatView();
    }

    public void refreshChatView()
    {
        // The panel is activated even when closing so that the reverse slide is visible;
        // EffectExceFunWhenEnd hides it afterwards.
        gameObject.SetActive(true);

        addOffsetPositionEffect();
    }

    private void addOffsetPositionEffect()
    {
        // The tween runs on the parent object, not on the panel. It is created only once, so from
        // and to keep the parent's y and z from that first call, with x moving from -398 to 400
        // over 0.3 seconds.
        GameObject gscMini = gameObject.transform.parent.gameObject;
        TweenPosition tp = gscMini.GetComponent<TweenPosition>();
        if (tp == null)
        {
            tp = gscMini.AddComponent<TweenPosition>();
            Vector3 mapPos = gscMini.transform.localPosition;
            tp.eventReceiver = gameObject;
            tp.callWhenFinished = "EffectExceFunWhenEnd";
            mapPos.x = -398f;
            tp.from = mapPos;
            mapPos.x = 400f;
            tp.to = mapPos;
            tp.duration = 0.3f;
        }
        // Plays forward to x 400 when opening and in reverse back to x -398 when closing.
        tp.Play(isOpenChat);
    }

    private void EffectExceFunWhenEnd()
    {
        gameObject.SetActive(isOpenChat);
        if (exceFunWhenFinishEffect != null)
        {
            exceFunWhenFinishEffect.Invoke();
        }
    }

    /// <summary>
    /// Called from the visit popup with the sender's name. Switching to the private tab lets
    /// priChatOnActivate copy that name into the name input.
    /// </summary>
    public void clickToPriChat(object o)
    {
        prcUserName = (string)o;

        clickChatTag(PriChat);
    }

    /// <summary>
    /// Fills the name input without switching tabs; used for messages whose topic is already
    /// private.
    /// </summary>
    public void initPriChatWhenInPri(object o)
    {
        prcUserName = (string)o;
        chatPlayerName.text = prcUserName;
    }

    /// <summary>
    /// 代码调用,切换到某个页签
    /// </summary>
    public void clickChatTag(int ct)
    {
        // Maps the tab code to the name of its checkbox under chatTagWrapObj; for example, PriChat
        // finds Checkbox_01.
        string mSStr = string.Empty;
        switch (ct)
        {
            case PubChat:
                mSStr = "Checkbox_00";
                break;
            case PriChat:
                mSStr = "Checkbox_01";
                break;
            case ClanChat:
                mSStr = "Checkbox_02";
                break;
            default:
                break;
        }

        UITagBox mtg = UITagBox.getTagByName(chatTagWrapObj, mSStr);
        if (mtg != null)
        {
            // Clearing the check first means clickThisTagBox always starts from an unchecked box,
            // even when this tab is already selected.
            if (mtg.isChecked) mtg.isChecked = false;
            mtg.clickThisTagBox();
        }
    }

    /// <summary>
    /// Checkbox handler: only the checked event acts, so the tab being left does nothing.
    /// </summary>
    private void pubChatOnActivate(bool isChecked)
    {
        if (isChecked)
        {
            CType = PubChat;
            chatPlayerName.gameObject.SetActive(false);
            initChatContentView();
        }
    }

    private void priChatOnActivate(bool isChecked)
    {
        if (isChecked)
        {
            CType = PriChat;
            chatPlayerName.gameObject.SetActive(true);
            // Keeps the last name picked through the visit popup, so returning to the private tab
            // restores it.
            if (prcUserName != null)
            {
                chatPlayerName.text = prcUserName;
            }
            initChatContentView();
        }
    }

    private void clanChatOnActivate(bool isChecked)
    {
        if (isChecked)
        {
            CType = ClanChat;
            chatPlayerName.gameObject.SetActive(false);
            initChatContentView();
        }
    }

    private void priPlayerNameChange()
    {
    }

    public void initChatContentView()
    {
        // The clan tab mixes join requests, clan events, troop requests and chat messages in one
        // list, so it uses the cellClanChatView dispatcher. The public and private tabs take only
        // NChat items of the current CType.
        System.Collections.ArrayList tarClanChat = null;
        UITable mTable = chatTableObj.GetComponent<UITable>();
        if (CType == ClanChat)
        {
            tarClanChat = StorageStruct.my.getClanChatLst();
            UIScrollList.reListForTable(mTable, chatPreable, tarClanChat, typeof(CellChat), cellClanChatView);
        }
        else
        {
            tarClanChat = StorageStruct.my.getKindChatLst(CType);
            UIScrollList.reListForTable(mTable, chatPreable, tarClanChat, typeof(CellChat), cellChatView);
        }
    }

    private void cellClanChatView(GameObject obj, object o)
    {
        // Picks the cell setup by the item's runtime type; each setup fills a different CellChat
        // field and view type.
        if (o is StJoinClanRequst)
        {
            cellClanReView(obj, o);
        }
        if (o is StClanEvent)
        {
            cellChatEventView(obj, o);
        }
        if (o is StClanRequestTroop)
        {
            cellChatRequestTroopView(obj, o);
        }
        if (o is CocService.NChat)
        {
            cellChatView(obj, o);
        }
    }

    private void cellClanReView(GameObject obj, object o)
    {
        StJoinClanRequst mTar = (StJoinClanRequst)o;
        CellChat mCell = obj.GetComponent<CellChat>();
        mCell.joinRequest = mTar;
        // View type 1; both operation callbacks only re-lay out the table.
        mCell.initCellChatView(1, exceFunWhenClickChat, exceFunOperate, exceFunOperate);
    }

    private void exceFunOperate(object o)
    {
        // Re-lays out the table after a cell's content changes, so the rows below move to fit.
        UITable mUT = chatTableObj.GetComponent<UITable>();
        mUT.Reposition();
    }

    private void cellChatEventView(GameObject obj, object o)
    {
        StClanEvent mTar = (StClanEvent)o;
        CellChat mCell = obj.GetComponent<CellChat>();
        mCell.stCE = mTar;
        // View type 3 gets no click callbacks, and exceFunWhenClickChat has no case for it.
        mCell.initCellChatView(3, null, null, null);
    }

    private void cellChatRequestTroopView(GameObject obj, object o)
    {
        StClanRequestTroop mTar = (StClanRequestTroop)o;
        CellChat mCell = obj.GetComponent<CellChat>();
        mCell.stRT = mTar;
        mCell.initCellChatView(2, exceFunWhenClickChat, exceFunOperate, null);
    }

    private void clickVisitPep(object o)
    {
        // The boxed user id that was given to initVisitView as the argument of its second
        // callback.
        int uId = (int)o;
        UIDataUtil.goToVisitTargetView(uId, null);
    }

    private void cellChatView(GameObject obj, object o)
    {
        CocService.NChat mTar = (CocService.NChat)o;
        CellChat mCell = obj.GetComponent<CellChat>();
        mCell.curCN = mTar;
        mCell.initCellChatView(0, exceFunWhenClickChat, null, null);
    }

    /// <summary>
    /// Opens the visit popup for the person behind a clicked cell. Name and id come from the field
    /// that matches viewType: 0 is a message, 1 a join request and 2 a troop request. Own messages
    /// and own troop requests open nothing, while join requests have no such check.
    /// </summary>
    private void exceFunWhenClickChat(object o)
    {
        CellChat mCC = (CellChat)o;
        string mName = string.Empty;
        string siliaoStr = data.DTexts.getStrByTid("TID_siliao");
        string visitStr = data.DTexts.getStrByTid("TID_VISIT_BUTTON");
        int cTar = StorageStruct.TYPE_ZERO;

        switch (mCC.viewType)
        {
            case 0:
                mName = mCC.curCN.fromUserName;
                cTar = mCC.curCN.fromUser;
                if (cTar != StorageStruct.my.id)
                {
                    // For public or clan topics, the private-chat option switches to the private
                    // tab; for private topics it only fills in the name.
                    switch (mCC.curCN.topic)
                    {
                        case PubChat:
                        case ClanChat:
                            UIPVisit.self.initVisitView(mName, siliaoStr, visitStr,
                                clickToPriChat, mName, clickVisitPep, cTar);
                            break;
                        case PriChat:
                            UIPVisit.self.initVisitView(mName, siliaoStr, visitStr,
                                initPriChatWhenInPri, mName, clickVisitPep, cTar);
                            break;
                    }
                }
                break;
            case 1:
                mName = mCC.joinRequest.userName;
                cTar = mCC.joinRequest.userId;
                UIPVisit.self.initVisitView(mName, siliaoStr, visitStr,
                    clickToPriChat, mName, clickVisitPep, cTar);
                break;
            case 2:
                mName = mCC.stRT.userName;
                cTar = mCC.stRT.userId;

                if (cTar != StorageStruct.my.id)
                {
                    UIPVisit.self.initVisitView(mName, siliaoStr, visitStr,
                        clickToPriChat, mName, clickVisitPep, cTar);
                }
                break;
        }
    }

    private void clickSendChat()
    {
        string inpStr = chatInput.text;
        // Blank or whitespace-only input, or an active cooldown, sends nothing. When a message
        // does go out, the untrimmed text is what gets sent.
        if (string.Empty.Equals(inpStr.Trim()) || isSendChat) return;

        switch (CType)
        {
            case PubChat:
                //公共聊天
                Net.Client().sendGlobal(inpStr);
                isSendChat = true;
                break;
            case PriChat:
                //私聊对象名称
                string curPriName = chatPlayerName.text.Trim();
                if (string.Empty.Equals(curPriName))
                {
                    return;
                }
                Net.Client().sendPrivate2(curPriName, inpStr);
                isSendChat = true;
                break;
            case ClanChat:
                //军团聊天
                if (StorageStruct.my.alliance != null && StorageStruct.my.alliance.id > 0)
                {
                    Net.Client().sendAllianceChats(inpStr);
                    isSendChat = true;
                }

                break;
        }
        // After a send, a local copy is stored and the list is rebuilt so the message shows at
        // once, the input is cleared, and sending is blocked for 6.5 seconds. For example, a send
        // at t = 10 s allows the next one at t = 16.5 s.
        if (isSendChat)
        {
            createNewChat(inpStr);
            initChatContentView();
            chatInput.text = string.Empty;
            Invoke("changeSendChatState", 6.5f);
        }
    }

    private void createNewChat(string cont)
    {
        // Local echo of the sent message: id 0, the current tab as topic, and the player's id,
        // level and name as the sender.
        CocService.NChat nCT = new CocService.NChat();
        nCT.id = 0;
        nCT.topic = CType;
        nCT.createDate = Toolkit.DateEx.newDateLong(false);
        nCT.content = cont;
        nCT.fromUser = StorageStruct.my.id;
        nCT.fromUserLvl = StorageStruct.my.lvl;
        nCT.fromUserName = StorageStruct.my.name;

        StorageStruct.my.addNewChat(nCT);
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke, so renaming it would silently stop the
    /// cooldown from ending.
    /// </summary>
    private void changeSendChatState()
    {
        isSendChat = false;
    }
}
