/*
 * Shows one activity entry as a selectable cell: initCellView fills the title and icon from the
 * activity's record and stores the click callback, and the chosen flag flipped by
 * changeChooseState sets the background tint.
 */
using UnityEngine;

public class CellActivity :UIEventListener {

	public UILabel titLab;
	public UISprite bgSpr;
	public UISprite wtSpr;
	public StActivity activity;

	private bool _isChoosed = false;
	CallbackWithParam clickExce;

	void OnEnable (){
		refreshView ();
	}
	
	void OnClick (){
		if (clickExce != null ) clickExce (this);
	}

	public bool isChoosed {
		get{return _isChoosed;}
		set{_isChoosed = value;}
	}

	public void initCellView (CallbackWithParam ExceFunClick){
		if (activity == null) {
			// A cell without an activity is hidden and keeps no callback, so clicks on it do
			// nothing.
			gameObject.SetActive(false);
			return ;
		}

		Database.Huodong hd = activity.getHD();
		titLab.text = data.DTexts.getStrByTid (hd.TID);

		if (string.Empty.Equals (hd.IOCN)) {
			wtSpr.gameObject.SetActive(false);
		}else{
			UIDataUtil.setUIImgAutoScale (wtSpr, hd.IOCN);
		}

		refreshView ();

		clickExce = ExceFunClick;
	}


	void refreshView (){
		if (isChoosed) 	bgSpr.color = Utl.newColor ( 162,162,162);
		else 			bgSpr.color = Utl.newColor ( 255,255,255);
	}

	public void changeChooseState (){
		isChoosed = !isChoosed;
		refreshView();
	}
}
