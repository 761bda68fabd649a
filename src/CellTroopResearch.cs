/*
 * Shows one laboratory research slot for a troop or spell. initView resets the state flags and
 * fills the image, level marks and cost or required lab level through setThisView. There are three
 * states: not unlocked, with a black background, no bottom bar and button effects off; unlocked
 * but with the lab too low, showing the required lab level; and researchable, showing the upgrade
 * cost or the max-level text. OnClick uses the same flags, so it calls the callback with uade,
 * shows a red HUD message when the lab is too low, or ignores the tap.
 */
using UnityEngine;

using data;

public class CellTroopResearch : UIEventListener {

	//==========
	public GameObject lvlObj;
	public GameObject botObj;

	public GameObject costObj;
	public GameObject needObj;

	public UILabel costLab;
	public UILabel needLab;

	public UISlicedSprite bgSSpr;
	public UISlicedSprite botBlackSSpr;
	public UISprite wpSpr;
	public UISprite resSpr;

	//行动回调
	private CallbackWithParam clickCallBack;
	/// <summary>
	/// The uade captured in initView, which is what the click callback receives.
	/// </summary>
	private object reObj;
	//是否可制造
	private bool isCanMake = false;
	//是否可升级
	private bool isCanResearch = false;
	//是否已经满级
	private bool isMaxLvl = false;
	
	/// <summary>
	/// Lab level the next upgrade needs, or 0 when already at max level.
	/// </summary>
	private int needLabLvl = 1;
	
	string bg_l = "fubeng_binzhongdik";
	string bg_a = "shangcheng_wpdk_grap";
	string bg_xk = "fubeng_baibiank";
	
	public UIArmsDataEntity uade = new UIArmsDataEntity();
	//点击回调
	void OnClick()
	{
		//根据可研究状态 调用回调
		if(isCanMake)
		{
			// Max-level cells ignore taps even when researchable.
			if(isMaxLvl)
			{
				return;
			}
			if(isCanResearch)
			{
				// There is no null check: a researchable cell needs a callback from initView.
				clickCallBack(reObj);
			}else{
				string s = DTexts.getStrByTid("TID_REQUIRED_LABORATORY_LEVEL");
				s = UIDataUtil.getRepleaseStr(s, needLabLvl);
				SCfg.self.hudtxt.Add(s,Color.red,1);
			}
		}

	}

	/// <summary>
	/// Inits the view.
	/// </summary>
	/// <param name="callBack">Call back.</param>
	public void initView(CallbackWithParam callBack)
	{
		this.reObj = uade;
		this.clickCallBack = callBack;
		
		isCanMake = false;
		isCanResearch = false;
		isMaxLvl = false;
		
		switch(uade.curDT)
		{
		case UIDataUtil.DataType.Army:
			initUpArmyView();
			break;
		case UIDataUtil.DataType.Magic:
			initUpSpellView();
			break;
		default:
			// Unknown data types hide the cell.
			base.gameObject.SetActive(false);
			break;
		}
	}
	
	//1.士兵升级
	void initUpArmyView()
	{
		int labLvl = 0;
		// No next level means max level, so labLvl stays 0.
		if(uade.nextArmy != null)
		{
			labLvl = uade.nextArmy.LaboratoryLevel;
		}else{
			isMaxLvl = true; //已经为最高等级
		}
		if(uade.Army != null)
		{
			setThisView(uade.Army.Lvl,
			            uade.Army.UpgradeCost,
			            labLvl,
			            uade.Army.Name);
		}
	}

	//2.法术升级
	void initUpSpellView()
	{
		int labLvl = 0;
		if(uade.nextSpell != null)
		{
			labLvl = uade.nextSpell.LaboratoryLevel;
		}else{
			isMaxLvl = true; //已经为最高等级
		}
		if(uade.SpellOne != null)
		{
			setThisView(uade.SpellOne.Lvl,
			            uade.SpellOne.UpgradeCost,
			            labLvl,
			            uade.SpellOne.Name);
		}
	}

