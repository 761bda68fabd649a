/*
 * Holds one selectable icon with its index and passes itself to the click callback once
 * initIconView has set it up.
 */
using UnityEngine;
using System;

public class CellChooseACIcon : UIEventListener {

	public UISprite iconSpr;

	int _icon = 0;
	
	CallbackWithParam clickExceFun;

	public int icon
	{
		set
		{
			_icon = value;
		}
		get
		{
			return _icon;
		}
	}
	
	void OnClick()
	{
		if(clickExceFun != null){
			clickExceFun(this);
		}
	}

	public void initIconView(int index,
	                         string imgStr,
	                         CallbackWithParam exceFunClick
	                         )
	{
		// A negative index or an image name without the "ACastle_lianmeng_" prefix hides the cell
		// and leaves the callback unset, so taps do nothing.
		if(index < 0 || imgStr.IndexOf("ACastle_lianmeng_") == -1)
		{
			base.gameObject.SetActive(false);
			return;
		}
		this.clickExceFun = exceFunClick;

		icon = index;

		UIDataUtil.setUIImgAutoScale(iconSpr, imgStr, 0, 0);
	}

}
