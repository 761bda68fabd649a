/*
 * Fills the info and upgrade panels of defensive buildings from the current level's entity
 * (uide.bEntity), its next level and the maximum level in data.DBuildings. preInitView writes
 * static attributes such as range, targets, preferred target and damage type. specialInfoView and
 * specialUpgradeView size the damage bar relative to the maximum level's damage. The upgrade view
 * also adds an overlay segment for the next level's gain and keeps it in damPerAddObj.
 */
using UnityEngine;

public class UIDefenseBuild : UIBuiding {
	
	public UISlider damPerBar;
	public UILabel damPerLab;
	
	public UILabel attrRange;
	public UILabel attrRangeVal;
	public UILabel attrTarget;
	public UILabel attrTargetVal;
	public UILabel attrDamType;
	public UILabel attrDamTypeVal;
	// faTar -> FavouriteTargets
	public UILabel attrFaTar;
	public UILabel attrFaTarVal;
	
	/// <summary>
	/// Overlay segment created by addUISliderNextView; it is kept between views so later calls
	/// reuse it.
	/// </summary>
	GameObject damPerAddObj;
	
	public override void preInitView(bool isUp) {
		base.preInitView(isUp);
		attrRange.text = data.DTexts.getStrByTid("TID_INFO_RANGE");
		attrTarget.text = data.DTexts.getStrByTid("TID_INFO_TARGET_TYPE");
		attrFaTar.text = data.DTexts.getStrByTid("TID_INFO_PREFERRED_TARGET");
		attrDamType.text = data.DTexts.getStrByTid("TID_INFO_DAMAGE_TYPE");
		// The stored attack range is divided by 100 before it goes into the localized range
		// template.
		attrRangeVal.text = UIDataUtil.getRepleaseStr(data.DTexts.getStrByTid("TID_INFO_RANGE_VALUE"), uide.bEntity.AttackRange/100);
		attrTargetVal.text = UIDataUtil.getAttackTarget(uide.bEntity.GroundTargets, uide.bEntity.AirTargets);
		
		string faTarVal = UIDataUtil.getAttackFaTarget(uide.bEntity.PreferredTarget);
		// The damage-bonus text is appended only when a positive modifier exists; a zero modifier
		// shows just the target name.
		if(uide.bEntity.PreferredTargetDamageMod>0){
			string tid = data.DTexts.getStrByTid("TID_PREFERRED_TARGET_DAMAGE_BONUS");
			tid = UIDataUtil.getRepleaseStr(tid, uide.bEntity.PreferredTargetDamageMod);
			faTarVal += tid;
		}
		attrFaTarVal.text = faTarVal;
		
		attrDamTypeVal.text = UIDataUtil.getAttackDamageHealType(uide.bEntity.DamageRadius);
		// Hides any next-level overlay left from an earlier upgrade view, since the info view
		// reuses the same bar.
		if(damPerAddObj!=null){
			damPerAddObj.SetActive(false);
		}
	}
	
	public override void specialInfoView() {
		base.specialInfoView();
		Database.Building maxLvlBuld = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		string damPerStr = data.DTexts.getStrByTid("TID_DPS");
		damPerLab.text = UIDataUtil.getRepleaseStr(damPerStr, uide.bEntity.Damage);
		
		// Multiplying by 1f forces float division; for example, damage 20 against a maximum-level
		// damage of 80 gives a bar of 0.25.
		float bl = (uide.bEntity.Damage*1f)/maxLvlBuld.Damage;
		damPerBar.sliderValue = bl;
	}
	
	public override void specialUpgradeView() {
		base.specialUpgradeView();
		Database.Building maxLvlBuld = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		string damPerStr = data.DTexts.getStrByTid("TID_DPS");
		float bl = (uide.bEntity.Damage+0f)/maxLvlBuld.Damage;
		int nextOwn = 0;
		// Below the maximum level the label shows current+gain; with damage 20 and next-level
		// damage 25 it reads "20+5". At the maximum level nextOwn stays 0, so the overlay below
		// gets a zero-width segment.
		if(maxLvlBuld.ID != uide.bEntity.ID){
			nextOwn = uide.nextLvlBent.Damage-uide.bEntity.Damage;
			damPerStr = UIDataUtil.getRepleaseStr(damPerStr, 
				uide.bEntity.Damage+"+"+nextOwn);
		} else {
			damPerStr = UIDataUtil.getRepleaseStr(damPerStr, uide.bEntity.Damage);
		}
		damPerLab.text = damPerStr;
		damPerBar.sliderValue = bl;
		
		// The second ratio is the gain over the maximum damage; with the numbers above it is 5/80
		// = 0.0625, drawn after the current 0.25.
		addNextdamPerView(bl, (nextOwn+0f)/maxLvlBuld.Damage);
	}
	
	void addNextdamPerView(float bl1, float bl2){
		// The previous overlay object is passed in and the result is stored back, so repeated
		// upgrade views reuse one segment object.
		damPerAddObj = addUISliderNextView(damPerAddObj, damPerBar, "damPreAddSpr", bl1, bl2);
	}
	
	public override void specialOperateWhenCloseView(){
		base.specialOperateWhenCloseView();
		
	}
}
