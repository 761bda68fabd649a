/*
 * One row of a clan member ranking: initClanMemberView fills rank, name, level, role, donated and
 * received troops and points from clanMenber, stores the click callback, and tints the current
 * player's row yellow. If the member is null, the row is hidden.
 */
using UnityEngine;

public class CellClanMembers : UIEventListener {
	public UILabel orderLab;
	public UILabel updownLab;
	public UILabel nameLab;
	public UILabel djLab;
	public UILabel postLab;
	
	public UILabel troopMSLab;
	public UILabel troopValLabl;
	public UILabel receivedMSLab;
	public UILabel receivedValLab;
	public UILabel pointLab;
	
	public UISprite updownSpr;
	public UISprite bgSpr;
	
	public StAllianceMember clanMenber = null;
	private CallbackWithParam exceFunWhenClick = null;
	
	private string upImgStr = "tops_up";
	private string downImgStr = "tops_down";
	private string bbImgStr = "tops_bubian";
	private string postStr = string.Empty;
	
	void OnClick(){
		if(exceFunWhenClick != null){
			exceFunWhenClick(this);
		}
	}
	public void initClanMemberView(CallbackWithParam clickFun){
		if(clanMenber == null){
			gameObject.SetActive(false);
			return;
		}
		// Role 1 is admin and 2 is leader; any other value shows as a plain member.
		switch(clanMenber.post){
		case 1:
			postStr = data.DTexts.getStrByTid("TID_ALLIANCE_ROLE_ADMIN");
			break;
		case 2:
			postStr = data.DTexts.getStrByTid("TID_ALLIANCE_ROLE_LEADER");
			break;
		default:
			postStr = data.DTexts.getStrByTid("TID_ALLIANCE_ROLE_MEMBER");
			break;
		}
		orderLab.text = clanMenber.top + ".";
		nameLab.text = clanMenber.userName;
		djLab.text = clanMenber.userLvl + string.Empty;
		postLab.text = postStr;
		
		troopMSLab.text = data.DTexts.getStrByTid("TID_ALLIANCE_DONATE_HEADER");
		troopValLabl.text = clanMenber.donate + string.Empty;
		receivedMSLab.text = data.DTexts.getStrByTid("TID_BUTTON_REQUEST_TROOPS");
		receivedValLab.text = clanMenber.receive + string.Empty;
		pointLab.text = clanMenber.point + string.Empty;
		
		setUpDownView();
		
		exceFunWhenClick = clickFun; 
		
		if(clanMenber.userId == StorageStruct.my.id){
			bgSpr.color = Color.yellow;
		}else{
			bgSpr.color = Color.white;
		}
	}
	
	
	/// <summary>
	/// Rank change is top minus previousTop, so a negative value means the member moved up. E.g.
	/// previousTop 5 and top 2 give -3, shown as a green 3 with the up icon; equal ranks show the
	/// unchanged icon at y 0 with no number; a drop shows a red count with the down icon.
	/// </summary>
	private void setUpDownView(){
		int jj = clanMenber.top - clanMenber.previousTop;
		string picStr = upImgStr;
		string upStr = string.Empty;
		Vector3 vv3 = updownSpr.transform.localPosition;
		if(jj < 0){
			picStr = upImgStr;
			upStr = (-jj)+string.Empty;
			updownLab.color = Color.green;
			vv3.y = 15;
		}else if(jj  == 0){
			picStr = bbImgStr;
			vv3.y = 0;
		}else{
			vv3.y = 15;
			picStr = downImgStr;
			upStr = jj+string.Empty;
			updownLab.color = Color.red;
		}
		updownLab.text = upStr;
		UIDataUtil.setUIImgAutoScale(updownSpr, picStr);
		updownSpr.transform.localPosition = vv3;
	}
}
