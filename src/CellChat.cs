/*
 * One row of the clan chat stream, drawn in one of four layouts picked by viewType: plain chat, a
 * join request with accept and reject buttons, a troop donation request with a fill slider, or a
 * clan event line. The caller first assigns the matching data field (curCN, joinRequest, stRT or
 * stCE), then calls initCellChatView, which loads button texts, records the content label's
 * offset, draws the layout and stores the click callbacks. Each layout fills the header, measures
 * the content label to size the background and rebuilds the collider. Accept, reject and donate go
 * through a popup or troop picker, then call the server, update local storage and call back the
 * owner.
 */
using UnityEngine;

public class CellChat : UIEventListener {
	public UILabel lvlLab;
	public UILabel nameLab;
	public UILabel chatContLab;
	public UILabel sendTimeLab;
	public UILabel btn1Lab;
	public UILabel btn2Lab;
	public UILabel requestTroopLab;
	
	public UISlicedSprite bgSSpr;
	
	public GameObject botObj;
	public GameObject btn1Obj;
	public GameObject btn2Obj;
	public GameObject djBoxObj;
	
	public UISlider troopSSpr;
	 
	/// <summary>
	/// Only the field matching viewType is read by the layout code; if that field is null the
	/// layout returns without drawing anything.
	/// </summary>
	public CocService.NChat curCN = null;
	public StJoinClanRequst joinRequest = null;
	public StClanEvent stCE = null;
	public StClanRequestTroop stRT = null;
	
	/// <summary>
	/// Set only by initTopView, and only when the data carries a positive creation date.
	/// </summary>
	private long _creatTime = 0;
	
	private CallbackWithParam exceFunOnClick = null;//当按钮或框被点击时
	private CallbackWithParam exceFunClickBtn1 = null;
	private CallbackWithParam exceFunClickBtn2 = null;
	
	/// <summary>
	/// Captured in initCellChatView from the content label's position; each layout adds the label's
	/// measured height to it to find where the content ends.
	/// </summary>
	private float localH = 0;//离顶边距离
	
	private string rejectStr = string.Empty;
	private string acceptStr = string.Empty;
	private string donateStr = string.Empty;
	
	private int _viewType = -1;//0 聊天，1 申请，2 请求兵力支援 3 军团记事Log （因为消息类型没有，所以自己定义了一下）
	
	/// <summary>
	/// Refreshes the tint and collider whenever the row is enabled again, using the current
	/// viewType and curCN.
	/// </summary>
	void OnEnable(){
		resetBgBox();
	}
	
	void OnClick(){
		if(exceFunOnClick != null){
			exceFunOnClick(this);
		}
	}
	
	public long createTime{
		get { return _creatTime; }
		set { _creatTime = value; }
	}
	
	public int viewType{
		get { return _viewType; }
		set { _viewType = value; }
	}
	/// <summary>
	/// viewType and the button strings must be set before initView, because the layouts read both;
	/// localH is read from the label's current position for the same reason.
	/// </summary>
	public void initCellChatView(int type, CallbackWithParam exceFunWhenClick,
		CallbackWithParam exceFunWhenClickBtn1 = null, CallbackWithParam exceFunWhenClickBtn2 = null){
		this.viewType = type;
		rejectStr = data.DTexts.getStrByTid("TID_BUTTON_REJECT");
		acceptStr = data.DTexts.getStrByTid("TID_BUTTON_ACCEPT");
		donateStr = data.DTexts.getStrByTid("TID_STREAM_DONATE_BUTTON");
		// The second button always reads reject; the first button's text depends on the layout.
		btn2Lab.text = rejectStr;
		
		localH = (float)System.Math.Abs(chatContLab.transform.localPosition.y);
		initView();
		exceFunOnClick = exceFunWhenClick;
		exceFunClickBtn2 = exceFunWhenClickBtn2;
		exceFunClickBtn1 = exceFunWhenClickBtn1;
	}
	private void initView(){
		// Re-shown on every init because the troop layout may hide it.
		btn1Obj.SetActive(true);
		switch(viewType){
		case 1:
			initClanJoinReView();
			break;
		case 2:
			btn1Lab.text = donateStr;
			initClanRequestTroopView();
			break;
		case 3:
			initClanEventView();
			break;
		// Any type other than 1, 2 or 3, including the initial -1 and 0, is drawn as a chat
		// message.
		default:
			initChatView();
			break;
		}
	}
	
	/// <summary>
	/// A level of 0 hides the level box, which event rows use by passing 0 and an empty name. The
	/// age text appears only for a positive cdate; otherwise the time label is cleared.
	/// </summary>
	private void initTopView(int lvl, string uname, long cdate){
		lvlLab.text = lvl + string.Empty;
		djBoxObj.SetActive((lvl > 0));
		nameLab.text = uname;
		string sendStr = string.Empty;
		if(cdate > 0){
			createTime = cdate;
			
			sendStr = data.DTexts.getStrByTid("TID_STREAM_ENTRY_AGE"); 
			// Elapsed time is now minus the creation time, e.g. a message created 90000 ms ago
			// gives usedT 90000, which is formatted and put into the age text.
			long usedT = Toolkit.DateEx.newDateLong(false) - cdate; //毫秒
			string tStr = UIDataUtil.getTimeStrMS(usedT, false);
			sendStr = UIDataUtil.getRepleaseStr(sendStr, tStr);
		}
		sendTimeLab.text = sendStr;
	}
	
