/*
 * Shows one owned or available troop or spell slot. initView chooses between an empty slot (type
 * 1) and a filled one, and sizes the background and collider by lessenView. It fills the count and
 * level marks from uade. Type 2 hides the count and turns on press scaling and offset, and every
 * tap passes the cell to the stored callback.
 */
using UnityEngine;

using data;

public class CellOwnArmy : UIEventListener {

	public GameObject conObj;
	public GameObject numObj;
	public GameObject lvlObj;

	public UILabel numVal;

	public UISprite armySpr;

	public UISlicedSprite bgSSpr;

	string army_bg1 = "fubeng_binzhongdik";
	string army_bg2 = "shangcheng_wpdk_grap";

	bool hasArmy = true;
	
	private CallbackWithParam exceFunOnClick;
	
	/// <summary>
	/// Has to be set before initView: true selects a 100 by 110 cell with an 80 by 80 image, false
	/// selects 120 by 130 with 100 by 100.
	/// </summary>
	private bool _lessenView = false;

	private int vwType;

	public UIArmsDataEntity uade = new UIArmsDataEntity();
	
	//=================================
	//点击事件回调
	void OnClick()
	{
		if(exceFunOnClick != null)
		{
			exceFunOnClick(this);
		}
	}
	
	public bool lessenView
	{
		set
		{
			_lessenView = value;
		}
		get
		{
			return _lessenView;
		}
	}

	public void initView(int type,CallbackWithParam exceFunWhenClick = null)
	{
		vwType = type;
		// Type 1 hides the content, count and level objects; all other types show them.
		hasArmy = vwType == 1?false:true; //特殊情况

		setViewState(hasArmy);

		exceFunOnClick = exceFunWhenClick;

		switch(vwType)
		{
		case 1://空士兵
			setNothingView();
			break;
		default:
			setArmyView();
			break;
		}
	}

	void setViewState(bool isA)
	{
		if(lessenView)
		{
			UIDataUtil.setSpriteScaleAuto(bgSSpr, 100f, 110f);
			UIDataUtil.setNotNAbsPBoxCollider(base.gameObject, 100f, 110f);
		}else
		{
			UIDataUtil.setSpriteScaleAuto(bgSSpr, 120f, 130f);
			UIDataUtil.setNotNAbsPBoxCollider(base.gameObject, 120f, 130f);	
		}
		UIDataUtil.setImgGrayOrNomor(armySpr, false);

		conObj.SetActive(isA);
		numObj.SetActive(isA);
		lvlObj.SetActive(isA);
	}
	
	/// <summary>
	/// Marks appear only above level 1; for example, num 3 turns on the first three children.
	/// </summary>
	void setLvlStar(int num)
	{
		int count = lvlObj.transform.GetChildCount();
		for(int i=0; i<count; i++)
		{
			Transform childTran = lvlObj.transform.GetChild(i);
			if(num > 1 && i < num)
			{
				childTran.gameObject.SetActive(true);
			}else{
				childTran.gameObject.SetActive(false);
			}
		}
	}
	
	void setNothingView()
	{
		bgSSpr.spriteName = army_bg2;
		bgSSpr.color = new Color(0,0,0,0.3921569f);
	}

	//有军队时 显示内容
	void setArmyView()
	{
		//背景图片
		bgSSpr.spriteName = army_bg1;
		bgSSpr.color = new Color(1,1,1,1);

		bool isNo = true;
		
		int vsb=100,hsb=100;
		if(lessenView)
		{
			vsb = 80;
			hsb = 80;
		}

		//数量文本
		Vector3 lLpos = numObj.transform.localPosition;
		// Integer maths puts the count label near the bottom edge: hsb 100 gives -48 and 80 gives
		// -38.
		lLpos.y = -hsb/2+2;
		numObj.transform.localPosition = lLpos;
		
		//等级星形，等级战斑
		if(!lessenView)
		{
			Vector3 lpos = lvlObj.transform.localPosition;
			lpos.y = -22;
			lvlObj.transform.localPosition = lpos;
		}

		switch(uade.curDT)
		{
		case UIDataUtil.DataType.Army:
			// A non-null StCh means the troop is stored; its count is shown only when above 0.
			if(uade.StCh != null)
			{
				isNo = false;
				//数量
				if(uade.StCh.num > 0)
				{
					numVal.text = uade.StCh.num + "";
				}else{
					numObj.SetActive(false);
				}
				//如果为部队详解界面,则不现实军队数量,只显示等级
				if(vwType == 2)
				{
					numObj.SetActive(false);
				}

				int lvl = uade.StCh.getLvl();
				setLvlStar(lvl);

				UIDataUtil.setArmyImgView(armySpr, uade.Army.Name, hsb,vsb);
			}else{
				// No stored troop: the level comes from storage by GID, and the image is greyed on
				// the grey background; uade.Army has to be set here.
				isNo = false;
				//等级
				int lvl = StorageStruct.my.getStCharacterLvlByCharacterGid(uade.Army.GID);
				setLvlStar(lvl);

				//数量
				numObj.SetActive(false);

				//背景
				bgSSpr.spriteName = army_bg2;

				UIDataUtil.setArmyImgView(armySpr, uade.Army.Name, hsb,vsb);

				//状态
				UIDataUtil.setImgGrayOrNomor(armySpr, true);
			}
			break;
		case UIDataUtil.DataType.Magic:
			if(uade.StSp != null)
			{
				isNo = false;
				//数量
				if(uade.StSp.num > 0)
				{
					numVal.text = uade.StSp.num + "";
				}else{
					numObj.SetActive(false);
				}
				
				int lvl = uade.StSp.getLvl();
				
				setLvlStar(lvl);
				
				UIDataUtil.setArmyImgView(armySpr, uade.SpellOne.Name, hsb,vsb);
			}
			break;
		default:
			break;
		}
		// isNo stays true only for a spell without StSp or for an unknown data type, and the cell
		// then falls back to the empty look.
		if(isNo)
		{
			setViewState(false);
			setNothingView();
		}else{
			setButtonScaleEnable(vwType == 2);
		}
	}

	//可大小控制
	void setButtonScaleEnable(bool enAble = false)
	{
		// The tween components are added once and reused; only scaling is switched off again, and
		// an offset component stays as it was.
		UIButtonScale bs = base.gameObject.GetComponent<UIButtonScale>();
		if(bs == null)
		{
			bs = base.gameObject.AddComponent<UIButtonScale>();
			bs.tweenTarget = gameObject.transform;
			bs.hover = Vector3.one;
			bs.pressed = new Vector3(0.9f,0.9f,0.9f);
			bs.duration = 0.2f;
		}
		bs.enabled = enAble;

		if(enAble)
		{
			UIButtonOffset bo = base.gameObject.GetComponent<UIButtonOffset>();
			if(bo == null)
			{
				bo = base.gameObject.AddComponent<UIButtonOffset>();
				bo.tweenTarget = gameObject.transform;
				bo.hover = Vector3.zero;
				bo.duration = 0.2f;
				bo.pressed = new Vector3(2,-2,0);
				bo.enabled = true;
			}
		}
	}
}
