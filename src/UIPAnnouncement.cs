/*
 * Simple announcement popup with a title, content and one or two buttons. initAnView stores texts
 * and callbacks and asks NPanelManager to show the panel; initSelfView then localizes and lays out
 * the view. Each button runs its optional callback and hides the panel.
 */
using UnityEngine;

public class UIPAnnouncement : UIPBase {
	
	public static UIPAnnouncement self;
	
	public UILabel titLab;
	public UILabel conLab;
	public UILabel okBtnLab;
	public UILabel cancelBtnLab;
	
	public GameObject okBtnObj;
	public GameObject cancelBtnObj;
	
	CallbackWithParam exceFunClickSure;
	CallbackWithParam exceFunClickCancel;
	object sureO;
	object cancelO;
	
	string _titStr = string.Empty;
	string _contStr = string.Empty;
	bool _isTwo = true;
	
	public UIPAnnouncement(){
		self = this;
	}
	
	public override void initSelfView () {
		base.initSelfView();
		
		cancelBtnLab.text = UIDataUtil.getCancelStr();
		okBtnLab.text = UIDataUtil.getOkayStr();
		
		// Keys starting with "TID_" are resolved here, when the panel is shown, and the stored
		// field is overwritten with the localized text.
		if(_titStr.IndexOf("TID_")==0){
			_titStr = data.DTexts.getStrByTid(_titStr);
		}
		if(_contStr.IndexOf("TID_")==0){
			_contStr = data.DTexts.getStrByTid(_contStr);
		}
		
		titLab.text = _titStr;
		conLab.text = _contStr;
		NGUITools.AddWidgetCollider(conLab.gameObject);
		
		initBtnViewPos(_isTwo);
	}
	
	public void initAnView(string contStr, CallbackWithParam exceFunOK, object okO){
		// This short form passes isTwoBtn false, so only OK appears, while the longer overloads
		// default to two buttons.
		initAnView(string.Empty, contStr, exceFunOK, okO, false);
	}
	
	// isTwoButton
	public void initAnView(string titStr, string contStr, CallbackWithParam exceFunOK, object okO
	, bool isTwoBtn=true){
		initAnView(titStr, contStr, exceFunOK, okO, null, null, isTwoBtn);
	}
	
	public void initAnView(string titStr, string contStr, CallbackWithParam exceFunOK, object okO
	, CallbackWithParam exceFunCn, object cnO, bool isTwoBtn=true){
		_titStr = titStr;
		_contStr = contStr;
		_isTwo = isTwoBtn;
		exceFunClickSure = exceFunOK;
		exceFunClickCancel = exceFunCn;
		sureO = okO;
		cancelO = cnO;
		
		NPanelManager.showPanel(self);
	}
	
	public void clickHideThisView(){
		NPanelManager.hidePanel(self);
	}
	
	void initBtnViewPos(bool isTwoBtn=true){
		// OK is centered at y=-155 when alone and moves to x=150 when Cancel is also shown.
		isReShowMainBot = true;
		Vector3 pos = Vector3.zero;
		pos.y = -155;
		pos.z = -1f;
		okBtnObj.SetActive(true);
		if(isTwoBtn){
			pos.x = 150f;
		}
		okBtnObj.transform.localPosition = pos;
		cancelBtnObj.SetActive(isTwoBtn);
	}
	
	void clickCancelBtn(){
		// The callback runs before hiding, so it still sees the panel's stored state.
		if(exceFunClickCancel != null){
			exceFunClickCancel(cancelO);
		}
		clickHideThisView();
	}
	
	void clickSureBtn(){
		if(exceFunClickSure != null){
			exceFunClickSure(sureO);
		}
		clickHideThisView();
	}
}
