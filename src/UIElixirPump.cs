/*
 * Adds a resource producer's capacity and production-rate bars to the building popup through the
 * UIBuiding hooks. On the info page it shows the stored yield and, in normal mode while below
 * capacity, advances it once a second by the hourly rate divided by 3600 until it reaches the
 * maximum. On the upgrade page both bars are scaled to the top level, with shadow segments for the
 * next level's gain. Closing the popup cancels the timer.
 */
using UnityEngine;

/// <summary>
/// 资源界面
/// </summary>
public class UIElixirPump : UIBuiding
{
	public static UIElixirPump self = null;
	
	public UILabel capLab = null;//容量label
	public UILabel prodLab = null;//生产率label
	
	public UISlider capBar = null;//容量bar
	public UISlider prodBar = null;//生产率bar
	private long productVal = 0;//生产值
	/// <summary>
	/// Yield added on each one-second tick, e.g. 720 per hour gives 0.2.
	/// </summary>
	private double preS = 0;//每秒速度
	/// <summary>
	/// Running fractional total; productVal is its truncated whole part, so gains below 1 build up
	/// over several ticks.
	/// </summary>
	private double sumS = 0;//计算出来的值
	
	private GameObject capBarAdd = null;//容量影提示bar
	private GameObject prodBarAdd = null;//生产率影提示
	
	private string CapacityStr		            = string.Empty;//容量字符串
	private string Ratestr 						= string.Empty;//速度字符串
	
	public UIElixirPump(){
		self = this;
	}
	
	public override void preInitView(bool isUp)
    {
		base.preInitView(isUp);
		
		CapacityStr		    = data.DTexts.getStrByTid("TID_RESOURCE_STORAGE_CAPACITY");
		Ratestr 			= data.DTexts.getStrByTid("TID_PRODUCTION_RATE");
		if(capBarAdd != null) {
			capBarAdd.SetActive(false);
		}
		
		if(prodBarAdd != null) {
			prodBarAdd.SetActive(false);
		}
	}
	
	//信息界面
	public override void specialInfoView()
    {
		base.specialInfoView();

		Database.Building maxEnt = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		
		//建造了
		bool isCreated = uide.stbEnt.cooldown > 0;
		if(isCreated) {
			productVal = 0;
			setCapacityVal();
		}
		else {
			SBuilding sb = (SBuilding)uide.sfObject;
			productVal = sb.getResourcesYield();
			preS = uide.bEntity.ResourcePerHour / 3600d;
			sumS = productVal;
			// One call right away adds a tick and fills the labels, e.g. a yield of 100 at 0.2 per
			// second shows 100 now and 101 after five calls in total.
			invokeCapacityVal();
			//正式模式下开计时器，并且资源没有满
			if(GLVar.currMode == GLVar.Mode.normal && productVal < uide.bEntity.ResourceMax) {
				// The old timer is cancelled first, so refilling the page never leaves two timers
				// running.
				CancelInvoke("invokeCapacityVal");
				InvokeRepeating("invokeCapacityVal", 1f, 1f);
			}
		}
		
		prodBar.sliderValue = uide.bEntity.ResourcePerHour / (maxEnt.ResourcePerHour * 1f);
		prodLab.text = UIDataUtil.getRepleaseStr(Ratestr, uide.bEntity.ResourcePerHour);
	}
	
	private void invokeCapacityVal()
    {
		//"0/200"
		sumS += preS;
		productVal = (int) sumS;
		//当资源生产值大于容量时，调用结束
		if(productVal >= uide.bEntity.ResourceMax) {
			productVal = uide.bEntity.ResourceMax;
			CancelInvoke("invokeCapacityVal");
		}
		setCapacityVal();
	}
	
	private void setCapacityVal() {
		capLab.text = UIDataUtil.getRepleaseStr(CapacityStr, productVal + "/" + uide.bEntity.ResourceMax);
		float cur = productVal / (uide.bEntity.ResourceMax * 1f);
		capBar.sliderValue = cur;
	}
	
	//升级界面, 这一块重构了代码
	public override void specialUpgradeView()
    {
		base.specialUpgradeView();
		
		Database.Building maxEnt = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		
		string capTitVal = string.Empty;
		string prodTitVal = string.Empty;
		
		float capBlood = 0;
		float prodBlood = 0;
		float addNextCap = 0;
		float addNextPro = 0;
		
		capBlood = (float)uide.bEntity.ResourceMax / (float)maxEnt.ResourceMax;//容量比重
		prodBlood = (float) uide.bEntity.ResourcePerHour / (float) maxEnt.ResourcePerHour;	//资源比重
		
		// Below the top level the labels show "current+gain"; at the top level the gains stay 0
		// and the shadow segments have no width.
		if(maxEnt.ID != uide.bEntity.ID) {
			addNextCap = uide.nextLvlBent.ResourceMax - uide.bEntity.ResourceMax;
			addNextPro = uide.nextLvlBent.ResourcePerHour - uide.bEntity.ResourcePerHour;
			capTitVal = UIDataUtil.getRepleaseStr(CapacityStr, uide.bEntity.ResourceMax + "+" + addNextCap);
			prodTitVal = UIDataUtil.getRepleaseStr(Ratestr, uide.bEntity.ResourcePerHour + "+" + addNextPro);
		}
		else {
			capTitVal = UIDataUtil.getRepleaseStr(CapacityStr, uide.bEntity.ResourceMax);
			prodTitVal = UIDataUtil.getRepleaseStr(Ratestr, uide.bEntity.ResourcePerHour);
		}
		
		//本等级值
		capLab.text = capTitVal;
		capBar.sliderValue = capBlood;
		
		//下一级值
		addNextCapView(capBlood, addNextCap / (float) maxEnt.ResourceMax);
		prodLab.text = prodTitVal;

		prodBar.sliderValue = prodBlood;
		addNextProdView(prodBlood, addNextPro / (float) maxEnt.ResourcePerHour);
	}
	
	private void addNextCapView(float bl1, float bl2) {
		capBarAdd = addUISliderNextView(capBarAdd, capBar, "capBarAddSpr", bl1, bl2);
	}
	
	private void addNextProdView(float bl1, float bl2) {
		prodBarAdd = addUISliderNextView(prodBarAdd, prodBar, "prodBarAddSpr", bl1, bl2);
	}
	
	/// <summary>
	/// Called through UIBuiding.operateWhenCloseView, so the timer stops when the popup closes.
	/// </summary>
	public override void specialOperateWhenCloseView()
    {
		CancelInvoke("invokeCapacityVal");
	}
}
