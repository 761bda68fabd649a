/*
 * Adds an elixir storage's capacity bar to the building popup through the UIBuiding hooks: the
 * info page shows the stored amount against this level's maximum, and the upgrade page shows this
 * level's maximum against the top level, with a shadow segment for the next level's gain.
 */
using UnityEngine;

/// <summary>
/// 圣水存储器界面
/// </summary>
public class UIElixirStorage : UIBuiding
{
    public static UIElixirStorage self = null;
	
	public UILabel capLab 					= null;//容量label
	public UISlider capBar					= null;//容量bar
	
	private GameObject capBarAdd			= null;//容量影提示bar
	
	private string capStr 					= string.Empty;//容量字符串
	
	public UIElixirStorage(){
		self = this;
	}
	
	public override void preInitView(bool isUp)
    {
		base.preInitView(isUp);
		capStr = data.DTexts.getStrByTid("TID_RESOURCE_STORAGE_CAPACITY");
		
		if(capBarAdd != null) {
			capBarAdd.SetActive(false);
		}
	}
	
	//信息界面
	public override void specialInfoView()
    {
		base.specialInfoView();
		int max = ((SElixir_Storage) uide.sfObject).resources;
		// Fill ratio of the stored amount, e.g. 500 / 2000 = 0.25.
		float bloodVal = max * 1f / uide.bEntity.MaxStoredElixir;
		capBar.sliderValue = bloodVal;
		capLab.text = UIDataUtil.getRepleaseStr(capStr, max + "/" + uide.bEntity.MaxStoredElixir);
	}
	
	//升级界面
	public override void specialUpgradeView()
    {
		base.specialUpgradeView();
		
		Database.Building maxEnt = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		
		//本等级容量的比重
		float bloodVal = ((float) uide.bEntity.MaxStoredElixir) / ((float) maxEnt.MaxStoredElixir);
		string capTitVal = string.Empty;
		float addNextCap = 0;
		//相差容量
		if(maxEnt.ID != uide.bEntity.ID) {
			addNextCap = uide.nextLvlBent.MaxStoredElixir - uide.bEntity.MaxStoredElixir;
			capTitVal = UIDataUtil.getRepleaseStr(capStr, uide.bEntity.MaxStoredElixir + "+" + addNextCap);
		}
		else {
			capTitVal = UIDataUtil.getRepleaseStr(capStr, uide.bEntity.MaxStoredElixir);
		}
		
		//本等级值
		capLab.text = capTitVal;
		capBar.sliderValue = bloodVal;
		
		//下一级值
		addNextCapView(bloodVal, addNextCap / (float) maxEnt.MaxStoredElixir);
	}
	
	private void addNextCapView(float bl1, float bl2) {
		capBarAdd = addUISliderNextView(capBarAdd, capBar, "capBarAddSpr", bl1, bl2);
	}
}
