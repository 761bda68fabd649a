/*
 * Drives one shop cell. initThisView stores a callback, resets flags and layout, fills the cell by
 * curType through viewModel, then picks the normal or gray background, so curType and uide must be
 * set before it is called. Each filler sets backO (the object later passed to the callback) and
 * isCanBuild, sets isGray where it applies, and lays out the cost row. OnClick passes backO to the
 * callback only when the guide allows the click, the info side is not showing, and isCanClick and
 * isCanBuild are both true. The info button flips the cell with a scale tween whose midpoint swaps
 * the view and info panels. For a shield still cooling down, a one-second repeating invoke counts
 * the remaining time down.
 */
using System;
using System.Collections;
using UnityEngine;
using Database;
using Toolkit;
using CocService;
public class CellShop2 : UIEventListener
{
	public GameObject viewObj;
	public GameObject infoObj;
	public GameObject timeObj;
	public GameObject nedObj;
	public GameObject infoBtnObj;
	
	public GameObject topOther;
	public GameObject topBuyDia;
	public GameObject topBuyRes;
	public GameObject wpSWFOrSpr;
	public GameObject topChannelObj;
	
	public UILabel viewTit;
	public UILabel viewTimeVal;
	public UILabel viewOrdVal;
	public UILabel viewTimeMs;
	public UILabel needVal;
	public UILabel viewXhVal;
	
	public UILabel infoName;
	public UILabel infoVal;
	
	public UILabel viewDiaVal;
	public UILabel viewDiaTit;
	
	public UILabel viewResTit;
	public UILabel viewResVal;
	public UILabel viewResOrignVal;
	
	public UISprite needSpr;
	public UISprite topGetSpr;
	
	public UISlicedSprite mainBG;
	public UISlicedSprite viewBotBG;
	
	/// <summary>
	/// Holds the entity the cell shows; each filler reads only the member that matches curType
	/// (billingEntity, resPackEntity, bEntity, tEntity, dEntity or sEntity).
	/// </summary>
	public UISubstanceDataEntity uide = new UISubstanceDataEntity();
	
	/// <summary>
	/// Side currently on screen; it flips only when the return half of the tween finishes.
	/// </summary>
	private bool isInfo;
	
	/// <summary>
	/// Side to show at the tween midpoint, set by clickInfoBtn and backToView.
	/// </summary>
	private bool isShoInfo;
	
	private bool isCanBuild = true;

	private bool isSprNotSWF = true;

	private bool isGray;

	private string grayBGName = "shangcheng_wpdk_grap";

	private string BGName = "shangcheng_wpdk";

	private bool _isCanClick = true;

	/// <summary>
	/// Remaining shield cooldown in milliseconds, counted down by buyedShieldTime.
	/// </summary>
	private long shieldCoolDownCD;

	private int curtype;

	private CallbackWithParam callBack;
	
	/// <summary>
	/// Value handed to callBack on click: the cell itself for diamond packs, uide for resource
	/// packs, otherwise the filled entity.
	/// </summary>
	private object backO;
	
	void OnClick()
	{
		
		// The tutorial guide can veto the click, and then nothing else happens.
		if (!UIPGuide.self.isOnClick(this.gameObject)) 
		{
			return;
		}
		
		if (this.isInfo) 
		{
			this.backToView();
		} 
		else 
		{
			if (this.isCanClick) 
			{
				if (this.isCanBuild) 
				{
					// Types other than diamond (0), resource (1) and shield (5) close the shop
					// view before the callback runs.
					if (this.curType != 0 && curType != 1 && this.curType != 5) 
					{
						UIPShop.self.isReShowMainBot = false;
						UIPShop.self.clickCloseView();
					}
					else
					{
						// Purchase types lock the cell, so a repeated click is ignored while
						// isCanClick stays false.
						isCanClick = false;
						
						if(curType == 5)
						{
							
							// If the player is short of diamonds for a shield, the lock is lifted
							// again so the cell stays clickable.
							bool isEnough = UIDataUtil.isEnoughResourse("Diamonds",uide.sEntity.Diamonds);
							if(!isEnough)
							{
								isCanClick = true;
							}
						}

					}
					if (callBack != null) 
					{
						
						callBack(backO);
					}
				}
			}
		}

	}
	
