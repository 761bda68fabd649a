/*
 * Panel showing one troop type's stats, either in info mode (description and current level) or
 * upgrade mode (next level, upgrade time and cost, and each stat's gain). preInitOneClanView
 * reuses a child named Panel_Character under the parent or creates one from the prefab, sets the
 * callback, data and mode, then draws it. Drawing toggles the mode's widgets, fills the mode
 * header, then infoUpView fills the shared stat labels and three bars, each scaled against the
 * max-level values in MaxArmy. Upgrade mode needs nextArmy; without it nothing is drawn.
 */
using UnityEngine;

public class UICCharacter : UIPBase {
	
	/// <summary>
	/// Must be set before initOneCharaterView, since it picks the header, the widgets shown and
	/// whether gains are computed.
	/// </summary>
	private bool _isUpView = false;//数据视图
	public UISprite charSpr;
	public UISprite damSpr;
	public UISprite bloSpr;
	public UISprite upBtnCostSpr;
	
	public UISlider bloodBar;
	public UISlider damageBar;
	public UISlider costBar;
	
	public UILabel infoTit;
	public UILabel bloodLab;
	public UILabel damageBarLab;
	public UILabel costLab;
	public UILabel favLab;
	public UILabel favValLab;
	public UILabel damLab;
	public UILabel damValLab;
	public UILabel targLab;
	public UILabel targValLab;
	public UILabel hsLab;
	public UILabel hsValLab;
	public UILabel TTime;
	public UILabel TTimeVal;
	public UILabel speedLab;
	public UILabel speedValLab;
	public UILabel infoLab;
	public UILabel upBtnLab;
	
	public UILabel upTimeMS;
	public UILabel upTimeVal;
	public GameObject upBtnObj;
	public GameObject upTimeObj;
	
	public CallbackWithParam exceFunOnClickUp = null; //点击升级按钮
	
	/// <summary>
	/// Extension bars returned by addUISliderNextView, kept so a refresh can hide the old ones
	/// before drawing again.
	/// </summary>
	private GameObject bloodAdd = null;
	private GameObject damAdd = null;
	private GameObject costAdd = null;
	
	void OnClick(){
	}
	public bool isUpView{
		get { return _isUpView; }
		set { _isUpView = value; }
	}
	
	public override bool isAddScaleEffect(){
		return false;
	}
	
	/// <summary>
	/// Position and name are applied after drawing; the fixed name lets the next call find and
	/// reuse this instance.
	/// </summary>
	public static GameObject preInitOneClanView(GameObject parent, 
			GameObject selfPre, UIArmsDataEntity ua, Vector3 pos, bool isUp = false, CallbackWithParam clickUpBtn = null){
		Transform sss = parent.transform.FindChild("Panel_Character");
		UICCharacter uci = null;
		if(sss != null){
			uci = sss.GetComponent<UICCharacter>();
		}
		if(uci == null){
			sss = NGUITools.AddChild(parent, selfPre).transform;
			uci = sss.GetComponent<UICCharacter>();
		}
		uci.exceFunOnClickUp = clickUpBtn;
		uci.uade = ua;
		uci.isUpView = isUp;
		uci.initOneCharaterView();
		sss.localPosition = pos;
		sss.name = "Panel_Character";
		return sss.gameObject;
	}
	
	public void initOneCharaterView(){
		if(uade == null || uade.Army == null){
			return;
		}
		// In upgrade mode with no next level, the panel is left as it was.
		if(isUpView && uade.nextArmy == null){//查看兵队是已满级别
			return;
		}
		refreshOneCharaterView();
	}
	/// <summary>
	/// 刷新
	/// </summary>
	public void refreshOneCharaterView(){
		
		infoLab.gameObject.SetActive(!isUpView);
		upBtnObj.SetActive(isUpView);
		upTimeObj.SetActive(isUpView);
		// Old extension bars are hidden first; infoUpView builds them again through the add views.
		if(bloodAdd != null){
			bloodAdd.SetActive(false);
		}
		if(damAdd != null){
			damAdd.SetActive(false);
		}
		if(costAdd != null){
			costAdd.SetActive(false);
		}
		if(isUpView){
			upView();
		}else{
			infoView();
		}
		infoUpView();
		this.gameObject.SetActive(true);
	}
	
