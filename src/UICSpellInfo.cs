/*
 * Fills a spell stats panel from the spell data in uade, either as a plain info view or as an
 * upgrade preview that compares the current level with the next. preInitOneClanView finds or
 * creates the panel, stores the callback, data and mode, then calls initOneSpellView. That method
 * checks the data and hands off to refreshOneSpellView, which toggles the mode's objects, writes
 * the title through upView or infoView, then runs infoUpView for the shared bars and labels. In
 * upgrade mode the labels read "current+delta", and overlay sprites cached in speedAdd, damAdd and
 * costAdd show the delta as a fraction of the max-level value.
 */
using UnityEngine;
using System;

public class UICSpellInfo : UIPBase {

	bool _isUpView;
	public bool isUpView{
		get{ return _isUpView; }
		set{ _isUpView = value; }
	}

	public GameObject spSpeedIncrease;

	public GameObject upBtnObj;
	public GameObject upTimeObj;

	public UISprite spSpr;

	public UISprite sp_damSpr;
	public UISprite sp_bloSpr;

	public UILabel spInfoTit;
	public UILabel spDamLab;
	public UILabel spCostLab;

	public UILabel spDamType;
	public UILabel spDamTypeVal;

	public UILabel spTarget;
	public UILabel spTargetVal;

	public UILabel spTTime;
	public UILabel spTTimeVal;

	public UILabel spUpTime;
	public UILabel spUpTimeVal;

	public UILabel spSpeed;

	public UILabel spInfoLab;
	public UILabel spBtnCost;

	public UISlider spDamBar;

	public UISlider spCostBar;

	public UISlider spSpeedBar;


	
	public CallbackWithParam exceFunOnClickUp;
	
	void OnClick(){
		
	}
	
	/// <summary>
	/// Reuses a child named "Panel_SpellInfo" if it carries this script, otherwise instantiates
	/// selfPre under parent. The child is renamed afterwards so the next call for the same parent
	/// finds it instead of adding another.
	/// </summary>
	public static GameObject preInitOneClanView(GameObject parent, GameObject selfPre, UIArmsDataEntity ua, 
	                                     Vector3 pos, bool isUp = false, CallbackWithParam clickUpBtn = null){
		
		Transform itemPre = parent.transform.FindChild("Panel_SpellInfo");
		
		UICSpellInfo script = null;
		if(itemPre != null){
			script = itemPre.GetComponent<UICSpellInfo>();
		}
		
		if(script == null){
			itemPre = NGUITools.AddChild(parent, selfPre).transform;
			script = itemPre.GetComponent<UICSpellInfo>();
		}
		
		// These must be set before initOneSpellView, which reads uade and isUpView.
		script.exceFunOnClickUp = clickUpBtn;
		script.uade = ua;
		script.isUpView = isUp;
		
		script.initOneSpellView();
		itemPre.localPosition = pos;
		itemPre.name = "Panel_SpellInfo";
		
		return itemPre.gameObject;
	}
	
	
	public void initOneSpellView(){
		// On missing data it returns before SetActive, so the panel keeps its previous contents
		// and active state.
		if( uade == null || uade.SpellOne == null ) return;
		
		// Upgrade mode needs the next level's values, so without nextSpell nothing is drawn.
		if( isUpView && uade.nextSpell == null ) return;
		
		refreshOneSpellView();
	}
	
	public void refreshOneSpellView(){
		
		spInfoLab.gameObject.SetActive( !isUpView );
		upBtnObj.SetActive( isUpView );
		upTimeObj.SetActive( isUpView );
		
		// Hidden by default; infoUpView turns it back on only for haste-type spells.
		spSpeedIncrease.SetActive( false );
		
		if( isUpView ){
			upView();	
		}else{
			infoView();	
		}
		infoUpView();
		
		this.gameObject.SetActive( true );
	}
	