	public int curType
	{
		get
		{
			return this.curtype;
		}
		set
		{
			this.curtype = value;
		}
	}
	
	public bool isCanClick
	{
		get
		{
			return this._isCanClick;
		}
		set
		{
			this._isCanClick = value;
		}
	}
	
	/// <summary>
	/// First half of the flip: scales x from 1 to 0.01 over 0.2 s. On finish, the tween sends the
	/// named message to eventReceiver, which chains to playEffect.
	/// </summary>
	void addEffect()
	{
		TweenScale ts  ;
		Vector3 v3 = Vector3.one;
		ts = this.gameObject.GetComponent<TweenScale>();
		if (ts == null) 
		{
			ts = this.gameObject.AddComponent<TweenScale>();
		}
		ts.eventReceiver = this.gameObject;
		ts.duration = 0.2f;
		ts.from = v3;
		ts.method = UITweener.Method.Linear;
		v3.x = 0.01f;
		ts.to = v3;
		
		ts.callWhenFinished = "playEffect";
		// Reset is needed because the same TweenScale is reused and may have been left at its end
		// state by an earlier flip.
		ts.Reset();
		ts.Play (true);
	}

	void playEffect()
	{
		// Swaps the panels while the cell is edge-on, then plays the tween in reverse back to full
		// width.
		initViewOrInfo();

		TweenScale ts  ;
		ts = this.gameObject.GetComponent<TweenScale>();
		ts.callWhenFinished = "playBackFinished";
		ts.Play (false);
	}
	
	void playBackFinished()
	{
		
		// isInfo changes only after the return half ends, so OnClick treats the cell as on its old
		// side during the animation.
		isInfo = !isInfo;
	}
	
	void playUIButtonScaleEffect()
	{
		// Only flips back when the info side is showing.
		if (isInfo) 
		{
			addEffect();
		}
	}

	
	public void initThisView(CallbackWithParam cb)
	{
		this.callBack = cb;
		
		this.initPosAndActive();
		
		this.viewModel();
		
		this.showView();
	}

	/// <summary>
	/// Toggles only the first child of timeObj that has a UISprite; later sprite children are left
	/// alone.
	/// </summary>
	void initTimeSprObjAcitve(bool isSTSpr = true)
	{
		if (this.timeObj == null)
		{
			return;
		}

		for (int i = 0; i < this.timeObj.transform.GetChildCount(); i++)
		{
			Transform transform = this.timeObj.transform.GetChild(i);
			UISprite spr = transform.GetComponent<UISprite>();
			if (spr != null)
			{
				transform.gameObject.SetActive(isSTSpr);
				break;
			}
		}
	}
	/// <summary>
	/// Restores every default that the fillers may change: the deco title layout, the shield pivots
	/// and positions, the red cost colour, gray state and visible panels. It also cancels any
	/// shield countdown, so a re-initialised cell never runs two timers.
	/// </summary>
	void initPosAndActive()
	{
		this.isInfo = false;
		
		this.isShoInfo = false;

		this.isCanBuild = true;	

		this.isCanClick = true;

		this.infoBtnObj.transform.localPosition 
		= new Vector3(110,0,-2);

		this.infoBtnObj.transform.localScale = Vector3.one;

		this.infoBtnObj.SetActive(true);
		
		this.needSpr.gameObject.SetActive(true);
		this.viewObj.SetActive(true);
		this.viewTimeVal.gameObject.SetActive(true);
		this.nedObj.SetActive(false);
		
		this.infoObj.SetActive(false);
		this.timeObj.SetActive(false);
		this.initTimeSprObjAcitve();

		this.viewTit.lineWidth = 200;
		this.viewTit.maxLineCount = 0;
		this.viewTit.pivot = UIWidget.Pivot.TopLeft;

		this.viewTimeMs.pivot = UIWidget.Pivot.Right;
		this.viewOrdVal.pivot = UIWidget.Pivot.Right;
		this.viewOrdVal.transform.localPosition = new Vector3(245,-5.5f,-1);
		this.viewTimeMs.transform.localPosition = new Vector3(245,28,-1);
		this.viewTit.transform.localPosition = new Vector3(-130,15,-1);

		this.viewXhVal.color = Utl.newColor(255,255,255,255);

		
		this.topOther.SetActive(true);
		
		this.topBuyDia.SetActive(false);
		this.topChannelObj.SetActive(false);
		this.topBuyRes.SetActive(false);

		this.isGray = false;

		this.resetWPView();

		this.CancelInvoke("buyedShieldTime");
	}
	

