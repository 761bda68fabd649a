/*
 * Displays one player mail that expands on click. initView fills the title, sender, age, content
 * and button texts and stores three callbacks. refreshView sizes the background and collider to
 * match the open or closed state. A click marks the icon as read, toggles the open state and calls
 * the refresh callback, and disabling the cell collapses it.
 */
using UnityEngine;

//发送邮件的界面
public class CellPlayerMail : UIEventListener {

	public GameObject btnSendObj;
	public GameObject btnDelObj;
	public UISprite mailTs;		//readed  notReadImg
	public UISprite bgSpr;
	public UILabel titleLab;
	public UILabel playerName;
	public UILabel sendTimeLab;
	public UILabel contLab;
	public UILabel btnSendLab;
	public UILabel btnDelLab;
	
	CallbackWithParam exceFunClick;
	CallbackWithParam exceFunClickRep;
	CallbackWithParam exceFunWhenDel;

	public CocService.NMail CSNM;
	
	bool isOpen = false;
	string readedImg =  "mail_youjian_yidu";
	string notReadImg = "mail_youjian_weidu";
	
	void OnEnable (){
		refreshView ();
	}

	void OnDisable (){
		isOpen = false;
	}
	
	void OnClick() {
		UIDataUtil.setUIImgAutoScale(mailTs,readedImg );
		//刷新内容
		isOpen = !isOpen;
		refreshView ();
		if (exceFunClick != null) exceFunClick (this);
	}

	public void initView (CallbackWithParam exceFunToRefrush
	                      ,CallbackWithParam exceFunToJump
	                      ,CallbackWithParam exceFunWhenClickDel) {
		
		// A cell without a mail is hidden, but its callbacks are still stored below.
		if (CSNM == null) {
			gameObject.SetActive(false);
		} else {
			titleLab.text = CSNM.title;
			playerName.text = CSNM.fromUserName ;
			
			string timeStr = data.DTexts.getStrByTid("TID_STREAM_ENTRY_AGE");
			string timeSTtr = UIDataUtil.getTimeStrMS( Toolkit.DateEx.newDateLong() - CSNM.createDate ,false);
			timeStr = UIDataUtil.getRepleaseStr(timeStr ,timeSTtr);
			sendTimeLab.text = timeStr;
			
			contLab.text = CSNM.content;
			
			btnSendLab.text = data.DTexts.getStrByTid("TID_huifu");
			btnDelLab.text = data.DTexts.getStrByTid("TID_shanchu");
			
			string picImg = CSNM.viewed ? readedImg :notReadImg;
			UIDataUtil.setUIImgAutoScale(mailTs,picImg);
		}
		
		exceFunClick = exceFunToRefrush;
		exceFunClickRep = exceFunToJump;
		exceFunWhenDel = exceFunWhenClickDel;
	}

	
	/// <summary>
	/// The closed height is 50. When the mail is open, the content's scaled height plus its
	/// absolute y offset is added, the buttons are placed at that depth, and 50 more is added. For
	/// example, content 100 high at y -20 puts the buttons at y -170 and makes the background 220
	/// high.
	/// </summary>
	void refreshView(){
		
		int YNum = 50;

		contLab.gameObject.SetActive(isOpen);
		btnSendObj.SetActive(isOpen);
		btnDelObj.SetActive(isOpen);
		
		if (isOpen) {
			float stLen = contLab.relativeSize .y * contLab.transform .localScale .y ;
			stLen += System.Math.Abs( contLab.transform.localPosition .y );
			YNum += (int)System.Math.Abs( stLen );
			
			btnSendObj.transform.localPosition = new Vector3(100f , -YNum ,-2f);
			btnDelObj.transform.localPosition = new Vector3(650f , -YNum ,-2f);
			
			YNum += 50;
		}
		
		bgSpr.transform .localScale = new Vector3(925,YNum,1);
		
		BoxCollider collider =  NGUITools.AddWidgetCollider(gameObject);
		Vector3 colNum = Vector3.zero;
		// Integer division halves the height, so a height of 220 centers the collider at -110.
		colNum.y = - YNum / 2;
		colNum.z = -2;
		collider.center = colNum;
	}

	void clickToJumpSendMail () {
		if (exceFunClickRep != null) exceFunClickRep (this);
	}

	void clickToDelMail () {
		//删除邮件列表
		if (exceFunWhenDel != null) exceFunWhenDel (this);
	}
}
