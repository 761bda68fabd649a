/*
 * Drives one unit or spell cell in a training panel: initView stores the caller's callbacks and
 * view type, and refreshView draws the cell as locked (type 1), trainable (type 2) or greyed (type
 * 3). In type 2, holding an Army cell starts a repeating timer whose ticks grow sumNum by a
 * ramping step and ask putDownExceFun whether to go on. Releasing, or a tick that gets false back,
 * ends the hold once, hands the cell to upExceFun and resets the counters. A plain click goes to
 * clickAddArmy, but is skipped after a hold that fired any tick.
 */
using UnityEngine;
using data;

public class CellBarrackArmy : UIEventListener {

	private int _curViewType = 0;

	public GameObject canTrain;
	public GameObject notTrain;
	public GameObject lvlObj;
	public UISlicedSprite bgSSpr;
	public UISprite armySpr;
	public UISprite resSpr;
	public UILabel costVal;
	public UILabel needLab;

	private string bg_1 = "fubeng_binzhongdik";
	private string bg_2 = "fubeng_baibiank";
	private string bg_3 = "shangcheng_wpdk_grap";

	/// <summary>
	/// Step added to sumNum per hold tick; changeAddNum ramps it between 1 and 9.
	/// </summary>
	private int _addNum = 1;
	private int _sumNum = 0;

	/// <summary>
	/// Cleared by releaseWhenUp after a hold that ticked, so the OnClick that follows skips
	/// clickAddArmy; OnClick sets it back to true.
	/// </summary>
	private bool isCanExceClick = true;

	public UIArmsDataEntity uade = new UIArmsDataEntity();

	private bool isPutDown = false;
	
	private bool _isEnough = true;

	private bool isEnoughCanExce = false;

	/// <summary>
	/// Makes AddNewArmysRelease run once per press cycle; only OnClick and initView clear it.
	/// </summary>
	private bool isExceFunWhenRelease = false;
	private bool isAddMax = false;

	private CallbackWithParam clickAddArmy;
	private CallbackWithParam clickInfo;
	private CallbackWithParam upExceFun;
	private CallbackWithParamAndReturn putDownExceFun;

	void OnPress(bool isPress)
	{
		if(isPress)
		{
			if(this.curViewType != 2)
			{
				return;
			}
			if(uade.curDT == UIDataUtil.DataType.Army)
			{
				if(!UIPGuide.self.isOnClick(base.gameObject))
				{
					return;
				}
				base.CancelInvoke("addNewArmysOnPress");
				// The first tick waits 0.35 s, so a short tap fires none and stays a plain click;
				// then a tick every 0.1 s.
				base.InvokeRepeating("addNewArmysOnPress", 0.35f, 0.1f);
			}
		}
		else
		{
			// Runs on every release, even when the press was rejected above.
			releaseWhenUp();
		}
	}

	void OnClick()
	{
		if(!UIPGuide.self.isOnClick(base.gameObject))
		{
			return;
		}
		if(curViewType != 3 && isCanExceClick && clickAddArmy != null)
		{
			clickAddArmy(this);
		}
		isCanExceClick = true;
		
		isPutDown = false;
		isExceFunWhenRelease = false;
		isAddMax = false;
		isEnoughCanExce = false;
	}

	void OnDisable()
	{
		// Stops any running hold timer when the cell is hidden.
		base.CancelInvoke();
	}

	public int curViewType
	{
		set
		{
			_curViewType = value;
		}
		get
		{
			return _curViewType;
		}
	}
	
	public int addNum
	{
		set{
			_addNum = value;	
		}
		get
		{
			return _addNum;
		}
	}

	public int sumNum
	{
		set{
			_sumNum = value;	
		}
		get
		{
			return _sumNum;
		}
	}

	public bool isEnough
	{
		set
		{
			_isEnough = value;
		}
		get
		{
			return _isEnough;
		}
	}
	
