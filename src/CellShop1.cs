/*
 * Shop category tab: initView maps a tag type to its localized title and icon and stores a
 * callback that runs on click.
 */
using UnityEngine;

public class CellShop1 : UIEventListener {

	public UILabel titLab;
	public UISprite wpSpr;
	CallbackNoneParam onclickBack;
	private UIPShop.TagType _curType;

	public UIPShop.TagType curType{
		get{return _curType;}
		set{_curType = value;}
	}

	void OnClick (){
		// Clicks are dropped unless UIPGuide.self.isOnClick accepts this object.
		if (!UIPGuide.self.isOnClick( gameObject) ) return ;

		if (onclickBack != null) onclickBack ();
	}

	public void initView (UIPShop.TagType type , CallbackNoneParam callback){
		string imgName = string.Empty;
		curType = type;
		onclickBack = callback;
		switch (curType) {
		case UIPShop.TagType.Res :
			titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_RESOURCE_BUILDINGS");
			imgName = "shangcheng_shop_resources";
			break ;
		case UIPShop.TagType.Deco :
			titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_DECOS");
			imgName = "shangcheng_shop_decorations";
			break ;
		case UIPShop.TagType.Army :
			titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_ARMY_BUILDINGS");
			imgName = "shangcheng_shop_army";
			break ;
		case UIPShop.TagType.Def :
			titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_DEFENSE_BUILDINGS");
			imgName = "shangcheng_shop_defenses";
			break ;
		case UIPShop.TagType.Shield :
			titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_SHIELD");
			imgName = "shangcheng_shop_shidld";
			break ;
		// Any type not matched above shows the treasure title and icon.
		default :
			titLab.text = data.DTexts.getStrByTid("TID_SHOP_CATEGORY_TREASURE");
			imgName = "shangcheng_shop_treasure";
			break ;
		}

		// The icon is set with zero size arguments, then placed at the cell's origin with a small
		// negative z.
		UIDataUtil.setUIImgLessenBy(wpSpr ,imgName ,0,0);
		wpSpr .transform.localPosition = new Vector3(0f ,0f  ,-0.2f);
	}

}
