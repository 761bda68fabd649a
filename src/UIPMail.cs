/*
 * Runs the mail panel's four tabs: attack logs, the player inbox, a feedback form and a compose
 * form. Each tab handler hides every section through initViewState and then fills and shows its
 * own, and initSelfView always starts on the attack-log tab. Callbacks from the list cells lead to
 * visits, replies, deletions and read marks, and server responses come back through handleNetwork.
 * State carried between calls includes the cell chosen as reply target, which the compose tab
 * reads to prefill the recipient, the next inbox page number, and the set of feedback texts
 * already sent.
 */
using UnityEngine;
using System;
using System.Collections;
using Toolkit;
using pumpkin.swf;
using CocService;
using data;

public class UIPMail : UIPBase {
    /// <summary>
    /// Set by the constructor, so it refers to the most recently constructed instance.
    /// </summary>
    public static UIPMail self;

    public GameObject emptyObj, sendMailObj, attackMailObj, botMailTsObj,playerMailObj, serviceObj, tagBoxObj, nextPageForPlayerMail,cellMailObj, mailWrap, tableMailWrap, cellPlayMailObj, btnBackObj, prefableUIOAC;


    public GameObject topLTObj,botRtObj; 
    public UILabel mailTit, mailTag1, mailTag2, mailTag3, mailTag4, emptyMS1, emptyMS2, btnSendMailLab, seeMorePlayerMailLab, btnSendLab, scSinaWeiboLab, scQQWeiboLab, scQQQunLab,botMailTsInfo;
    public UIInput infoInput, playerNameInput, mailContentInput, mailTitInput;

    /// <summary>
    /// Clan view built by visitOneClanView; clickBtnBack hides it.
    /// </summary>
    GameObject oneClanObj = null;

    /// <summary>
    /// Inbox cell chosen for a reply; initSelfView clears it, and until then every opening of the
    /// compose tab prefills its sender's name.
    /// </summary>
    CellPlayerMail replyPlaer = null;

    /// <summary>
    /// Next inbox page to request; it starts at 1, rises with each request, and initSelfView does
    /// not reset it.
    /// </summary>
    int playerMailPage = 1;

    CellEmail visitCellTarget = null;

    /// <summary>
    /// Feedback texts already sent; created once in initSelfView and only added to, so the same
    /// text is refused for the life of this instance.
    /// </summary>
    NewSet feedB = null;

    public UIPMail()
    {
        self = this;
    }

    public override void handleNetwork(NAbsPanel.OnNetWorkData netData)
    {
        base.handleNetwork(netData);
        // onSendEmailBack: succ 0 or 1 confirms and clears title and body, -2 shows its own
        // notice, and other codes are ignored. onGetEmailBack closes the loading overlay opened by
        // clickMorePlayerMail and appends the new page. onViewAlliance opens the clan stored in
        // StorageStruct.my.visitAlliance on 0 or 1 and shows a closed-clan notice on 10.
        switch (netData.interfaceName)
        {
            case "onSendEmailBack":
                switch (netData.succ)
                {
                    case 0:
                    case 1:
                        UIDataUtil.noticeInfo("TID_fasongchenggong", Color.green);
                        mailContentInput.text = string.Empty;
                        mailTitInput.text = string.Empty;
                        break;
                    case -2:
                        UIDataUtil.noticeInfo("TID_siliao_meiren", Color.red);
                        break;
                    default: break;
                }
                break;
            case "onGetEmailBack":
                UIPRequestLoading.self.closeRLoadView();
                appendPlayerMail();
                break;
            case "onViewAlliance":
                switch (netData.succ)
                {
                    case 0:
                    case 1: visitOneClanView(StorageStruct.my.visitAlliance); break;
                    case 10: UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_CLOSED", Color.red); break;
                }
                break;
        }
    }