	private void infoUpView(){
		
		string labStr1 = string.Empty;
		string labStr2 = string.Empty;
		string labStr3 = string.Empty;
		
		float d1 = 0;
		float d2 = 0;
		float d3 = 0;
		
		float d1add = 0;
		float d2add = 0;
		float d3add = 0;
		
		// A positive damage value means an attacker; otherwise the unit heals, and its damage is
		// shown through Abs.
		bool isDamage = (uade.Army.Damage > 0);
		if(isDamage){
			labStr1 = data.DTexts.getStrByTid("TID_DPS");
			damSpr.gameObject.SetActive(true);
			bloSpr.gameObject.SetActive(false);
		}else{
			labStr1 = data.DTexts.getStrByTid("TID_HEAL");
			damSpr.gameObject.SetActive(false);
			bloSpr.gameObject.SetActive(true);
		}
		// Each bar fill is the current value over the max-level value, e.g. 80 hitpoints of 200
		// gives 0.4.
		d1 = (float)uade.Army.Damage/(float)uade.MaxArmy.Damage;
		labStr2 = data.DTexts.getStrByTid("TID_HITPOINTS");
		d2 = (float)uade.Army.Hitpoints/(float)uade.MaxArmy.Hitpoints;
		
		labStr3 = data.DTexts.getStrByTid("TID_TRAIN_COST");
		d3 = (float)uade.Army.TrainingCost/(float)uade.MaxArmy.TrainingCost;
		
		string addn1 = string.Empty;
		string addn = string.Empty;
		// The bonus text is added only when the modifier is above 1.
		if(uade.Army.PreferedTargetDamageMod > 1){
			addn1 = data.DTexts.getStrByTid("TID_PREFERRED_TARGET_DAMAGE_BONUS");
			addn1 = UIDataUtil.getRepleaseStr(addn1, uade.Army.PreferedTargetDamageMod);
		}
		//优先目标
		favLab.text = data.DTexts.getStrByTid("TID_INFO_PREFERRED_TARGET");
		favValLab.text = uade.getFaTarget() + addn1;
		//伤害类型
		addn = data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE");
		if(!isDamage){
			addn = data.DTexts.getStrByTid("TID_INFO_HEAL_TYPE");
		}
		damLab.text = addn;
		damValLab.text = uade.getDamageHealType();
		
		//战斗目标
		targLab.text = data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE");
		targValLab.text = uade.getTarget();
		//驻军空间
		hsLab.text = data.DTexts.getStrByTid("TID_INFO_HOUSING");
		hsValLab.text = uade.Army.HousingSpace + string.Empty;
		//训练时间
		TTime.text = data.DTexts.getStrByTid("TID_INFO_TRAINING_TIME");
		// TrainingTime is multiplied by 1000 before formatting, so it is read as seconds and
		// passed on as milliseconds.
		TTimeVal.text = UIDataUtil.getTimeStrMS(uade.Army.TrainingTime*1000);
		//移动速度
		speedLab.text = data.DTexts.getStrByTid("TID_MOVEMENT_SPEED");
		speedValLab.text = uade.Army.Speed + string.Empty;
		
		UIDataUtil.setArmyImgView(charSpr, uade.Army.Name+ "_M",280,280);
		
		// Gains are next minus current; damage is compared as absolute values, so a healer's gain
		// is positive too. E.g. damage 20 to 26 shows "20 + 6".
		if(isUpView){
			int upDamage1 = System.Math.Abs(uade.Army.Damage);
			int upDamage2 = System.Math.Abs(uade.nextArmy.Damage);
			
			d1add = upDamage2 - upDamage1;
			d2add = uade.nextArmy.Hitpoints - uade.Army.Hitpoints;
			d3add = uade.nextArmy.TrainingCost - uade.Army.TrainingCost;

			
			labStr1 = UIDataUtil.getRepleaseStr(labStr1, upDamage1+" + "+d1add);
			labStr2 = UIDataUtil.getRepleaseStr(labStr2, uade.Army.Hitpoints+" + "+d2add);
			labStr3 = UIDataUtil.getRepleaseStr(labStr3, uade.Army.TrainingCost+" + "+d3add);
		}else{
			labStr1 = UIDataUtil.getRepleaseStr(labStr1, System.Math.Abs(uade.Army.Damage));
			labStr2 = UIDataUtil.getRepleaseStr(labStr2, uade.Army.Hitpoints);
			labStr3 = UIDataUtil.getRepleaseStr(labStr3, uade.Army.TrainingCost);
		}
		// The training resource's name is then put into the cost text.
		labStr3 = UIDataUtil.getRepleaseStr(labStr3, UIDataUtil.getResName(uade.Army.TrainingResource));
		//伤害
		damageBarLab.text = labStr1;
		damageBar.sliderValue = d1;
		// The extension length is gain over the max value, beside the current fill; e.g. max
		// hitpoints 200 and a gain of 20 give 0.1 after a 0.4 fill.
		damAddView(d1,(float)d1add / (float)System.Math.Abs(uade.MaxArmy.Damage));
		//血量
		bloodLab.text = labStr2;
		bloodBar.sliderValue = d2;
		bloodAddView(d2,(float)d2add / (float)(uade.MaxArmy.Hitpoints));
		//消耗
		costLab.text = labStr3;
		costBar.sliderValue = d3;
		costAddView(d3,(float)d3add / (float)(uade.MaxArmy.TrainingCost));
	}
	
