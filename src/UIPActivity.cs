/*
 * Activity panel: a table on the left lists StorageStruct.my.activitys, and the right side shows
 * the chosen activity's text and a reward button. initSelfView clears the selection, rebuilds the
 * list, and then fills the right side. Rewards for code-based activity types go through an
 * activation-code request; handleNetwork handles the reply and calls changeActivityState on
 * success. Other types send completeActivity and update the state at once. changeActivityState
 * marks the activity complete, grants resources, plays an effect and reports the reward to
 * TaklingData.
 */
using UnityEngine;

public class UIPActivity : UIPBase {
	
	public GameObject tableObj;
	public GameObject prefableActivityObj;
	
	public GameObject btnRewardObj;
	public GameObject prefableExpRes;
	
	public UILabel titLab;
	public UILabel btnRewardLab;
	
	public UILabel rtTitLab;
	public UILabel rtConteLab;
	
	//Activation Code
	public UIInput atInp;
	
	/// <summary>
	/// The cell currently highlighted; the right side always renders this cell's activity, and null
	/// leaves it mostly hidden.
	/// </summary>
	CellActivity curChooseActivity;
	
	public static UIPActivity self;
	public UIPActivity () {
		self = this;
	}
	
	public override void handleNetwork(NAbsPanel.OnNetWorkData netData){
		base.handleNetwork (netData);
		switch (netData.interfaceName){
			// Reply to activationCode sent from clickBtnReward; the loading view opened there is
			// closed before the result is inspected.
			case "onActivationCode":
				UIPRequestLoading.self.closeRLoadView();
				switch(netData.succ){
					// Codes 0 and 1 both count as success; -2 and -3 show different red notices,
					// and any other code only closes the loading view.
					case 0:
					case 1:
						changeActivityState();
					break;
					
					case -2:
						UIDataUtil.noticeInfo("TID_jihuowuxiao", Color.red);
					break;
					
					case -3:
						UIDataUtil.noticeInfo("TID_jihuomayiyong", Color.red);
					break;
				}
			break;
		}
	}
	
	public override void initSelfView(){
		base.initSelfView();
		titLab.text = data.DTexts.getStrByTid("TID_huodong");
		// Cleared so that cellActivityView picks the first activity again each time the panel
		// opens, instead of keeping a stale cell from an earlier showing.
		curChooseActivity = null;
		initLeftView();
		initRightView();
	}
	
#region activity
	void initLeftView(){
		UITable uit = tableObj.GetComponent<UITable>();
		UIScrollList.reListForTable(uit, prefableActivityObj, StorageStruct.my.activitys, 
			typeof(CellActivity), cellActivityView);
	}
	
	void cellActivityView(GameObject obj, object o){
		CellActivity ce = obj.GetComponent<CellActivity>();
		ce.activity = (StActivity)o;
		// Only the cell whose activity is the same object as activitys[0] starts out chosen and
		// becomes curChooseActivity; every other cell is reset to unchosen.
		StActivity oneAc = (StActivity)StorageStruct.my.activitys[0];
		if(ce.activity == oneAc){
			curChooseActivity = ce;
			ce.isChoosed = true;
		} else {
			ce.isChoosed = false;
		}
		ce.initCellView(clickChooseActivity);
	}
	