	void resetWPView()
	{
		// Disables all three renderers so that initWPView can enable only the one that matches
		// isSprNotSWF.
		this.isSprNotSWF = this.uide.isSprNotSWFForObject();
		wpSWFOrSpr.transform.localPosition = new Vector3(0.0f,10,-0.5f);
		
		MovieClipBehaviour movie = this.wpSWFOrSpr.GetComponent<MovieClipBehaviour>();
		MeshRenderer mr = this.wpSWFOrSpr.GetComponent<MeshRenderer>();
		UISprite uispr = this.wpSWFOrSpr.GetComponent<UISprite>();
		
		if (movie != null) 
		{
			movie.enabled = false;
		}
		if (mr != null)
		{
			mr.enabled = false;
		}
		if (uispr != null) 
		{
			uispr.enabled = false;
		}
		
		this.wpSWFOrSpr.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

		UIDataUtil.setGameObjectGrayOrNomor(this.wpSWFOrSpr,this.isSprNotSWF,this.isGray);
	}

	void initWPView(string imgName,string swfStr="",string key="")
	{
		this.isSprNotSWF = this.uide.isSprNotSWFForObject();
		MovieClipBehaviour movie = this.wpSWFOrSpr.GetComponent<MovieClipBehaviour>();
		MeshRenderer mr = this.wpSWFOrSpr.GetComponent<MeshRenderer>();
		UISprite uispr = this.wpSWFOrSpr.GetComponent<UISprite>();
		
		// The sprite path uses imgName alone. The SWF path enables the mesh and movie clip and
		// passes key, swfStr and imgName.
		if (this.isSprNotSWF) 
		{
			if (uispr != null) 
			{
				uispr.enabled = true;
				UIDataUtil.setUIImgAutoScale(uispr,imgName,0f,0f);
			}
		}
		else
		{
			if (mr != null)
			{
				mr.enabled = true;
			}
			
			if (movie != null) 
			{
				movie.enabled = true;
				UIDataUtil.initMovieClipBehaviour(key,movie,swfStr,imgName);
			}
		}

		UIDataUtil.setGameObjectGrayOrNomor(this.wpSWFOrSpr,this.isSprNotSWF,this.isGray);
	}

	void showView()
	{
		if (this.isGray) 
		{
			this.mainBG.spriteName = this.grayBGName;
			
			this.viewBotBG.spriteName = "shangcheng_danjiak_grap";
			// Tints the bottom background black at alpha 100/255, about 0.39.
			this.viewBotBG.color = new Color(0,0,0,100.0f/0xff);
		}
		else
		{
			this.mainBG.spriteName = this.BGName;
			this.viewBotBG.spriteName = "shangcheng_danjiak";
		}
	}
	
	void clickInfoBtn()
	{
		this.isShoInfo = true;
		
		this.addEffect();	
	}
	
	void backToView()
	{
		this.isShoInfo = false;	

	}
	
	void initViewOrInfo()
	{
		this.viewObj.SetActive(!this.isShoInfo);
		this.infoObj.SetActive(this.isShoInfo);
	}
	
	/// <summary>
	/// 0 diamond pack, 1 resource pack, 3 trap, 4 decoration, 5 shield; any other value, including
	/// 2, is treated as a building.
	/// </summary>
	void viewModel()
	{
		switch(this.curType)
		{
		case 1:
			this.view_buyRes();
			break;
		case 0:
			this.view_buyDia();
			break;
		case 3:
			this.vw_trap();
			break;
		case 4:
			this.vw_deco();
			break;
		case 5:
			this.vw_shield();
			break;
		default:
			this.vw_build();
			break;
		}

	}
	
