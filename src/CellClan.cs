/*
 * One row of a clan list: initClanView fills the name, member count, total points and icon from
 * oneClan, stores the callback that OnClick fires, and tints the row green when it is the player's
 * own clan. If oneClan is null, the row is hidden instead.
 */
using UnityEngine;

//联盟列表
public class CellClan : UIEventListener {
	
	public UISprite acIconSpr;
	public UISprite bgSpr;
	public UILabel acNameLab;
	public UILabel numMSLab;
	public UILabel numValLab;
	public UILabel poinLab;
	
	public StAlliance oneClan = null;
	private CallbackWithParam exceFunClick = null;
	
	void OnClick(){
		if(exceFunClick != null){
			exceFunClick(this);
		}
	}
	
	public void initClanView(CallbackWithParam clickFun){
		if(oneClan == null){
			gameObject.SetActive(false);
			return;
		}
		acNameLab.text = oneClan.name;
		numMSLab.text = data.DTexts.getStrByTid("TID_CLAN_MEMBERS");
		numValLab.text = oneClan.curMemberNum + " / " + oneClan.maxMemberNum();
		poinLab.text = oneClan.allPoints + string.Empty;
		// The clan's icon index selects a sprite name from UIOwnerAC.icons.
		string iconStr = (string)UIOwnerAC.icons[oneClan.icon];
		UIDataUtil.setUIImgAutoScale(acIconSpr, iconStr);
		exceFunClick = clickFun; 
		if(oneClan.id == StorageStruct.my.alliance.id){
			bgSpr.color = Color.green;
		}else{
			bgSpr.color = Color.white;
		}
	}
}