    public override void initSelfView()
    {
        // Resets the visit and reply targets each time the panel opens, but keeps feedB and
        // playerMailPage.
        base.initSelfView();
        visitCellTarget = null;
        replyPlaer = null;
        if (feedB == null)
        {
            feedB = new NewSet();
        }
        mailTit.text = DTexts.getStrByTid("TID_BATTLE_INBOX");
        mailTag1.text = DTexts.getStrByTid("TID_BATTLE_LOG");
        mailTag2.text =  DTexts.getStrByTid("TID_BUTTON_INFO");
        mailTag3.text = DTexts.getStrByTid("TID_KEFU");
        mailTag4.text = DTexts.getStrByTid("TID_xiexin");
        botMailTsInfo.text = DTexts.getStrByTid("TID_guoqixingxi");
        // Closes any clan view left from the last visit.
        clickBtnBack();
        // Selects the attack-log tab: it is unchecked first if already checked, then clicked, and
        // then OnActivateAttLog is called directly so the log view is built whatever the click
        // triggers.
        UITagBox tbm = UITagBox.getTagByName(tagBoxObj, "Checkbox_00");
        if (tbm != null)
        {
            if (tbm.isChecked)
            {
                tbm.isChecked = false;
            }
            tbm.clickThisTagBox();
            OnActivateAttLog(true);
        }
    }

    void clickBtnBack()
    {
        if (oneClanObj != null)
        {
            oneClanObj.SetActive(false);
        }
        btnBackObj.SetActive(false);
    }

    // tagBox tag事件
    void OnActivateAttLog(bool isChecked)
    {
        // A null mail list counts as empty. The type 0 empty view adds the explanatory second
        // line; the inbox passes 1 and gets a blank second line.
        if (isChecked) //根据不同的邮件类型显示不同的信息
        {
            int attCnt = 0;
            if (StorageStruct.my.attackMails != null)
            {
                attCnt = StorageStruct.my.attackMails.Count;
            }
            bool isEmpty = attCnt <= 0;
            initViewState();

            if (isEmpty) //显示空提示
            {
                initEmptyView(0);
                emptyObj.SetActive(true);
            }
            else
            {
                //显示不为空的列表
                initAttackLogView();
                attackMailObj.SetActive(true);
                botMailTsObj.SetActive(true);
            }
        }
    }

    void OnActivateInbox(bool isChecked)
    {
        if (isChecked) //根据不同的邮件类型显示不同的信息
        {
            int playerCnt = 0;
            if (StorageStruct.my.playerMails != null)
            {
                playerCnt = StorageStruct.my.playerMails.Count;
            }
            bool isEmpty = playerCnt <= 0;
            initViewState();

            if (isEmpty) //显示空提示
            {
                initEmptyView(1);
                emptyObj.SetActive(true);
            }
            else
            {
                //显示不为空的列表
                initPlayerMailView();
                playerMailObj.SetActive(true);
                botMailTsObj.SetActive(true);
            }
        }
    }

    void OnActivateService(bool isChecked)
    {
        if (isChecked)
        {
            initViewState();
            initServiceView();
            serviceObj.SetActive(true);
        }
    }

    void OnActivateToWriteMail(bool isChecked)
    {
		if (isChecked)
        {
            initViewState();
            initSendMailView();
            sendMailObj.SetActive(true);
        }
    }

    void initViewState()
    {
        emptyObj.SetActive(false);
        serviceObj.SetActive(false);
        attackMailObj.SetActive(false);
        playerMailObj.SetActive(false);
        sendMailObj.SetActive(false);
        botMailTsObj.SetActive(false);
    }


    void initEmptyView(int type = 0)
    {
        emptyMS1.text = DTexts.getStrByTid("TID_NO_MESSAGES");
        string ss = string.Empty;
        if (type == 0)
        {
            ss = DTexts.getStrByTid("TID_NO_MESSAGES_TEXT");
        }
        emptyMS2.text = ss;
    }

    void initServiceView()
    {
        string info_s = DTexts.getStrByTid("TID_KEFU1");
        string btnSend = DTexts.getStrByTid("TID_BUTTON_SEND");

        infoInput.label.text = info_s;
        string qun = string.Empty;
        // Channels "mi" and "none" get one group label and all others another, matching the two
        // pages clickQQQun opens.
        string channel = UIDataUtil.getChannelForPayMoney();
		if( channel == "mi" || channel == "none")
        {
            qun = DTexts.getStrByTid("TID_QQQUN");
        }
        else
        {
            qun = DTexts.getStrByTid("TID_QQQUN2");
        }

        scQQQunLab.text = qun;
        scQQWeiboLab.text = DTexts.getStrByTid("TID_QQ_weibo");
        scSinaWeiboLab.text = DTexts.getStrByTid("TID_sina_weibo");
        // For "91and" and "91ios" the text input is hidden and the button shows the info text
        // instead of the send label.
        switch (UIDataUtil.getChannelForPayMoney())
        {
            case "91and":
            case "91ios":
                btnSend = info_s;
                infoInput.gameObject.SetActive(false);
                break;
            default:
                infoInput.gameObject.SetActive(true);
                break;
        }
        btnSendLab.text = btnSend;
    }