	void infoUpView(){
		string damageStr = string.Empty;
		string costStr = string.Empty;
		string targetStr = string.Empty;
		
		
		float bl = 0;
		float bl2 = 0;
		float addBl = 0;
		float addBlCost = 0;
		int damageNum = 0;
		int costNum = 0;
		
		int scale = 1;
		
		bool isSpc = true;
		
		// Picks the stat label and icon: Damage > 0 is damage, Damage < 0 is healing, otherwise a
		// nonzero DamageBoostPercent is haste, and anything else is the jump/housing stat. Heal
		// and jump use the blood sprite.
		if( uade.SpellOne.Damage > 0 ){
			damageStr = data.DTexts.getStrByTid("TID_DPS");
		}else if( uade.SpellOne.Damage < 0 ){
			damageStr = data.DTexts.getStrByTid("TID_HEAL");
			isSpc = false;
		}else if( uade.SpellOne.DamageBoostPercent != 0 ){
			damageStr = data.DTexts.getStrByTid("TID_HASTE_DAMAGE");
		}else{
			damageStr = data.DTexts.getStrByTid("TID_JUMP_MASS");
			isSpc = false;
		}
		
		sp_damSpr.gameObject.SetActive( isSpc );
		sp_bloSpr.gameObject.SetActive( !isSpc );
		
		// bl is the current value over the max-level value. For a heal of -50 with MaxSpell.Damage
		// -100, bl = 0.5 and damageNum = 50. costNum holds the next level's absolute value, not a
		// cost.
		if( uade.SpellOne.Damage != 0 ){
			scale = uade.MaxSpell.Damage;
			bl = (float)uade.SpellOne.Damage / (float)scale;
			damageNum = Math.Abs(uade.SpellOne.Damage);
			if( isUpView ){
				costNum = Math.Abs(uade.nextSpell.Damage);
			}
		}else if( uade.SpellOne.DamageBoostPercent != 0 ){
			scale = uade.MaxSpell.DamageBoostPercent;
			bl = (float)uade.SpellOne.DamageBoostPercent / (float)scale;
			damageNum = Math.Abs(uade.SpellOne.DamageBoostPercent);
			if( isUpView ){
				costNum = Math.Abs(uade.nextSpell.DamageBoostPercent);
			}
		}else{
			scale = uade.MaxSpell.JumpHousingLimit;
			bl = (float)uade.SpellOne.JumpHousingLimit / (float)scale;
			damageNum = Math.Abs(uade.SpellOne.JumpHousingLimit);
			if( isUpView ){
				costNum = Math.Abs(uade.nextSpell.JumpHousingLimit);
			}
		}
		
		spDamBar.sliderValue = bl;
		costStr = data.DTexts.getStrByTid("TID_FORGE_COST");
		
		// Cost bar fill is current training cost over the max-level cost.
		bl2 = (float)uade.SpellOne.TrainingCost /(float)uade.MaxSpell.TrainingCost;
		
		spCostBar.sliderValue = bl2;

		
		// Speed row only for haste spells. spSpeedNextNum is a float so the overlay ratio below is
		// not integer division. Example: speed 20, next 28, max 40 gives bar 0.5, label "20+8",
		// overlay 0.2.
		if( uade.SpellOne.Damage == 0 && uade.SpellOne.DamageBoostPercent != 0 ) {
			spSpeedIncrease.SetActive(true);
			string speedStr = data.DTexts.getStrByTid("TID_HASTE_SPEED");
			int speedNum = uade.SpellOne.SpeedBoost;
			
			float spBl = (float)speedNum / (float)uade.MaxSpell.SpeedBoost;
			float spSpeedNextNum = 0;
			
			spSpeedBar.sliderValue = spBl;
			
			if( isUpView ){
				int speedNextNum = uade.nextSpell.SpeedBoost;
				spSpeedNextNum = speedNextNum - speedNum;
				speedStr = UIDataUtil.getRepleaseStr(speedStr, speedNum+"+"+spSpeedNextNum);
				
			}else{
				speedStr = UIDataUtil.getRepleaseStr(speedStr, speedNum ) ;
			}
			spSpeed.text = speedStr;
			
			speedAddView(spBl, spSpeedNextNum / uade.MaxSpell.SpeedBoost) ;
         }
		
		targetStr = data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE");
		if( uade.SpellOne.Damage < 0 ){
			targetStr = data.DTexts.getStrByTid("TID_INFO_HEAL_TYPE");
		}else if( uade.SpellOne.Damage == 0 ){
			targetStr = data.DTexts.getStrByTid("TID_INFO_EFFECT_TYPE");
		}
		
		
		spDamType.text = targetStr;
		spDamTypeVal.text = uade.getDamageHealType();
		
		spTarget.text = data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE");
		
		spTargetVal.text = uade.getTarget();
		
		spTTime.text = data.DTexts.getStrByTid("TID_INFO_FORGING_TIME");
		
		// TrainingTime is scaled by 1000 before formatting, so the formatter receives
		// milliseconds.
		spTTimeVal.text = UIDataUtil.getTimeStrDHM((long)uade.SpellOne.TrainingTime * 1000);
	
		
		UIDataUtil.setArmyImgView(spSpr, uade.SpellOne.Name,200,200);
			
		if( isUpView ){
			
			addBl = (costNum - damageNum);
			addBlCost = uade.nextSpell.TrainingCost - uade.SpellOne.TrainingCost;
			
			damageStr = UIDataUtil.getRepleaseStr(damageStr, damageNum+"+"+addBl);
			
			costStr = UIDataUtil.getRepleaseStr(costStr, uade.SpellOne.TrainingCost+"+"+addBlCost);
		}else{
			
			damageStr = UIDataUtil.getRepleaseStr(damageStr, damageNum);
			costStr = UIDataUtil.getRepleaseStr(costStr, uade.SpellOne.TrainingCost);
		}
		
		// costStr gets a second substitution, the amount first and the resource name second.
		costStr = UIDataUtil.getRepleaseStr(costStr, UIDataUtil.getResName(uade.SpellOne.TrainingResource));		
		
		spDamLab.text = damageStr;
		// Math.Abs keeps the overlay fraction positive when scale is a negative heal maximum.
		damAddView(bl, (addBl / Math.Abs(scale)));
		
		spCostLab.text = costStr;
		costAddView(bl2, addBlCost / uade.MaxSpell.TrainingCost);
		
		

	}
	
