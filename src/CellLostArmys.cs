/*
 * Fills one cell of a lost-troops or awards list. Type 1 shows only the bg_2 background. Type 2
 * shows the loot clan icon. Any other type shows level pips, the lost count and an icon taken from
 * uade.StAttA, which the caller must set first.
 */
using UnityEngine;

public class CellLostArmys : UIEventListener
{
	public GameObject contObj;
	public GameObject lvlObj;
	public UISlicedSprite bgSSpr;
	public UISprite armySpr;
	public UILabel lostVal;
	private string bg_1 = "fubeng_dimianhui_001",
				   bg_2 = "fubeng_dimianbai_001";
	public UIArmsDataEntity uade = new UIArmsDataEntity();

	private void setLvlByLvl(int lvl) {
		// Uses the same pip rule as the attack cell: only levels above 1 light the first lvl
		// children.
		int itemCount = lvlObj.transform.GetChildCount ();
		for(int i = 0 ; i < itemCount ; i ++) {
			Transform trans = lvlObj.transform.GetChild(i);
			if(lvl > 1) {
				if (i < lvl) {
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

	public void initView(int type) {
		bool isAwards = (type != 1);
		setCellView (isAwards);
		if (isAwards) {
			if (type == 2) {
				lvlObj.SetActive(false);
				lostVal.text = string.Empty;
				//set img
				string iconStr1 = (string)UIOwnerAC.icons[StorageStruct.attLoot.clanIcon];
				UIDataUtil.setUIImgAutoScale(armySpr , iconStr1 , 66f , 60f);
				armySpr.transform.localPosition = new Vector3(0f , -10f, 0f);
			} else {
				if (uade.StAttA != null) {
					//lvl
					int lvl = 0;
					string iconStr = string.Empty;
					// Level and icon name come from dc or ds according to dataType; any other data
					// type leaves level 0, which hides every pip, and an empty icon name.
					switch (uade.StAttA.dataType) {
					case UIDataUtil.DataType.Army :
						lvl = uade.StAttA.dc.Lvl;
						iconStr = uade.StAttA.dc.Name;
						break;
					case UIDataUtil.DataType.Magic :
						lvl = uade.StAttA.ds.Lvl;
						iconStr = uade.StAttA.ds.Name;
						break;
					}
					setLvlByLvl(lvl);
					lostVal.text = uade.StAttA.num + string.Empty;
					UIDataUtil.setArmyImgView(armySpr , iconStr , 60f , 55F);
					// Both icon paths shift the sprite 10 units down after sizing it.
					armySpr.transform.localPosition = new Vector3(0f , -10f, 0f);
				}
			}
		}
	}

	private void setCellView(bool bo) {
		contObj.SetActive (bo);
		bgSSpr.spriteName = bo ? this.bg_1 : this.bg_2;
	}
}
