/*
 * Fills a building's popup with either an info page or an upgrade page, chosen by curViewType (1
 * is the upgrade page, any other value is the info page). initSelfView sets the order of work: it
 * closes the popup when there is no data entity, runs the base setup, shows the building image,
 * loads the hitpoints text, toggles the page roots and then fills the chosen page. The empty
 * virtual hooks preInitView, specialInfoView, specialUpgradeView and specialOperateWhenCloseView
 * run at fixed points, so subclasses can add their own bars and labels. The shared uide entity
 * supplies the current level, the next level and the stored building state used throughout.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 界面逻辑是建筑的界面
/// </summary>
public class UIBuiding : UIPBase
{
	/// <summary>
	/// Read by initSelfView to pick the page: 1 selects upgradeView, any other value selects
	/// infoView.
	/// </summary>
	private int _curViewType					= 0;
	/// <summary>
	/// Set by initWPObjView: true when the level entry has a non-empty SWF, so the image is played
	/// as a movie clip instead of shown as a sprite.
	/// </summary>
	private bool _isSWFNotSpr					= false;
	
	public GameObject infoObj					= null;//显示信息的UI父节点
	public GameObject upgradeObj				= null;//显示升级的UI父节点
	public GameObject upgradeNote				= null;//回显升级说明
	public GameObject yellowObj					= null;//底部
	public GameObject wpSprOrSwf				= null;//建筑
	
	public UILabel title						= null;//标题
	public UILabel nameLab						= null;//名字
	public UILabel bloodLab						= null;//血
	public UILabel info							= null;//信息
	public UILabel upgradeNeedMs				= null;//升级需要XX
	public UILabel upgradeNeedVal				= null;//升级需要XX 前值
	public UILabel upgradeNoteMS				= null;//升级提示
	public UILabel upgradeNoteInfo				= null;//升级提示具体说明
	public UILabel upBtnLab						= null;//升级按钮
	public UISlider bloodBar					= null;//血量
	public UISprite costResSpr					= null;//花费给源图标
	/// <summary>
	/// Shadow bar returned by addUISliderNextView and kept here, so the next call reuses it instead
	/// of creating another; initSelfView hides it before each fill.
	/// </summary>
	private GameObject bloodAdd					= null;//影血
	/// <summary>
	/// Loaded in initSelfView before either page is filled, because both infoView and upgradeView
	/// substitute values into it.
	/// </summary>
	private string hitpStr					    = string.Empty;

	public int curViewType
	{
		set{
			_curViewType = value;
		}
		get{
			return _curViewType;
		}
	}
	
	public bool isSWFNotSpr{
		set{
			_isSWFNotSpr = value;
		}
		get{
			return _isSWFNotSpr;
		}
	}
	/// <summary>
	/// Hook called from setViewState after the page roots are toggled; subclasses load their texts
	/// and hide their own shadow bars here.
	/// </summary>
	public virtual void preInitView(bool isUp)
    {
    }

	public virtual void specialInfoView()
    {
	}
	
	public virtual void specialUpgradeView()
    {
	}
	
	public virtual void specialOperateWhenCloseView()
    {
	}
	
	public override void initSelfView()
    {
		// This check comes before base.initSelfView, so without an entity or its scene object the
		// popup closes and nothing else is set up.
		if (uide == null || uide.sfObject == null) {
			clickCloseView();
			return;
		}
		
		base.initSelfView();
		initWPObjView();
		hitpStr = data.DTexts.getStrByTid("TID_HITPOINTS");
        
		bool isUp = curViewType == 1;
		setViewState(isUp);
		
		if (bloodAdd != null) {
			bloodAdd.SetActive(false);
		}
		
		switch (this.curViewType) {
		case 1:
			upgradeView();
			break;
		default:
			infoView();
			break;
		}
	}
	
	private void setViewState(bool isUp)
    {
		infoObj.SetActive(!isUp);
        // For buildingId 16 only the info root is toggled; the upgrade root, bottom strip and name
        // label keep whatever state they already had.
        if (uide.stbEnt.buildingId != 16)
        {
            upgradeObj.SetActive(isUp);
            yellowObj.SetActive(isUp);
            nameLab.gameObject.SetActive(isUp);

            if(upgradeNote != null) {
                upgradeNote.SetActive(false);
            }
        }
        
        preInitView(isUp);
	}
	
	/// <summary>
	/// Runs the base close first, then disables the building image, then the subclass hook
	/// (UIElixirPump stops its per-second timer there).
	/// </summary>
	public override void operateWhenCloseView()
    {
		base.operateWhenCloseView();
		closeWPObjView();
		specialOperateWhenCloseView();
	}
	
	//升级按钮
	private void clickUpgradeBtn()
    {
		// The town hall check comes first; only when it passes does uide.isCanUpgrade decide
		// between closing normally and opening a purchase popup.
		int needTownhall = uide.nextLvlBent.TownHallLevel;
		int checkTownhall = StorageStruct.my.getTownHallLvl();
		bool isCanUp = true;
		
		if(checkTownhall >= needTownhall) {
			isCanUp = uide.isCanUpgrade();
			
			if(!isCanUp) {
				// The popup closes without reshowing the main bottom bar, because a purchase popup
				// opens right after.
				isReShowMainBot = false;
				clickCloseView();
				
				// When isEnoughOrder is false the builder purchase popup opens; otherwise the
				// resource purchase popup opens.
				if(!UIDataUtil.isEnoughOrder()) {
					uide.costDiaBuyBuilderView();
				}
				//花费宝石预约建筑工匠
				else{
					uide.costDiaBuyResView();
				}
			}
			else {
				// With the upgrade allowed, the popup only closes and the main bottom bar comes
				// back.
				isReShowMainBot = true;
				clickCloseView();
			}
		}
		else {
			string stxt = data.DTexts.getStrByTid("TID_TOWN_HALL_LEVEL_TOO_LOW");
			stxt = UIDataUtil.getRepleaseStr(stxt, needTownhall);
			SCfg.self.hudtxt.Add(stxt, Color.red, 1);
		}
	}
	
	//信息界面
	private void infoView()
    {
		string tit = string.Empty;
		
		//陷阱是拼接的
		if (uide.bEntity.GID == 16) {
			tit = uide.getNameByObject();
		} else {
			// Two substitutions in a row fill the level template, first with the name and then
			// with the level.
			tit = UIDataUtil.getRepleaseStr(data.DTexts.getStrByTid("TID_ITEM_LEVEL"), uide.getNameByObject());
			tit = UIDataUtil.getRepleaseStr(tit, uide.bEntity.Lvl);
		}
		
		this.title.text = tit;

		float blood = 0;
		blood = uide.bEntity.Hitpoints * 1f / uide.bEntity.Hitpoints;
		//203/300
		this.bloodLab.text = UIDataUtil.getRepleaseStr(hitpStr, uide.bEntity.Hitpoints + "/" + uide.bEntity.Hitpoints);
		this.bloodBar.sliderValue = blood;
		
		//具体的信息在这个界面
		info.text = uide.stbEnt.info();
		specialInfoView();
	}
	
	//升级界面
	private void upgradeView()
    {
        nameLab.text = uide.stbEnt.name();
		
		// Bars on this page are scaled against the highest level of this building, so a level at
		// half the top hitpoints shows a half-full bar, e.g. 300 / 600 = 0.5.
		Database.Building maxEnt = data.DBuildings.maxLvl(uide.stbEnt.buildingId);
		string upgradeMs = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_TITLE");
		
		float blood = ((float)uide.bEntity.Hitpoints) / ((float)maxEnt.Hitpoints);
		bool isEnough = true;
		string upgradeVal = string.Empty;
		string upgradeUnit = string.Empty;
		int addBlood = 0;
		int curCost = 0;
        // The level IDs differ only below the top level; at the top level addBlood and curCost
        // stay 0 and upgradeUnit stays empty, so the time label falls back to getNoneStr and the
        // button shows 0.
        if (maxEnt.ID != uide.bEntity.ID) {
			title.text = UIDataUtil.getRepleaseStr(upgradeMs, uide.nextLvlBent.Lvl);
			// Hitpoints gained by upgrading, e.g. next 400 minus current 300 gives 100, shown as
			// "300+100".
			addBlood = uide.nextLvlBent.Hitpoints - uide.bEntity.Hitpoints;
			upgradeVal = UIDataUtil.getRepleaseStr(hitpStr, uide.bEntity.Hitpoints + "+" + addBlood);
			//统一处理时间显示
			upgradeUnit = UIDataUtil.getTimeStrDHM(uide.nextLvlBent.BuildTimeD, uide.nextLvlBent.BuildTimeH, uide.nextLvlBent.BuildTimeM);
			
			// For GID 2 the town hall note is never shown on this page.
			if(uide.bEntity.GID != 2) {
                int needTownHall = uide.nextLvlBent.TownHallLevel;
				int checkTownhall = StorageStruct.my.getTownHallLvl();
				
				if(needTownHall > checkTownhall) {
					string tmpUpgrade = data.DTexts.getStrByTid("TID_POPUP_UPGRADE_TITLE");
					upgradeNoteMS.text = UIDataUtil.getRepleaseStr(tmpUpgrade, uide.nextLvlBent.Lvl);					
					string tips = data.DTexts.getStrByTid("TID_TOWN_HALL_LEVEL_TOO_LOW");
                    upgradeNoteInfo.text = UIDataUtil.getRepleaseStr(tips, needTownHall);
					
					upgradeNote.SetActive(true);
				}
			}
			
			//是否买的起
			Hashtable need = uide.needMap;
			if(need != null) {
				// needMap is unboxed directly, so it must hold a bool under "isEnough" whenever it
				// is not null.
				isEnough = ((bool) need["isEnough"]);
			}
			curCost = uide.nextLvlBent.BuildCost;
		}
		else {
			title.text = UIDataUtil.getRepleaseStr(upgradeMs, uide.bEntity.Lvl);
			upgradeVal = UIDataUtil.getRepleaseStr(hitpStr, uide.bEntity.Hitpoints);
		}
		
		if(string.Empty.Equals(upgradeUnit)) {
			upgradeUnit = UIDataUtil.getNoneStr();
		}
		
		this.bloodLab.text = upgradeVal;
		this.bloodBar.sliderValue = blood;

		this.upgradeNeedMs.text = data.DTexts.getStrByTid("TID_UPGRADE_TIME");
		this.upgradeNeedVal.text = upgradeUnit;
		upBtnLab.lineWidth = 0;
		upBtnLab.text = curCost + string.Empty;
		
		if(!isEnough) {
			upBtnLab.color = Color.red;
		}
		else {
			upBtnLab.color = Color.white;
		}
		
		string soureSpr = UIDataUtil.getResUIImgString(uide.bEntity.BuildResource);
		//如果UI是用Reuse方式绑定的节点
		if(this.costResSpr == null) {
			Transform tran = upBtnLab.transform.parent;
			
			int cnt = tran.GetChildCount();
			for(int i = 0; i < cnt; i++) {
				Transform node = tran.GetChild(i);
				UISprite spr = node.GetComponent<UISprite>();
				if(spr != null && !"Background".Equals(node.name)) {
					this.costResSpr = spr;
					break;
				}
			}
		}
		
		if(this.costResSpr != null) {
			UIDataUtil.setUIImgAutoScale(this.costResSpr, soureSpr, 38f, 38f);
		}
		
		//影血
		addNextBloodView(blood, ((float) addBlood) / ((float) maxEnt.Hitpoints));
		specialUpgradeView();
	}
	
	private void initWPObjView() {
		// Set before the null check on wpSprOrSwf, so the flag is right even when there is no
		// image object.
		this.isSWFNotSpr = !string.Empty.Equals(uide.bEntity.SWF);
		
		if(wpSprOrSwf == null) {
			return;
		}
		
		// Both components are disabled and the scale is reset first, so a reused object does not
		// keep the previous building's clip or sprite.
		closeWPObjView();

		if(isSWFNotSpr) {
			MovieClipBehaviour mcBehav  = wpSprOrSwf.GetComponent<MovieClipBehaviour>();
			if(mcBehav != null) {
				mcBehav.enabled = true;
				UIDataUtil.initMovieClipBehaviour(uide.bEntity.Name, mcBehav, uide.bEntity.SWF, uide.bEntity.ExportName);
			}
		}
		else {
			UISprite spr = wpSprOrSwf.GetComponent<UISprite>();
			if(spr != null) {
				spr.enabled = true;
				UIDataUtil.setUIImgAutoScale(spr, uide.bEntity.ExportName, 0, 0);
			}
		}
	}

	private void closeWPObjView() {
		if(wpSprOrSwf == null) {
			return;
		}
		
		MovieClipBehaviour mcBehav  = wpSprOrSwf.GetComponent<MovieClipBehaviour>();
		UISprite spr = wpSprOrSwf.GetComponent<UISprite>();
		
		if(mcBehav != null) {
			mcBehav.enabled = false;
		}
		
		if(spr != null) {
			spr.enabled = false;
		}
		
		// Resets the scale to 1 so the next image starts from unit scale.
		wpSprOrSwf.transform.localScale = new Vector3(1, 1, 1);
	}
	
	/**生成影血*/
	private void addNextBloodView(float bl1, float bl2) {
		bloodAdd = addUISliderNextView(bloodAdd, bloodBar, "bloodAddSpr", bl1, bl2);
	}
}