	/// <summary>
	/// Set the this view.
	/// </summary>
	/// <param name="lvl">Lvl.</param>
	/// <param name="cost">Value.</param>
	/// <param name="labLvl">Laboratory level.</param>
	/// <param name="armyImgName">Army image name.</param>
	void setThisView(int lvl,int cost,int labLvl,string armyImgName)
	{
		UIDataUtil.setArmyImgView(wpSpr, armyImgName, 120, 120);
		
		needLabLvl = labLvl;

		isCanMake = uade.isEnoughMakeLvl();
		
		if(isCanMake)
		{
			//设置等级显示
			showLvl(lvl);
			
			isCanResearch = uade.isEnoughLabLvl();
			
			if(isCanResearch)
			{
				resSpr.gameObject.SetActive(true);
				//成本颜色
				costLab.color = Color.white;
				
				// At max level the cost slot shows the max text with the resource icon hidden.
				if(isMaxLvl)
				{
					string s = DTexts.getStrByTid("TID_TROOP_TRAINING_MAX");
					costLab.text = s;
					
					showBot(0);
					resSpr.gameObject.SetActive(false);
				}else{
					//设置成本以及显示类型
					resSpr.transform.localScale = new Vector3(120,40,1);
					// upNeedMap is read only when not at max, and it must then hold "isEnough" and
					// "imgName".
					bool isE = (bool)uade.upNeedMap["isEnough"];
					string imgName = (string)uade.upNeedMap["imgName"];
					// For Elixir the resource sprite is left unchanged; other resources replace
					// it, fitted to 24 by 32.
					if(imgName != "Elixir")
					{
						UIDataUtil.setUIImgLessenBy(resSpr, imgName, 24, 32);
					}
					costLab.text = cost+"";
					if(isE)
					{
						costLab.color = Color.white;
					}else{
						costLab.color = Color.red;
					}
					
					//设置显示类型
					showBot(0);
				}
				//设置背景状态
				bgSSpr.spriteName = bg_l;
				
				UIDataUtil.setImgGrayOrNomor(wpSpr, false);
			}else{
				resSpr.transform.localScale = new Vector3(120,80,1);
				string s = DTexts.getStrByTid("TID_REQUIRED_LABORATORY_LEVEL");
				s = UIDataUtil.getRepleaseStr(s, needLabLvl);
				needLab.text = s;
				
				showBot(1);
				//设置背景状态
				bgSSpr.spriteName = bg_a;
				
				UIDataUtil.setImgGrayOrNomor(wpSpr, true);
			}
			// White for the two unlocked states, black for the not-unlocked state.
			bgSSpr.color = Color.white;
		}else{
			showLvl(0);
			showBot(2);

			//设置按钮状态
			setUIButtonState(false);
			//设置背景状态
			bgSSpr.spriteName = bg_xk;
			bgSSpr.color = Color.black;
			
			UIDataUtil.setImgGrayOrNomor(wpSpr, true);
		}
	}

	//设置按钮状态
	void setUIButtonState(bool isEnable)
	{
		UIButtonScale bs = base.gameObject.GetComponent<UIButtonScale>();
		UIButtonSound bsound = base.gameObject.GetComponent<UIButtonSound>();
		// Both components must exist on this object, or these lines throw.
		bs.enabled = isEnable;
		bsound.enabled = isEnable;
	}
	
	//========================
	//显示小图标
	void showLvl(int num)
	{
		// The whole row is hidden for num 1 or below; num 4 shows the first four children.
		lvlObj.SetActive(false);
		if(num > 1)
		{
			lvlObj.SetActive(true);
			int count = lvlObj.transform.GetChildCount();
			for(int i=0; i<count; i++)
			{
				Transform childTran = lvlObj.transform.GetChild(i);
				if(i < num)
				{
					childTran.gameObject.SetActive(true);
				}else{
					childTran.gameObject.SetActive(false);
				}
			}
		}
	}
	
	//显示无法安排状态 and 可研究 项目
	void showBot(int type)
	{
		// 0 shows the cost, 1 shows the requirement, and any other value hides the bottom bar.
		costObj.SetActive(false);
		needObj.SetActive(false);
		
		bool isF = type==1||type==0;
		botObj.SetActive(isF);
		
		switch(type)
		{
		case 1:
			needObj.SetActive(true);
			break;
		case 0:
			costObj.SetActive(true);
			break;
		default:
			break;
		}
	}
}
