/*
 * Shows one language option: initCellLanguageView stores the type and the click callback, then
 * refreshLanguage picks the name and the flag image.
 */
using UnityEngine;

public class CellLanguage : UIEventListener {

	public UILabel languLab;
	public UISprite languSpr;
	
	CallbackWithParam exceFunOnClick;

	private int _languageType = 1;

	void OnClick(){
		if (exceFunOnClick != null) exceFunOnClick (this);
	}

	public int languageType{
		get{return _languageType;}
		set{_languageType = value;}
	}

	public void initCellLanguageView (int LanguageType,CallbackWithParam  exceFunWhenClick){
		languageType = LanguageType;
		exceFunOnClick = exceFunWhenClick;
		refreshLanguage ();
	}

	public void refreshLanguage (){
		Database.Text tt = data.DTexts.getByTID ("TID_LANGUAGE_LOCALIZED_NAME");
		
		string langStr = string.Empty;
		string langImg = string.Empty;
		
		// Type 0 shows the English name and the first image. Any other value, including the
		// default 1, shows the Chinese name and the second image.
		switch (languageType) {
		case 0 :
			langStr = tt.EN ;
			langImg = (string)UIPSet.langImgs[0];
			break;
		default :
			langStr = tt.CN ;
			langImg = (string)UIPSet.langImgs[1];
			break;
		}

		languLab.text = langStr;

		UIDataUtil.setUIImgAutoScale (languSpr , langImg);
	}
}