	/// <summary>
	/// The background height is the sprite's y scale; d is rounded up, so 57.2 becomes 58. Zero or
	/// negative heights leave the scale as it was.
	/// </summary>
	private void resetBGScale(double d){
		if(d <= 0){
			return;
		}
		int h = (int)System.Math.Ceiling(d);
		Vector3 v3 = bgSSpr.transform.localScale;
		v3.y = h;
		bgSSpr.transform.localScale = v3;
	}
	//聊天
	private void initChatView(){
		if(curCN == null){
			return;
		}
		botObj.SetActive(false);
		initTopView(curCN.fromUserLvl,curCN.fromUserName,curCN.createDate);
		chatContLab.gameObject.SetActive(true);
		chatContLab.text = curCN.content;
		// Height = label height times its y scale, plus the top offset and 10 padding; e.g.
		// relative height 2 at scale 20 with localH 30 gives 40 + 30 + 10 = 80.
		float contHH = (chatContLab.relativeSize.y * chatContLab.transform.localScale.y);
		contHH = contHH + localH;
		contHH = contHH + 10;
		resetBGScale(contHH);
		resetBgBox();
	}
	
	/// <summary>
	/// 初始化批准联盟请求
	/// </summary>
	private void initClanJoinReView(){
		if(joinRequest == null){
			return;
		}
		initTopView(joinRequest.userLvl,joinRequest.userName,joinRequest.createDate);
		// botH is a running height: top offset, content, 10 padding; the button bar is placed at
		// that depth and 90 more is added for the bar itself.
		float botH = localH;
		chatContLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_DEFAULT_JOIN_REQUEST_MESSAGE");
		chatContLab.gameObject.SetActive(true);
		botH += (chatContLab.relativeSize.y * chatContLab.transform.localScale.y);
		botH += 10;
		requestTroopLab.gameObject.SetActive(false);
		troopSSpr.gameObject.SetActive(false);
		btn2Obj.SetActive(true);
		btn1Lab.text = acceptStr;
		//bot
		Vector3 cen = new Vector3(0, -botH, -1);
		botObj.transform.localPosition = cen;
		botObj.SetActive(true);
		botH += 90;
		resetBGScale(botH);
		resetBgBox();
	}
	private void initClanEventView(){
		if(stCE == null){
			return;
		}
		initTopView(0,string.Empty,stCE.createDate);
		string evvStr = string.Empty;
		// Types 1 to 6 are joined, accepted, left, demoted, promoted and kicked; the target's name
		// is prefixed, and types 2, 4, 5 and 6 also put the actor's name into the text. An unknown
		// type leaves the text empty.
		switch(stCE.eventType){
		case 1:
			evvStr = stCE.toName + data.DTexts.getStrByTid("TID_STREAM_EVENT_JOINED");
			break;
		case 2:
			evvStr = data.DTexts.getStrByTid("TID_STREAM_EVENT_ACCEPTED");
			evvStr = stCE.toName + UIDataUtil.getRepleaseStr(evvStr, stCE.fromName);
			break;
		case 3:
			evvStr = stCE.toName + data.DTexts.getStrByTid("TID_STREAM_EVENT_LEFT");
			break;
		case 4:
			evvStr = data.DTexts.getStrByTid("TID_STREAM_EVENT_DEMOTED");
			evvStr = stCE.toName + UIDataUtil.getRepleaseStr(evvStr, stCE.fromName);
			break;
		case 5:
			evvStr = data.DTexts.getStrByTid("TID_STREAM_EVENT_PROMOTED");
			evvStr = stCE.toName + UIDataUtil.getRepleaseStr(evvStr, stCE.fromName);
			break;
		case 6:
			evvStr = data.DTexts.getStrByTid("TID_STREAM_EVENT_KICKED");
			evvStr = stCE.toName + UIDataUtil.getRepleaseStr(evvStr, stCE.fromName);
			break;
		default:
			break;
		}
		float botH = localH;
		chatContLab.text = evvStr;
		chatContLab.gameObject.SetActive(true);
		botH += (chatContLab.relativeSize.y * chatContLab.transform.localScale.y);
		botH += 10;
		requestTroopLab.gameObject.SetActive(false);
		troopSSpr.gameObject.SetActive(false);
		// Event rows have no button bar, so the height stops after the padding.
		botObj.SetActive(false);
		resetBGScale(botH);
		resetBgBox();
	}
	