	/// <summary>
	/// Centres the cost row under the cell by moving its parent to half the row width. For example,
	/// with the icon shown (17.5), a label 3 wide at scale 20 (60) and label x of 20, the width is
	/// 97.5 and the parent x becomes 48.75.
	/// </summary>
	void resetViewBotPos()
	{
		float x = 0;

		if (this.needSpr.gameObject.activeSelf)
		{
			x +=17.5f;
		}
		
		x += this.viewXhVal.relativeSize.x 
		* this.viewXhVal.gameObject.transform.localScale.x 
			+ Mathf.Abs(this.viewXhVal.gameObject.transform.localPosition.x);
		
		
		Vector3 v3 = this.viewXhVal.transform.parent.gameObject.transform.localPosition;
		v3.x = x/2;
		this.viewXhVal.transform.parent.gameObject.transform.localPosition = v3;
	}

	void view_buyDia()
	{
		this.backO = this;
		
		this.infoBtnObj.SetActive(false);
		
		this.needSpr.gameObject.SetActive(false);
		
		this.topOther.SetActive(false);

		bool isNewView = false;

		string getDiamondsString = uide.billingEntity.Diamonds.ToString();
		string now_payChannel = UIDataUtil.getChannelForPayMoney();

		string nameString = data.DTexts.getStrByTid(uide.billingEntity.TID);

		// This pack always uses the new layout and has a per-day suffix added to its diamond
		// count.
		if ("TID_DIAMOND_PACK_6".Equals(uide.billingEntity.TID, StringComparison.OrdinalIgnoreCase)) 
		{
			getDiamondsString += "/"+ data.DTexts.getStrByTid("TID_TIME_DAYS");
			isNewView = true;
		}
		else
		{
			isNewView = UIDataUtil.isProducteForPay();
		}

		if (isNewView) 
		{
			this.topBuyDia.SetActive(true);	

			this.viewDiaTit.text 		   = nameString;
			this.viewDiaVal.text   		   = getDiamondsString;
		}
		else
		{
			this.topChannelObj.SetActive(true);
			this.infoName.text = nameString;
			this.infoVal.text = data.DTexts.getStrByTid("TID_chongzhishuoming");
		}
		
		
		string imgName = "shop_"+uide.billingEntity.IconExportName;
		this.initWPView(imgName,string.Empty,string.Empty);


		string xhValString = string.Empty;
		if(isNewView)
		{
			// For the "app" channel the price text stays empty.
			if(now_payChannel != "app")
			{
				xhValString = UIDataUtil.getRMBMarkString();

				double rtm = uide.billingEntity.USD;
				
				// Appending ".00" to a whole USD value gives "mark5.00", which has two parts and
				// is kept. A fractional value gives "mark4.99.00", which splits into three parts
				// and is trimmed back to "mark4.99".
				xhValString += rtm + ".00";

				string [] usdvss = xhValString.Split('.');
				if(usdvss.Length > 2)
				{
					xhValString = usdvss[0]+"."+usdvss[1];
				}
			}
		}
		else
		{
			// In the channel layout the bottom label repeats the pack name instead of a price.
			xhValString = nameString;
		}

		this.viewXhVal.text = xhValString;

		this.resetViewBotPos();

	}
	
	void view_buyRes()
	{
		Hashtable hab = this.uide.getMapResPackBuyVal();
		
		string valStr = (string)hab["valStr"];
		
		int cost = (int)hab["cost"];
		
		// An empty value string means there is nothing to buy, so the cell is locked.
		if (string.Empty.Equals(valStr)) 
		{
			isCanClick = false;
		}

		this.backO = this.uide;
		
		this.infoBtnObj.SetActive(false);
		
		this.topBuyRes.SetActive(true);
		this.topOther.SetActive(false);
		
		this.viewResTit.text = this.uide.getStrResPackTit();
		this.viewResVal.text = valStr;
		this.viewResOrignVal.text = (string)hab["orignStr"];
		
		string imgName = "shop_"+uide.resPackEntity.IconExportName;
		
		this.initWPView(imgName,string.Empty,string.Empty);
		
		string isEnoughResImgStr = UIDataUtil.getResUIImgString("Diamonds");
		
		this.viewXhVal.text = cost.ToString();
		
		UIDataUtil.setUIImgLessenBy(this.needSpr,isEnoughResImgStr,35f,35f);
		
		this.resetViewBotPos();

		// Unaffordable packs are locked and the cost turns red. This differs from buildings, where
		// lack of resources only turns the cost red.
		if (cost > StorageStruct.my.diamond)
		{
			this.isCanClick = false;
			this.viewXhVal.color = Color.red;
		}

	}

