/*
 * Shared modal popup with sub-views chosen by viewType: plain alert, diamond purchase,
 * not-enough-diamonds, alliance mail and a channel/user chooser. Callers may set viewType, then
 * call an initView overload, which stores texts, callbacks and the button count and asks
 * NPanelManager to show the panel. initSelfView positions the buttons, and exceInitView turns on
 * the one matching sub-view. Closing hides the panel, may restore the main bottom bar for uide,
 * and resets viewType to Alert.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPAlert : UIPBase {
	
	public static UIPAlert self;
	
	string viewTit = string.Empty;
	string viewCont = string.Empty;
	/// <summary>
	/// Chooses between OK-plus-Cancel and a single centered OK; derived from costD in the longest
	/// initView.
	/// </summary>
	bool isTwoBtn = true;
	
	public GameObject alertViewObj;
	public GameObject costDiaObj;
	public GameObject diaNotEnoughObj;
	// alertBtn
	public GameObject alertBtnOkObj;
	public GameObject alertBtnCancelObj;
	public GameObject clanMailObj;
	
#region alertView
	public UILabel titlLab;
	public UILabel conLab;
	public UILabel btnCancelLab;	// alertBtnObj
	public UILabel btnSureLab;	// alertBtnObj
#endregion
	
#region costDiaView
	public UILabel costTitLab;
	public UILabel cosConLab;
	public UILabel costDiaValLab;	// costDiaObj
#endregion
	
#region DiaNotEnoughView
	public UILabel diaTitLab;
	public UILabel diaConLab;
	public UILabel diaBtnLab;		// diaNotEnoughObj
#endregion
	
#region clanMailView
	public UILabel cmTitLab;
	public UILabel cmBtnLab;
	public UIInput cmContInp;
#endregion
	
	public enum AlertViewType : int {
		Alert = 0,
		CostDiaBuy,
		DiaNotEnough,
		ClanMail,
		ChooseUser
	}
	
	AlertViewType _viewType = AlertViewType.Alert;
	public AlertViewType viewType{
		// Setting the type also clears uide and uade, so callers must assign uide after setting
		// viewType, not before.
		set{
			_viewType = value;
			uide = null;
			uade = null;
		}
		get{
			return _viewType;
		}
	}
	
	int _costDia;
	public int costDia{
		set{
			_costDia = value;
		}
		get{
			return _costDia;
		}
	}
	
	CallbackWithParam callBack_OK;
	CallbackWithParam callBack_Cancel;
	object obj_OK;
	object obj_Cancel;
	
	CallbackWithParam _exceUIFun;
	public CallbackWithParam exceUIFun
    {
        get { return _exceUIFun; }
        set { _exceUIFun = value; }
    }
	
	object _paramUIO;
	public object paramUIO
    {
        get { return _paramUIO; }
        set { _paramUIO = value; }
    }
	
	public UIPAlert(){
		self = this;
	}
	
	void OnClick(){
		
	}
	
	public override void initSelfView () {
		base.initSelfView();
		initViewPos(isTwoBtn);
		exceInitView();
	}
	
	/// <summary>
	/// Runs on every showing and sets isReShowMainBot back to true, undoing an earlier clear from
	/// the not-reshow close or the diamond-shop path. With two buttons OK sits at x=150, y=-104;
	/// with one it is centered at x=0.
	/// </summary>
	void initViewPos(bool isTwoBtn=true){
		GLVar.isCanClickScene = false;
		isReShowMainBot = true;
		Vector3 pos = Vector3.zero;
		pos.y = -104;
		pos.z = -1f;
		alertBtnOkObj.SetActive(true);
		if(isTwoBtn){
			pos.x = 150f;
		}
		alertBtnOkObj.transform.localPosition = pos;
		alertBtnCancelObj.SetActive(isTwoBtn);
	}
	
	public void initView(string content, CallbackWithParam sureBack, object sureObj){
		initView(string.Empty, content, sureBack, sureObj);
	}
	
	/// <summary>
	/// Forces the Alert type. The default costD of -1 makes isTwoBtn false, so this overload and
	/// the two-argument one show only OK unless a cost is passed.
	/// </summary>
	public void initView(string title, string content, CallbackWithParam sureBack, object sureObj, int costD= -1){
		UIMainBotAnchor.self.hideBottomObj();
		viewType = AlertViewType.Alert;
		initView(title, content, sureBack, sureObj, null, null, costD);
	}
	
	/// <summary>
	/// Does not touch viewType, so a type set beforehand, such as CostDiaBuy, is kept. Its default
	/// costD of 0 gives two buttons.
	/// </summary>
	public void initView(string title, string content, CallbackWithParam sureBack, object sureObj
	, CallbackWithParam cancelBack, object cancelObj, int costD = 0){
		viewTit = title;
		// Text starting with "TID_" is treated as a text key and replaced by its localized string;
		// other text is shown as is.
		if(title.IndexOf("TID_") == 0){
			viewTit = data.DTexts.getStrByTid(title);
		}
		viewCont = content;	
		if(content.IndexOf("TID_") == 0){
			viewCont = data.DTexts.getStrByTid(content);	
		}
		costDia = costD;
		callBack_OK = sureBack;
		obj_OK = sureObj;
		callBack_Cancel = cancelBack;
		obj_Cancel = cancelObj;
		// Only -1 means one button; any other value, including 0, shows both.
		isTwoBtn = !(costD==-1);
		
		NPanelManager.showPanel(self);
	}
	
	void exceInitView(){
		initState();
		// ClanMail and ChooseUser are reached only when viewType was set before showing; any other
		// type falls back to the plain alert.
		switch(viewType){
			case AlertViewType.DiaNotEnough:
				initDiaNotEnoughView();
			break;
			case AlertViewType.CostDiaBuy:
				initCostDiaBuyResView();
			break;
			case AlertViewType.ClanMail:
				initClanMailView();
			break;
			case AlertViewType.ChooseUser:
				initChooseUserView();
			break;
			default:
				initAlertView();
			break;
		}
	}
	
	public void closeUIPAlertViewNotReShowBot(){
		viewType = AlertViewType.Alert;
		isReShowMainBot = false;
		closeUIPAlertView();
	}
	
	public void closeUIPAlertView(){
		NPanelManager.hidePanel(self);
		
		// The bottom bar comes back only for a building entity that is not a new unit, and only
		// while isReShowMainBot is still true.
		if(uide!=null&&!uide.isAddNewSFUnit() && isReShowMainBot){
			UIMainBotAnchor.self.preShowBotView(uide, true);
		}
		
		// Going through the viewType setter also clears uide and uade, which is why callers
		// needing uide copy it before closing.
		viewType = AlertViewType.Alert;
	}
	
	void initState(){
		alertViewObj.SetActive(false);
		costDiaObj.SetActive(false);
		diaNotEnoughObj.SetActive(false);
		clanMailObj.SetActive(false);
		chooseUserObj.SetActive(false);
	}
	
#region alertView
	void initAlertView(){
		btnCancelLab.text = UIDataUtil.getCancelStr();
		btnSureLab.text = UIDataUtil.getOkayStr();
		titlLab.text = viewTit;
		conLab.text = viewCont;
		NGUITools.AddWidgetCollider(conLab.gameObject);
		alertViewObj.SetActive(true);
	}
	
	void clickSureBtn(){
		if(callBack_OK != null){
			callBack_OK(obj_OK);
		}
		closeUIPAlertView();
	}
	
	void clickCancelBtn(){
		if(callBack_Cancel != null){
			callBack_Cancel(obj_Cancel);
		}
		closeUIPAlertView();
	}
#endregion
	
#region costDiaView
	void initCostDiaBuyResView(){
		costTitLab.text = viewTit;	
		cosConLab.text = viewCont;	
		costDiaValLab.text = costDia+string.Empty;		
		costDiaObj.SetActive(true);	
	}
	
	/// <summary>
	/// Calls only the OK callback and, unlike clickSureBtn, does not close the panel itself.
	/// </summary>
	void clickCostDiaBuyResBtn(){
		if(callBack_OK != null){
			callBack_OK(obj_OK);
		}
	}
#endregion
	
#region DiaNotEnoughView
	
	void initDiaNotEnoughView(){
		diaTitLab.text = data.DTexts.getStrByTid("TID_POPUP_NOT_ENOUGH_DIAMONDS_TITLE");	
		diaConLab.text = data.DTexts.getStrByTid("TID_POPUP_NOT_ENOUGH_DIAMONDS");	
		diaBtnLab.text = data.DTexts.getStrByTid("TID_POPUP_NOT_ENOUGH_DIAMONDS_BUTTON");		
		diaNotEnoughObj.SetActive(true);	
	}
	
	void clickDiaNotEnoughView(){
		isReShowMainBot = false;
		// uide is copied before closing because closing resets viewType, which nulls uide; the
		// copy is then handed to the shop.
		var keepUide = this.uide;
		closeUIPAlertView();
		UIPShop.self.VW_Type = 2;
		UIPShop.self.uide = keepUide;
		NPanelManager.showTopPanel(UIPShop.self, true, true);
	}
#endregion
	
#region clanMailView
	void initClanMailView(){
		cmTitLab.text = data.DTexts.getStrByTid("TID_qunfayoujian");
		cmBtnLab.text = data.DTexts.getStrByTid("TID_BUTTON_SEND");
		cmContInp.label.text = string.Empty;
		clanMailObj.SetActive(true);
	}
	
	void clickSendClanMailBtn(){
		string inpUnm = cmContInp.text.Trim();
		// An empty or whitespace-only message is ignored, and the panel stays open.
		if(string.Empty.Equals(inpUnm)){
			return;
		}
		string tit = data.DTexts.getStrByTid("TID_qunfayoujian");
		Net.Client().sendAllianceMail(tit, inpUnm);
		closeUIPAlertView();
	}
#endregion


#region ChooseUserView
	public GameObject chooseUserObj;
	public UIPopupList channelPlist;
	public UIPopupList userPlist;
	
	string curUserStr = string.Empty;
	void initChooseUserView(){
		// Generated once per panel instance and reused on later showings until the object is
		// recreated.
		if(string.Empty.Equals(curUserStr)){
			curUserStr = Toolkit.NumEx.NextInt(100000, 9999999)+string.Empty;
		}
		List<string> items = new List<string>();
		// none / mi / 360 / downjoy
		items.Add("none");
		items.Add("mi");
		items.Add("360");
		items.Add("downjoy");//当乐
		channelPlist.items = items;
		// 用户账户
		items = new List<string>();
		items.Add("000000AAAA01");
		items.Add("000000AAAA02");
		items.Add(string.Empty);
		userPlist.items = items;
		
		chooseUserObj.SetActive(true);
	}
	
	
	void sureChooseUserBtn(){
		string channelStr = channelPlist.selection.Trim();
		string userStr = userPlist.selection.Trim();
		// An empty user choice falls back to the generated number.
		if(string.Empty.Equals(userStr)){
			userStr = curUserStr;
		}
		// The OK callback receives a two-element array of channel then user, not the stored
		// obj_OK.
		string[] dataS = new string[]{channelStr,userStr};
		if(callBack_OK != null){
			callBack_OK(dataS);
		}
		closeUIPAlertView();
	}
#endregion
}