	void clickChooseActivity(object o){
		bool isChange = false;
		CellActivity ce = (CellActivity)o;
		// Clicking a cell that is already chosen leaves it chosen and, since it equals
		// curChooseActivity, triggers no redraw.
		if(!ce.isChoosed){
			ce.changeChooseState();
		}
		// The old cell is switched off only when it differs from the clicked one; the right side
		// is rebuilt only in that case.
		if(curChooseActivity!=null && curChooseActivity!=ce){
			curChooseActivity.changeChooseState();
			isChange = true;
		}
		curChooseActivity = ce;
		if(isChange){
			initRightView();
		}
	}
#endregion
	
#region view
	void initRightView(){
		btnRewardLab.text = data.DTexts.getStrByTid("TID_lingqujiangli");
		// The button and code input are hidden first, so they stay hidden when no activity is
		// chosen.
		btnRewardObj.SetActive(false);
		atInp.gameObject.SetActive(false);
		if(curChooseActivity!=null){
			Database.Huodong hd = curChooseActivity.activity.getHD();
			rtTitLab.text = data.DTexts.getStrByTid(hd.TID);
			string conteStr = data.DTexts.getStrByTid(hd.Texts);
			// The localized template's begin_time, end_time, COST and CURR placeholders are filled
			// from the activity definition and the player's day and sub counters.
			Toolkit.NewMap map = new Toolkit.NewMap();
			map.Add("begin_time", hd.Starttime);
			map.Add("end_time", hd.Closettime);
			map.Add("COST", curChooseActivity.activity.day);
			map.Add("CURR", curChooseActivity.activity.sub);
			conteStr = Toolkit.PStr.begin(string.Empty).a(conteStr, map).end(string.Empty);
			// The remaining count is appended only for activity id 2, and only when it is not
			// negative.
			if(curChooseActivity.activity.remainCount>=0&&curChooseActivity.activity.activityId==2){
				conteStr += curChooseActivity.activity.remainCount;
			}
			rtConteLab.text = conteStr;
			// Code-based types always offer the button; drawable activities (Draw==1) offer it
			// only once canComplete is set. In both cases it is hidden after completion. For
			// example, Draw 1, canComplete true and complete false show the button with no input
			// field.
			bool btnObjAc = (hd.Type == (int)EActivityType.OS_TC ||
				hd.Type == (int)EActivityType.OS_OTHER 
				|| (hd.Draw==1&&curChooseActivity.activity.canComplete))
				&& !curChooseActivity.activity.complete;
			btnRewardObj.SetActive(btnObjAc);
			// The code input is shown for code-based types even when the activity is already
			// complete.
			if(hd.Type == (int)EActivityType.OS_TC || hd.Type == (int)EActivityType.OS_OTHER){
				atInp.gameObject.SetActive(true);
			}
		}
	}
	
	void clickBtnReward(){
		if(curChooseActivity != null && curChooseActivity.activity != null){
			Database.Huodong hd = curChooseActivity.activity.getHD();
			switch(hd.Type){
				case (int)EActivityType.OS_TC:
				case (int)EActivityType.OS_OTHER:
					string inpUnm = atInp.text.Trim();
					// Only a trimmed code of exactly 10 characters is sent; anything else shows
					// the invalid-code notice without a request.
					if(inpUnm.Length==10){
						UIPRequestLoading.self.initLoadingView();
						Net.Client().activationCode(curChooseActivity.activity.id, inpUnm);
					} else {
						UIDataUtil.noticeInfo("TID_jihuowuxiao", Color.red);
					}
				break;
				default:
					// For non-code activities the local state changes right after the request,
					// without waiting for a reply.
					Net.Client().completeActivity(curChooseActivity.activity.id);
					changeActivityState();
				break;
			}
		}
	}
#endregion
	
	public void changeActivityState(){
		
		if(curChooseActivity == null){
			return;
		}
		
		// Marked complete first, so initRightView keeps the button hidden if this activity is
		// redrawn.
		curChooseActivity.activity.complete = true;
		btnRewardObj.SetActive(false);
		Database.Huodong hd = curChooseActivity.activity.getHD();
		switch(hd.Type){
			case (int)EActivityType.OS_TC:
				// Code-based rewards pass the player's maximum gold and elixir; other types pass
				// the definition's resource and cost.
				UIDataUtil.changeResAndResetAllocation("Gold", StorageStruct.my.getMaxGold());
				UIDataUtil.changeResAndResetAllocation("Elixir", StorageStruct.my.getMaxElixir());
			break;
			default:
				UIDataUtil.changeResAndResetAllocation(hd.Resource, hd.Cost);
				
				// The reward effect starts 100 units above the button, with z set to -50 in the
				// panel's local space.
				Vector3 boxPos = btnRewardObj.transform.localPosition;
				boxPos.y += 100;
				boxPos.z = -50;
				UICResExpEffect.preInitView(boxWrapObj, prefableExpRes, boxPos, hd.Resource, 
					hd.Cost, 0);
			break;
		}
		
		// Diamond rewards report hd.Cost as the amount; every other resource reports 1.
		if(hd.Resource.Equals("Diamonds")){
			TaklingData.self.OnReward(hd.Cost, "完成活动id:"+hd.ID+",领取钻石");	
		} else {
			TaklingData.self.OnReward(1, "完成活动id:"+hd.ID);	
		}
	}
}
