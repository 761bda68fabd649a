/*
 * Drives one selectable cell in an army list. initView stores a click callback and a view type,
 * and setViewState picks the content or empty background. contView then fills the level pips,
 * count label and icon, either from uade or from the loot clan icon. The caller fills uade before
 * initView, setGrayView can dim the cell afterwards, and a click hands the cell itself to the
 * stored callback.
 */
using UnityEngine;

public class CellAttArmy : UIEventListener
{
	public GameObject lvlObj;
	public GameObject contObj;
	public GameObject chooseArmyBox;
	public UILabel numLab;
	public UISprite armySpr;
	public UISlicedSprite bgSSpr;
	CallbackWithParam clikeBack;
	private int _vwType;
	public int vwType {
		get {return _vwType;}
		set {_vwType = value;}
	}
	public UIArmsDataEntity uade = new UIArmsDataEntity();
	private string bgName1 = "fubeng_binzhongdik", //cont
		           bgName2 = "fubeng_baibiank", //none
		           bgName3 = "shangcheng_wpdk_grap";//gray

	void OnPress(bool isPress) {
		// Only a press clears the scene-click flag; release leaves it as it is.
		if (isPress) {
			GLVar.isCanClickScene = false;
		} else {
		}
	}
	
	void OnClick() {
		if (clikeBack != null) {
			clikeBack(this);
		}
	}

	public void initView(int vt , CallbackWithParam callBack) {
		clikeBack = callBack;
		this.vwType = vt;
		// Any type other than 5 gets the content background, so an unlisted type such as 3 shows
		// an empty content cell.
		bool isCont = (this.vwType != 5);
		setViewState (isCont);
		switch (this.vwType) {
			case 1 :
		{
			contView ();
		}
			break;
			case 2 :
		{
			contView ();
		}
			break;
			case 5 : 
		{
			noneView ();
		}
			break;
		}
	}

	private void setViewState(bool isCont) {
		contObj.SetActive (isCont);
		lvlObj.SetActive (false);
		chooseArmyBox.SetActive (false);
		if (isCont) {
			bgSSpr.spriteName = bgName1;
			// Undoes an earlier setGrayView, so a dimmed cell that is initialised again gets its
			// normal look back.
			UIDataUtil.setImgGrayOrNomor(armySpr , false);
		} else {
			bgSSpr.spriteName = bgName2;
		}
	}
	
	private void noneView() {
	}

	private void contView() {
		switch (this.vwType) {
			case 1 : {
				// The level comes from StAttA.lvl here, and the count label reads like X5; a
				// dataType other than Army or Magic leaves the previous icon in place.
				if (uade != null && uade.StAttA != null) {
					//set lvl
					int curLvl = uade.StAttA.lvl;
					setLvlState(curLvl);
					//set num
					numLab.text = "X" + uade.StAttA.num;
					//set img
					switch (uade.StAttA.dataType) {
					case UIDataUtil.DataType.Army :
						UIDataUtil.setArmyImgView(armySpr , uade.StAttA.dc.Name , 80f , 80f);
						break;
					case UIDataUtil.DataType.Magic :
						UIDataUtil.setArmyImgView(armySpr , uade.StAttA.ds.Name , 80f , 80f);
						break;
					}
				}
				}
				break;
			case 2 : {
				lvlObj.SetActive (false);
				numLab.text = string.Empty;
				//set img
				string iconStr1 = (string)UIOwnerAC.icons[StorageStruct.attLoot.clanIcon];
				UIDataUtil.setUIImgAutoScale(armySpr , iconStr1 , 80f , 80f);
				}
				break;
		}
	}

	private void setLvlState(int curLvl) {
		// Lights the first curLvl pips only when the level exceeds 1. Level 3 with five children
		// shows children 0 to 2, while level 0 or 1 hides every pip but still shows the container.
		int itemCount = lvlObj.transform.GetChildCount ();
		for(int i = 0 ; i < itemCount ; i ++) {
			Transform trans = lvlObj.transform.GetChild(i);
			if(curLvl > 1) {
				if (i < curLvl) {
					trans.gameObject.SetActive(true);
				} else {
					trans.gameObject.SetActive(false);
				}
			} else {
				trans.gameObject.SetActive(false);
			}
		}
		lvlObj.SetActive (true);
	}

	public void setGrayView() {
		bgSSpr.spriteName = bgName3;
		chooseArmyBox.SetActive (false);
		UIDataUtil.setImgGrayOrNomor (armySpr , true);
	}
}