	void vw_build()
	{
		if (uide.bEntity == null)
		{
			return;

		}

		this.backO = uide.bEntity;
		
		string nameString = data.DTexts.getStrByTid(uide.bEntity.TID);
		string noneStr = UIDataUtil.getNoneStr();
		
		viewTit.text = nameString;
		infoName.text = nameString;
		infoVal.text = data.DTexts.getStrByTid(uide.bEntity.InfoTID);
		
		int thlevel = StorageStruct.my.getTownHallLvl();

		// Locking happens in two stages. First the town hall level must be reached. Then the owned
		// count must be below the limit for the current level: for example, with 2 of 2 built,
		// isCanBuild is false and the cell turns gray.
		this.isCanBuild = thlevel >= uide.bEntity.TownHallLevel;	
		if (!isCanBuild) 
		{
			this.nedObj.SetActive(true);
			
			string ntStr = UIDataUtil.getNeedTownHallStr(uide.bEntity.TownHallLevel);
			this.needVal.text = ntStr;
		}
		else
		{
			this.timeObj.SetActive(true);
			this.viewTimeMs.text = data.DTexts.getStrByTid("TID_SHOP_AVAILABLE");
			string bstStr = uide.getBuildingTimeStr();
			// An empty build time string is replaced by the "none" text.
			if(string.Empty.Equals(bstStr))
				bstStr = noneStr;
			this.viewTimeVal.text = bstStr;		
			
			int maxNum = data.DTownhallLevels.getNumByLvlAndName(thlevel,uide.bEntity.Name);
			int nowNum = StorageStruct.my.buildingNum(uide.bEntity.GID);
			
			this.viewOrdVal.text = nowNum+"/"+maxNum;
			
			this.isCanBuild = (maxNum > nowNum);
		}
		
		int btncost = uide.bEntity.BuildCost;
		
		Hashtable needMap = UIDataUtil.getNeedMap(uide.bEntity.BuildResource,
		                                                      btncost);
		
		string imgStr = (string)needMap["imgName"];

		bool isEnough = (bool)needMap["isEnough"];
		
		this.viewXhVal.text = btncost.ToString();
		
		// Lack of resources only colours the cost red; it does not clear isCanBuild.
		if (!isEnough) 
		{
			this.viewXhVal.color = Color.red;
		}

		UIDataUtil.setUIImgLessenBy(this.needSpr,imgStr,35f,35f);
		this.resetViewBotPos();
		
		// isGray must be set before initWPView, which applies the gray state to the picture.
		this.isGray = !isCanBuild;

		this.initWPView(uide.bEntity.ExportName,uide.bEntity.SWF,uide.bEntity.Name);
	}