	private void initClanRequestTroopView(){
		if(stRT == null){
			return;
		}
		initTopView(stRT.lvl,stRT.userName,stRT.createDate);
		float botH = localH;
		chatContLab.text = data.DTexts.getStrByTid("TID_STREAM_DONATE_TEXT");
		chatContLab.gameObject.SetActive(true);
		botH += (chatContLab.relativeSize.y * chatContLab.transform.localScale.y);
		botH += 10;
		
		//troopSSpr
		troopSSpr.sliderValue = ((float)stRT.usedSpace/(float)stRT.maxSpace);
		troopSSpr.gameObject.SetActive(true);
		//requestTroopLab
		requestTroopLab.text = stRT.usedSpace + " / " +  stRT.maxSpace;
		requestTroopLab.gameObject.SetActive(true);
		// The donate button is hidden on the player's own request and when the request is already
		// full.
		if(stRT.userId == StorageStruct.my.id || stRT.usedSpace == stRT.maxSpace){
			btn1Obj.SetActive(false);
		}
		btn2Obj.SetActive(false);
		btn1Lab.text = donateStr;
		//bot
		Vector3 cen = new Vector3(0, -botH, -1);
		botObj.transform.localPosition = cen;
		botObj.SetActive(true);
		botH += 90;
		resetBGScale(botH);
		resetBgBox();
	}
	
	//重制背景碰撞
	private void resetBgBox(){
		// Rows start white; chat messages sent by the current player are tinted grey. The widget
		// collider is then added and its centre moved to z -2.
		bgSSpr.color = Utl.newColor(255,255,255);
		if(viewType == 0 && curCN != null && curCN.fromUser == StorageStruct.my.id){
			bgSSpr.color = Utl.newColor(121,121,121);
		}
		BoxCollider bc = NGUITools.AddWidgetCollider(this.gameObject);
		Vector3 vs3 = bc.center;
		vs3.z = -2;
		bc.center = vs3;
	}
	/// <summary>
	/// Type 1 opens an accept popup that hands joinRequest to sureAccept; type 2 opens the troop
	/// picker with clickTroopArmyToClanRe; other types do nothing.
	/// </summary>
	private void clickBtn1(){
		switch(viewType) {
		case 1:
			string tt1 = acceptStr;
			string ss1 = data.DTexts.getStrByTid("TID_ALLIANCE_ACCEPTED_BY");
			ss1 = UIDataUtil.getRepleaseStr(ss1, joinRequest.userName);
			
			UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
			UIPAlert.self.initView(tt1, ss1, sureAccept, joinRequest, null, null, 0);
			break;
		case 2://Clan.TROOP_REQUEST
			UIPVisit.self.initVisitView2(clickTroopArmyToClanRe);
			break;
		}
	}
	
	//发送军团兵团支援
	private void clickTroopArmyToClanRe(object o){
		if(stRT == null){
			return;
		}
		CellOwnArmy coa = (CellOwnArmy)o;
		
		if(coa.uade.StCh != null && coa.uade.StCh.num > 0 && StorageStruct.my.clanCurTroopMap == null){
			int overp = stRT.maxSpace - stRT.usedSpace;
			if(overp >= coa.uade.StCh.character().HousingSpace){
				Net.Client().reinforceAlliance(stRT.id, coa.uade.Army.GID, 1);
				// Records the donated unit locally as well as sending it to the server.
				StorageStruct.my.addTroopCharater(stRT.id, coa.uade.Army.GID,1);
			}else{
				if(exceFunClickBtn1 != null){
					exceFunClickBtn1(this);
				}
			}
		}else{
			if(exceFunClickBtn1 != null){
				exceFunClickBtn1(this);
			}
		}
	}
	
	/// <summary>
	/// Receives the joinRequest passed to the popup; it accepts on the server, hides this row,
	/// drops the request from storage, then calls the first button callback.
	/// </summary>
	private void sureAccept(object o){
		StJoinClanRequst jcr = (StJoinClanRequst)o;
		Net.Client().agreeJoinAlliance(jcr.id);
		this.gameObject.SetActive(false);
		StorageStruct.my.removeJoinClanRequest(jcr.id);
		if(exceFunClickBtn1 != null){
			exceFunClickBtn1(this);
		}
	}
	/// <summary>
	/// Reads joinRequest, so it fits the join layout; the popup hands joinRequest on to
	/// sureRejected.
	/// </summary>
	private void clickBtn2(){
		string tt2 = rejectStr;
		string ss2 = data.DTexts.getStrByTid("TID_ALLIANCE_REJECTED_BY");
		ss2 = UIDataUtil.getRepleaseStr(ss2, joinRequest.userName);
		
		UIPAlert.self.initView(tt2, ss2, sureRejected, joinRequest, 0);
	}
	
	/// <summary>
	/// Mirrors sureAccept with a reject call and the second button callback.
	/// </summary>
	private void sureRejected(object o){
		StJoinClanRequst jcr = (StJoinClanRequst)o;
		Net.Client().rejectJoinAlliance(jcr.id);
		this.gameObject.SetActive(false);
		StorageStruct.my.removeJoinClanRequest(jcr.id);
		if(exceFunClickBtn2 != null){
			exceFunClickBtn2(this);
		}
	}
}