	void infoView(){

		string titleStr = data.DTexts.getStrByTid("TID_ITEM_LEVEL");
		// The title is filled with the spell name first and the player's stored level second.
		int lvl = StorageStruct.my.getStSpellLvlBySpellGid( uade.SpellOne.GID );
		titleStr = UIDataUtil.getRepleaseStr(titleStr, data.DTexts.getStrByTid(uade.SpellOne.TID));
		titleStr = UIDataUtil.getRepleaseStr(titleStr, lvl);
	    spInfoTit.text = titleStr;
		
		spInfoLab.text = uade.getInfo();

	}
	
	void upView(){
		string titleStr = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_TITLE");
		int lvl = StorageStruct.my.getStSpellLvlBySpellGid( uade.SpellOne.GID );
	    // Shows the level the upgrade leads to, one above the stored level.
	    spInfoTit.text = UIDataUtil.getRepleaseStr(titleStr, lvl+1);
		
		spUpTime.text = data.DTexts.getStrByTid("TID_UPGRADE_TIME");
		// UpgradeTimeH is in hours and is converted to milliseconds for the formatter.
		spUpTimeVal.text = UIDataUtil.getTimeStrDHM((long)uade.SpellOne.UpgradeTimeH * 3600 * 1000);
		
		spBtnCost.text = uade.SpellOne.UpgradeCost+"";
		
		// upNeedMap must hold a boolean "isEnough" entry, or the cast throws. The cost turns red
		// when it is false.
		if( (bool)uade.upNeedMap["isEnough"] ){
			spBtnCost.color = Color.white;
		}else{
			spBtnCost.color = Color.red;
		}
	}
	
	
	/// <summary>
	/// Each overlay field holds the object returned from addUISliderNextView and is passed back on
	/// the next refresh.
	/// </summary>
	GameObject speedAdd;
	void speedAddView(float bl1,float bl2){
		speedAdd = addUISliderNextView( speedAdd, spSpeedBar, "speedAddSpr", bl1, bl2 );
	}
	
	GameObject damAdd;
	void damAddView(float bl1,float bl2){
		damAdd = addUISliderNextView( damAdd, spDamBar, "damAddSpr", bl1, bl2 );
	}
	
	GameObject costAdd;
	void costAddView(float bl1,float bl2){
		costAdd = addUISliderNextView( costAdd, spCostBar, "costAddSpr", bl1, bl2 );
	}
	
	
	/// <summary>
	/// Invokes the callback given to preInitOneClanView with a null argument, and does nothing if
	/// none was given.
	/// </summary>
	void clickUpgradeBtn(){
		
		if (exceFunOnClickUp != null){
			exceFunOnClickUp(null);
		}
		
	}
}