	void vw_trap()
	{
		if (uide.tEntity == null)
		{
			return;
		}

		this.backO = uide.tEntity;

		string nameString = data.DTexts.getStrByTid(uide.tEntity.TID);
		string noneStr = UIDataUtil.getNoneStr();
		
		int thlevel = StorageStruct.my.getTownHallLvl();
		int nLvl = uide.tEntity.TownHallLevel;

		this.isCanBuild = thlevel >= nLvl;
		viewTit.text = nameString;
		infoName.text = nameString;
		infoVal.text = data.DTexts.getStrByTid(uide.tEntity.InfoTID);


		if (!isCanBuild) 
		{	
			this.nedObj.SetActive(true);
			
			string ntStr = UIDataUtil.getNeedTownHallStr(uide.tEntity.TownHallLevel);
			this.needVal.text = ntStr;
		}
		else
		{
			this.timeObj.SetActive(true);
			this.viewTimeMs.text = data.DTexts.getStrByTid("TID_SHOP_AVAILABLE");
			this.viewTimeVal.text = noneStr;

			int maxNum = data.DTownhallLevels.getNumByLvlAndName(thlevel,uide.tEntity.Name);
			// Traps are counted by ID, while buildings are counted by GID.
			int nowNum = StorageStruct.my.trapNum(uide.tEntity.ID);
			
			this.viewOrdVal.text = nowNum+"/"+maxNum;
			
			this.isCanBuild = (maxNum > nowNum);
		}
		
		
		int btncost = uide.tEntity.BuildCost;
		
		Hashtable needMap = UIDataUtil.getNeedMap(uide.tEntity.BuildResource,
		                                                      btncost);
		
		string imgStr = (string)needMap["imgName"];
		
		bool isEnough = (bool)needMap["isEnough"];
		
		this.viewXhVal.text = btncost.ToString();
		
		if (!isEnough) 
		{
			this.viewXhVal.color = Color.red;
		}
		
		UIDataUtil.setUIImgLessenBy(this.needSpr,imgStr,35f,35f);
		this.resetViewBotPos();
		
		this.isGray = !isCanBuild;

		// A required level of -1 hides the cell entirely.
		if(nLvl == -1)
		{
			this.gameObject.SetActive(false);
		}

		this.initWPView(uide.tEntity.ExportName,uide.tEntity.SWF,uide.tEntity.Name);
	}
	
	void vw_deco()
	{
		if (uide.dEntity == null)
		{
			return;
		}

		this.backO = uide.dEntity;

		string nameString = data.DTexts.getStrByTid(uide.dEntity.TID);
		string noneStr = UIDataUtil.getNoneStr();
		
		this.infoBtnObj.SetActive(false);
		this.viewTit.text = nameString;

		// Decorations have no info button, so the title is centred on one wider line.
		// initPosAndActive restores the default layout.
		this.viewTit.lineWidth = 270;

		this.viewTit.maxLineCount = 1;

		this.viewTit.pivot = UIWidget.Pivot.Center;

		Vector3 v3 =new Vector3(0,0,-1);

		this.viewTit.transform.localPosition = v3;

		int nloLvl = StorageStruct.my.lvl;
		int expLvl = uide.dEntity.RequiredExpLevel;
		// Decorations are limited by the player level and their own MaxCount, not by town hall
		// tables.
		this.isCanBuild = (nloLvl >= expLvl);

		if (isCanBuild) 
		{
			this.timeObj.SetActive(true);
			this.viewTimeMs.text = data.DTexts.getStrByTid("TID_SHOP_AVAILABLE");
			this.viewTimeVal.text = noneStr;
			
			int maxNum = uide.dEntity.MaxCount;
			int nowNum = StorageStruct.my.decoNum (uide.dEntity.ID);
			
			this.viewOrdVal.text = nowNum+"/"+maxNum;
			
			this.isCanBuild =	(maxNum > nowNum);
		}
		else
		{
			this.nedObj.SetActive(true);
			this.needVal.text = UIDataUtil.getNeedUserLvlStr(expLvl);
		}
		
		int btncost = uide.dEntity.BuildCost;
		Hashtable needMap = UIDataUtil.getNeedMap(uide.dEntity.BuildResource,
			btncost);
		
		string imgStr = (string)needMap["imgName"];
		
		bool isEnough = (bool)needMap["isEnough"];
		
		this.viewXhVal.text = btncost.ToString();
		
		if (!isEnough) 
		{
			this.viewXhVal.color = Color.red;
		}
		
		UIDataUtil.setUIImgLessenBy(this.needSpr,imgStr,35f,35f);
		this.resetViewBotPos();
		 
		// Unlike buildings and traps, a decoration turns gray only when the level is too low, not
		// when the maximum count is reached.
		this.isGray = nloLvl < expLvl;
		
		this.initWPView(uide.dEntity.ExportName,uide.dEntity.SWF,uide.dEntity.Name);
	}