    void clickSendService()
    {
        // "91and" hands feedback to the channel SDK and "91ios" sends nothing. Elsewhere the
        // trimmed input is sent only if non-empty and not sent before; it is recorded in feedB
        // before the send, and the input is cleared afterwards.
        switch (UIDataUtil.getChannelForPayMoney())
        {
         case "91and":
                Channel91And.self.feedback();
                break;
            case "91ios":
               
                break;
            default:
                string ss = infoInput.text.Trim();
                //防止客户端 反复的发送同一条问题
                if (string.Empty.Equals(ss) || feedB.Contains(ss))
                {
                    return;
                }
                else
                {
                    feedB.Add(ss);
                }
                Net.Client().send(0, string.Empty, ss);
                infoInput.text = string.Empty;
                break;
        }

    }


    void initAttackLogView()
    {
         UIGrid wrap = mailWrap.GetComponent<UIGrid>();
		// resetList rebuilds the grid with one cell per attack mail, each set up by cellEmailView.
		resetList(wrap, cellMailObj, StorageStruct.my.attackMails, typeof(CellEmail),cellEmailView);
    }
	void cellEmailView(GameObject obj, object o)
	{
		CellEmail cm = obj.GetComponent<CellEmail>(); 
		cm.oneAttackMail = (StAttackMail)o;
		// Each cell gets initVisitTargetView as its callback, called with the cell itself.
		cm.initEmailView(initVisitTargetView);
	}

    void initVisitTargetView(object o)
    {
        visitCellTarget = (CellEmail)o;
        StAttackMail sm = visitCellTarget.oneAttackMail;
        CallbackWithParam cb = null;
        // The clan button callback is passed only when the mail's clanId is positive; otherwise
        // null is passed.
        if (sm.clanId > 0)
        {
            cb = clickVisitClanBtn;
        }
        UIPVisit.self.initVisitView(sm.enemyUserName, clickVisitTargetBtn, sm.enemyUserId, cb, sm.clanId);
    }

    void clickVisitTargetBtn(object o)
    {
        // The visit view passes back the enemy user id as an int; clickCloseView is handed on as
        // the callback.
        int id = (int)o;
        UIDataUtil.goToVisitTargetView(id, clickCloseView);
    }

    void clickVisitClanBtn(object o)
    {
        int id = (int)o;
        // The reply arrives as onViewAlliance in handleNetwork, which calls visitOneClanView.
        Net.Client().viewAlliance(id);
    }

    void visitOneClanView(StAlliance oneClanEntity)
    {
        btnBackObj.SetActive(true);
        // The clan view is built under boxWrapObj at a fixed offset, and the back button that
        // hides it is shown.
        Vector3 pos = new Vector3(0, -50f, -30);
        oneClanObj = UICOneClan.preInitOneClanView(boxWrapObj, prefableUIOAC, oneClanEntity, pos, null);

    }

    void initPlayerMailView()
    {
        seeMorePlayerMailLab.text = DTexts.getStrByTid("TID_dianjigenduo");
        UITable ut = tableMailWrap.GetComponent<UITable>();
        // Builds the inbox from list 0 and shows the "see more" row; appendPlayerMail later adds
        // list 1 after each page request.
        ArrayList lst = StorageStruct.my.getPlayerMailLst(0);
		UIScrollList.reListForTable(ut, cellPlayMailObj, lst, typeof(CellPlayerMail),nextPageForPlayerMail, cellPlayerMailView);
        if (nextPageForPlayerMail != null)
        {
            nextPageForPlayerMail.SetActive(true);
        }
    }

    void cellPlayerMailView(GameObject obj, object o)
    {
        CellPlayerMail cm = obj.GetComponent<CellPlayerMail>();
        cm.CSNM = (NMail)o;
        // Each inbox cell gets callbacks for opening, replying and deleting, each called with the
        // cell.
        cm.initView(clickOnePlayerMail, clickToJumpSendView, clickDelMail);
    }

    void refreshTableWrap()
    {
        UITable ut = tableMailWrap.GetComponent<UITable>();
        if (ut != null)
        {
            ut.Reposition();
        }
    }

