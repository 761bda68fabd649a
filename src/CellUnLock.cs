/*
 * Shows one unlock or reward entry: a "new" label or "+num", plus an image drawn either as a movie
 * clip or as a sprite.
 */
using UnityEngine;

public class CellUnLock : UIEventListener {

	public GameObject wpSWFOrSpr;
	public UILabel valLab;

	public void initView(bool isNew,int num,string imgStr,
	                     string swfStr = "",string key = "",bool isSwfNotSpr = false)
	{
		if(isNew)
		{
			valLab.text = data.DTexts.getStrByTid("TID_NEW");
		}else{
			valLab.text = "+" + num;
		}

		// Switching the renderers first means the setup below draws on the component that is
		// enabled.
		initWpScript (isSwfNotSpr);

		// The movie clip is used only when the flag is set and swfStr is not empty; otherwise the
		// image goes onto the sprite.
		if(isSwfNotSpr && !string.Empty.Equals(swfStr))
		{
			MovieClipBehaviour mcb = wpSWFOrSpr.GetComponent<MovieClipBehaviour>();

			UIDataUtil.initMovieClipBehaviour(key, mcb, swfStr, imgStr);
			UIDataUtil.lessenMCBScale(mcb, 100f, 130f);
		}else{
			UISprite sp = wpSWFOrSpr.GetComponent<UISprite>();
			UIDataUtil.setUIImgLessenBy(sp, imgStr, 90, 90);
		}
		
		wpSWFOrSpr.transform.localPosition = new Vector3(0,-10,0);
	}

	void initWpScript(bool isSwf)
	{
		MovieClipBehaviour mcb = wpSWFOrSpr.GetComponent<MovieClipBehaviour>();
		MeshRenderer mr = wpSWFOrSpr.GetComponent<MeshRenderer>();
		UISprite sp = wpSWFOrSpr.GetComponent<UISprite>();
		
		// All three are turned off and the scale is reset to 1 before the chosen renderer is
		// switched back on, so nothing from a previous use carries over.
		mcb.enabled = false;
		mr.enabled = false;
		sp.enabled = false;
		wpSWFOrSpr.transform.localScale = new Vector3(1,1,1);
		if(isSwf)
		{
			mcb.enabled = true;
			mr.enabled = true;
		}else{
			sp.enabled = true;
		}
	}

}