	void vw_shield()
	{
		if (uide.sEntity == null)
		{
			return;
		}

		this.backO = uide.sEntity;
		Hashtable hab = this.shieldBuyedMap();

		// A shield bought within its cooldown cannot be bought again and shows gray.
		this.isCanBuild = !(bool)hab["isBuyed"];
		this.isGray = !isCanBuild;

		string nameString = data.DTexts.getStrByTid(uide.sEntity.TID);
		
		viewTit.text = nameString;
		
		infoName.text = nameString;
		infoVal.text = data.DTexts.getStrByTid(uide.sEntity.InfoTID);

		this.timeObj.SetActive(true);
		// The cooldown row hides the value label and the first clock sprite, then moves both
		// labels to left-aligned positions.
		this.viewTimeVal.gameObject.SetActive(false);
		this.initTimeSprObjAcitve(false);
		this.viewTimeMs.text = data.DTexts.getStrByTid("TID_COOLDOWN");

		this.viewOrdVal.pivot = UIWidget.Pivot.Left;
		this.viewTimeMs.pivot = UIWidget.Pivot.Left;
		this.viewOrdVal.transform.localPosition = new Vector3(0,-5,-1);
		this.viewTimeMs.transform.localPosition = new Vector3(0,30,-1);
		
		int btncost = uide.sEntity.Diamonds;
		Hashtable needMap = UIDataUtil.getNeedMap("Diamonds",
			btncost);

		string imgStr = (string)needMap["imgName"];
		
		bool isEnough = (bool)needMap["isEnough"];
		
		this.viewXhVal.text = btncost.ToString();
		
		if (!isEnough) 
		{
			this.viewXhVal.color = Color.red;
		}

		UIDataUtil.setUIImgLessenBy(this.needSpr,imgStr,35f,35f);
		
		string imgName = "shop_"+uide.sEntity.IconExportName;
		
		this.initWPView(imgName,string.Empty,string.Empty);
		
		this.resetViewBotPos();
		
		this.shieldCoolDownCD = (long)hab["cooldown"];
		// A shield still cooling down ticks its remaining time each second. Otherwise the full
		// cooldown length is shown once.
		if (isGray) 
		{
			this.InvokeRepeating("buyedShieldTime",0.0f,1.0f);
		}
		else
		{
			this.viewOrdVal.text = UIDataUtil.getTimeStrMS(this.shieldCoolDownCD,true);
		}


	}

	
	/// <summary>
	/// Returns isBuyed and the cooldown in milliseconds. With CooldownS 3600 and a purchase 600000
	/// ms ago, the result is 3600000 - 600000 = 3000000 ms remaining and isBuyed true. With no
	/// matching shield, or an expired one, the result is isBuyed false with the full cooldown.
	/// </summary>
	Hashtable shieldBuyedMap()
	{
		Hashtable hab = new Hashtable();

		long cooldown = 0;

		bool isBuyed = false;

		if (uide.sEntity != null) 
		{
			cooldown = uide.sEntity.CooldownS * 1000;

			long nCooldown = 0;
			long buydis = 0;
			
			if (StorageStruct.my.shields != null) 
			{
				// Only the first stored shield with this ID is considered.
				foreach (NShield nsd in StorageStruct.my.shields) 
				{
					if (nsd.shieldId == uide.sEntity.ID) 
					{
						// The elapsed time is subtracted from a millisecond value, so it is
						// treated as milliseconds.
						buydis = DateEx.newDateLong(false)-nsd.buyDate;
						nCooldown = cooldown - buydis;
						
						break;
					}
				}
			}
			
			if (nCooldown > 0) 
			{
				cooldown = nCooldown;
				
				isBuyed = true;
			}

		}

		hab.Add("isBuyed",isBuyed);
		hab.Add("cooldown",cooldown);

		return hab;

	}

	/// <summary>
	/// Shows the current value before subtracting. Starting from 2500 it displays 2500, 1500 and
	/// 500, then stops at -500.
	/// </summary>
	void buyedShieldTime()
	{
		this.viewOrdVal.text = UIDataUtil.getTimeStrMS(shieldCoolDownCD,false);

		this.shieldCoolDownCD -= 1000;

		if (this.shieldCoolDownCD < 0) 
		{
			this.CancelInvoke("buyedShieldTime");
		}

	}

	void OnDisable()
	{
		// Stops the countdown so it does not keep running for a hidden cell.
		this.CancelInvoke("buyedShieldTime");
	}
}