    // 点击具体某一条邮件后的结果
    void clickOnePlayerMail(object o)
    {
        CellPlayerMail cm = (CellPlayerMail)o;
        // Only the first open marks the mail viewed, locally and on the server; the table is
        // re-laid out on every open.
        if (!cm.CSNM.viewed)
        {
            cm.CSNM.viewed = true;
            StorageStruct.my.changePlayerMailState(cm.CSNM);
            Net.Client().viewed(cm.CSNM.id);
        }
        refreshTableWrap();
    }

    void clickToJumpSendView(object o)
    {
        // Stores the reply target and then clicks the compose tab, whose handler reads replyPlaer
        // to fill the recipient.
        replyPlaer = (CellPlayerMail)o;
        UITagBox tbm = UITagBox.getTagByName(tagBoxObj, "Checkbox_03");
        if (tbm != null)
        {
            tbm.clickThisTagBox();
        }
    }

    void clickDelMail(object o)
    { 
        CellPlayerMail cm = (CellPlayerMail)o;
        // The server delete is sent, the cell hidden and the table re-laid out before the mail
        // leaves the local store; the server result is not awaited.
        Net.Client().deleteMail(cm.CSNM.id);
        cm.gameObject.SetActive(false);
        refreshTableWrap();
        StorageStruct.my.removePlayerMail(cm.CSNM);
    }

    void clickMorePlayerMail()
    {
        // Shows a loading overlay, requests page playerMailPage and then increments it, so the
        // first request asks for page 1; the response is handled by appendPlayerMail.
        UIPRequestLoading.self.initLoadingView();
        Net.Client().getEmail(playerMailPage);
        playerMailPage++;
    }

    void appendPlayerMail()
    {
        // A null page list hides the "see more" row. Otherwise nextAddCnt is the total count minus
        // the page count; for example 30 stored mails with 10 in pagePlayerMails gives 20.
        if (StorageStruct.my.pagePlayerMails == null)
        {
            nextPageForPlayerMail.SetActive(false);
        }
        else
        {
            int dataPageCnt = StorageStruct.my.pagePlayerMails.Count;
            int nextAddCnt = StorageStruct.my.playerMails.Count - dataPageCnt;
            
            UITable ut = tableMailWrap.GetComponent<UITable>();
			UIScrollList.appendListForTable(ut, cellPlayMailObj, StorageStruct.my.getPlayerMailLst(1), typeof(CellPlayerMail), nextAddCnt, nextPageForPlayerMail, cellPlayerMailView);
        }

    }

    void initSendMailView()
    {
        btnSendMailLab.text = DTexts.getStrByTid("TID_BUTTON_SEND");
        playerNameInput.label.text = DTexts.getStrByTid("TID_shoujianren");
        mailContentInput.label.text = DTexts.getStrByTid("TID_shuru");
        mailTitInput.label.text = DTexts.getStrByTid("TID_youjianbiaoti");

        // Prefills the recipient with the reply target's sender name, or leaves it empty when
        // there is none.
        playerNameInput.text = replyPlaer != null ? replyPlaer.CSNM.fromUserName : string.Empty;
        mailContentInput.text = string.Empty;
        mailTitInput.text = string.Empty;
    }


    void clickSendNewMailToPlayer()
    {
        string pName = playerNameInput.text.Trim();
        string cTit = mailTitInput.text.Trim();
        string cWord = mailContentInput.text.Trim();

        // Any empty trimmed field ends the send silently; the fields are cleared only when
        // onSendEmailBack reports success.
        if (string.Empty.Equals(pName))
        {
            return;
        }
        if (string.Empty.Equals(cTit))
        {
            return;
        }
        if (string.Empty.Equals(cWord))
        {
            return;
        }
        Net.Client().send2(pName, cTit, cWord);
    }

    void clickQQQun()
    {
        // Channels "mi" and "none" open one group page and every other channel a second one, in
        // the system browser.
        string channel = UIDataUtil.getChannelForPayMoney();
        string s = string.Empty;
		if( channel == "mi" || channel == "none")
        {
            s = "http://qun.qzone.qq.com/group#!/000000001/home";
        }
        else
        {
            s = "http://qun.qzone.qq.com/group#!/000000002/home";
        }
        Application.OpenURL(s);
    }

    /// <summary>
    /// This and clickSinaWeiBo open fixed external pages through Application.OpenURL.
    /// </summary>
    void clickQQWeiBo()
    {
        string s = "http://t.qq.com/example_account";
        Application.OpenURL(s);
    }

    void clickSinaWeiBo()
    {
        string s = "http://e.weibo.com/u/0000000000";
        Application.OpenURL(s);
    }

}