	/// <summary>
	///详细信息
	/// </summary>
	private void infoView(){
		string infoTitStr = data.DTexts.getStrByTid("TID_ITEM_LEVEL");
		infoTitStr = UIDataUtil.getRepleaseStr(infoTitStr, data.DTexts.getStrByTid(uade.Army.TID));
		// The level shown comes from the player's storage, looked up by the army's GID.
		int lv = StorageStruct.my.getStCharacterLvlByCharacterGid(uade.Army.GID);
		infoTit.text = UIDataUtil.getRepleaseStr(infoTitStr, lv);
		infoLab.text = uade.getInfo();
	}
	/// <summary>
	/// 升级信息
	/// </summary>
	private void upView(){
		string placStr = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_TITLE");
		int lv = StorageStruct.my.getStCharacterLvlByCharacterGid(uade.Army.GID);
		// The upgrade header names the level being reached, one above the current one.
		infoTit.text = UIDataUtil.getRepleaseStr(placStr, lv + 1);
		
		upTimeMS.text = data.DTexts.getStrByTid("TID_UPGRADE_TIME");
		// Upgrade hours are cast to long and multiplied by 3600000 to get milliseconds.
		upTimeVal.text = UIDataUtil.getTimeStrDHM((long)uade.Army.UpgradeTimeH*3600000);
		upBtnLab.text = uade.Army.UpgradeCost + string.Empty;
		// The cost turns red when upNeedMap reports that resources are not enough.
		if((bool)uade.upNeedMap["isEnough"]){
			upBtnLab.color = Color.white;
		}else{
			upBtnLab.color = Color.red;
		}
	}
	
	private void bloodAddView(float bl1, float bl2){
		bloodAdd = addUISliderNextView(bloodAdd, bloodBar, "bloodAddSpr", bl1, bl2);
	}
	private void damAddView(float bl1, float bl2){
		damAdd = addUISliderNextView(damAdd, damageBar, "damAddSpr", bl1, bl2);
	}
	private void costAddView(float bl1, float bl2){
		costAdd = addUISliderNextView(costAdd, costBar, "costAddSpr", bl1, bl2);
	}
	/// <summary>
	/// 点击升级按钮
	/// </summary>
	private void clickUpgradeBtn(){
		if(exceFunOnClickUp != null){
			exceFunOnClickUp(null);
		}
	}
	
}