	//显示训练图标 / IDEL生产队列，军队
	public void initView(
		int type,
		CallbackWithParam cb,
		CallbackWithParam cinfo,
		CallbackWithParamAndReturn putDownExce=null,
		CallbackWithParam upExce = null)
	{
		clickInfo = cinfo;
		clickAddArmy = cb;

		putDownExceFun = putDownExce;
		upExceFun = upExce;

		curViewType = type;

		// Clears all hold and click state so a reused cell starts fresh.
		addNum = 1;
		sumNum = 0;
		isPutDown = false;
		isCanExceClick = true;
		isExceFunWhenRelease = false;
		isAddMax = false;
		isEnoughCanExce = false;

		refreshView();
	}

	//刷新数据
	public void refreshView()
	{
		if(uade != null)
		{
			uade.refrehNeedMap();
		}

		// Only type 1 shows the notTrain part and the dark background.
		setViewState(curViewType == 1?false:true);

		switch(curViewType)
		{
		case 1: //实现 建造
			initNotView();
			break;
		case 2:
		case 3:
			initCanView();
			break;
		default:
			break;
		}
	}

	//可用或不可用状态
	void setViewState(bool bo)
	{
		// Resets the cost colour, so red from an earlier refresh where the cost was not affordable
		// does not carry over.
		costVal.color = new Color(1.0f,1.0f,1.0f,1.0f); 
		//设置实现状态部分
		canTrain.SetActive(bo);
		notTrain.SetActive(!bo);

		//设置背景状态
		if(bo){
			bgSSpr.spriteName = bg_1;
			bgSSpr.color = new Color(1,1,1,1);
		}else
		{
			bgSSpr.spriteName = bg_2;
			bgSSpr.color = new Color(0,0,0,1);
		}
	}
	
	void showLvl(int num)
	{
		int count = lvlObj.transform.GetChildCount();
		for(int i=0; i<count; i++)
		{
			Transform childTran = lvlObj.transform.GetChild(i);
			// Levels of 1 or less show no children; level 3 with 5 children shows children 0 to 2.
			if(num > 1 && i < num)
			{
				childTran.gameObject.SetActive(true);
			}else{
				childTran.gameObject.SetActive(false);
			}
		}
	}

	void initCanView()
	{
		//实现 训练
		//IDEL 训练 队列
		switch(uade.curDT)
		{
		case UIDataUtil.DataType.Army:
			initCharacterCanView();
			break;
		case UIDataUtil.DataType.Magic:
			initSpellCanView();
			break;
		default:
			break;
		}
	}

	//公用部分 训练消耗价格 等级
	void initCanTrainView(int cost,int lvl)
	{
		showLvl(lvl);
		
		costVal.text = cost+"";
		//elixir黑暗水晶
		isEnough = true;
		if(uade.trainNeedMap != null)
		{
			// The map must hold an "imgName" string and an "isEnough" bool, or the casts throw.
			string imgName = (string)uade.trainNeedMap["imgName"];
			isEnough = (bool)uade.trainNeedMap["isEnough"];
			// Only a non-"Elixir" cost swaps the resource icon and moves it.
			if(imgName != "Elixir")
			{
				UIDataUtil.setUIImgAutoScale(resSpr
				                      ,imgName
				                      ,25f,32f);
				resSpr.transform.localPosition = new Vector3(40.6f,0,-1f);
			}
		}
		
		if(!isEnough)
		{
			costVal.color = Color.red; 
		}

		//设置显示部分
		if(curViewType == 3)
		{
			UIDataUtil.setImgGrayOrNomor(resSpr, true);
			UIDataUtil.setImgGrayOrNomor(armySpr, true);

			bgSSpr.spriteName = bg_3;
		}else
		{
			UIDataUtil.setImgGrayOrNomor(armySpr, false);
			UIDataUtil.setImgGrayOrNomor(resSpr, false);
		}
	}

	void initCharacterCanView()
	{
		if(uade.Army != null)
		{
			initCanTrainView(uade.Army.TrainingCost,uade.Army.Lvl);
			UIDataUtil.setArmyImgView(armySpr, uade.Army.Name, 120, 120);
		}
	}

	void initSpellCanView()
	{
		if(uade.SpellOne != null)
		{
			initCanTrainView(uade.SpellOne.TrainingCost,uade.SpellOne.Lvl);
			UIDataUtil.setArmyImgView(armySpr, uade.SpellOne.Name, 120, 120);
		}
	}

	//点击info按钮
	void clickInfoBtn()
	{
		if(clickInfo != null)
		{
			clickInfo(uade);
		}
	}

	void addNewArmysOnPress()
	{
		isPutDown = true;

		sumNum += addNum;

		if(putDownExceFun != null)
		{
			// The callback's result is cast to bool; false ends the hold at once, as if released.
			isEnoughCanExce = (bool)putDownExceFun(this);
			if(!isEnoughCanExce)
			{
				AddNewArmysRelease();
			}
		}

		changeAddNum ();
	}

	void changeAddNum()
	{
		if(!isAddMax)
		{
			// Reaching 9 flips the ramp to count down; hitting 1 flips it back. Steps used by
			// ticks run 1, 2, …, 9, 8, …, 2, 1, 2, …, so nine ticks add 45 to sumNum.
			isAddMax = addNum==9;
		}
		if(isAddMax)
		{
			addNum--;
		}else{
			addNum++;
		}

		if(addNum <= 1)
		{
			addNum = 1;
			isAddMax = false;
		}
	}

	void releaseWhenUp()
	{
		AddNewArmysRelease();

		if(isPutDown){
			// isPutDown is set only once a tick has run, so a short tap keeps its click.
			isCanExceClick = false;
		}
	}

	void AddNewArmysRelease()
	{
		if(isExceFunWhenRelease)
		{
			return;
		}

		//取消invoke
		base.CancelInvoke("addNewArmysOnPress");

		//实施加加军队操作或者不操作
		if(uade.curDT == UIDataUtil.DataType.Army)
		{
			// Each tick that succeeded has already added its step to sumNum, so the release adds
			// none; the flag is only consumed.
			isEnoughCanExce = false;
			if(upExceFun != null)
			{
				upExceFun(this);
			}
			
			// Counters reset only for Army cells, after upExceFun has read them.
			addNum = 1;
			sumNum = 0;

		}

		isExceFunWhenRelease = true;
	}

	//未实现 建造
	void initNotView()
	{
		switch(uade.curDT)
		{
		case UIDataUtil.DataType.Army:
			initCharacterNotView();
			break;
		case UIDataUtil.DataType.Magic:
			initSpellNotView();
			break;
		default:
			break;
		}
	}
	
	void initCharacterNotView()
	{
		if(uade.Army != null)
		{
			int bLv = uade.Army.BarrackLevel;
			string tid = DTexts.getStrByTid("TID_REQUIRED_BARRACK_LEVEL");
			// Fills the localised requirement template with the needed building level.
			string s = UIDataUtil.getRepleaseStr(tid, bLv);
			
			needLab.text = s;
			
			UIDataUtil.setArmyImgView(armySpr, uade.Army.Name, 120, 120);
			// A locked cell always shows its icon greyed.
			UIDataUtil.setImgGrayOrNomor(armySpr, true);
		}
	}

	void initSpellNotView()
	{
		if(uade.SpellOne != null)
		{
			int bLv = uade.SpellOne.SpellForgeLevel;
			string tid = DTexts.getStrByTid("TID_REQUIRED_SPELL_FORGE_LEVEL");
			string s = UIDataUtil.getRepleaseStr(tid, bLv);
			
			needLab.text = s;
			
			UIDataUtil.setArmyImgView(armySpr, uade.SpellOne.Name, 120, 120);
			UIDataUtil.setImgGrayOrNomor(armySpr, true);
		}
	}
}
