/*
 * A single-player campaign level cell that shows a locked or unlocked state, a choose highlight
 * and up to three stars. initView takes a state (0 locked, 1 unlocked, 2 unlocked and chosen) and
 * an optional callback; it hides the cell when localNpc is null, then sets the title, lock
 * visuals, highlight and stars. clickToChoosePvE hands this cell to the callback once the guide
 * allows it, and clickToAttackPvE starts the PvE fight for localNpc.ID.
 */
using UnityEngine;

public class CellSiglePlayer : UIEventListener {
	public UILabel titleLab;
	public UILabel btnLab;
	public GameObject lockObj;
	public GameObject openObj;
	public GameObject attackBtnObj;
	public GameObject btnXbImgObj;
	public GameObject starGroup;
	public CocService.NNpc myNpc;
	public Database.Npc localNpc;

	private bool _isChoosed;
	public bool isChoosed{
		get{return _isChoosed;}
		set{_isChoosed=value;}
	}
	/// <summary>
	/// Callback that receives this cell when it is chosen; it may be null.
	/// </summary>
	private CallbackWithParam exceFunWhenChoose;
	private string star_light="fubeng_xingxing_01";
	private string star_black="fubeng_xingxing_03";
	private bool isLock=true;

	private void OnClick(){

	}
	
	/**
	 * type=0:lock
	 * 1:激活未选中，2激活已选中
	 * */
	public void initView(int type,CallbackWithParam cnp=null){
		if (localNpc == null) {
			gameObject.SetActive(false);
			return;
		}
		exceFunWhenChoose=cnp;
		btnLab.text=data.DTexts.getStrByTid("TID_TUTORIAL_ATTACK_NPC_BUTTON");
		isLock=(type==0);
		isChoosed=(type==2);//初始化时设置是否已经选中
		titleLab.text=data.DTexts.getStrByTid(localNpc.TID);
		initStateView ();//设置是否激活
		refreshView();
		setStarState();
	}
	private void initStateView(){//lock时将文字下降
		lockObj.SetActive(isLock);
		openObj.SetActive(!isLock);
		starGroup.SetActive(!isLock);
		if (isLock) {
			// The title sits 20 units lower when the cell is locked (y 75 against 95).
			titleLab.transform.localPosition=new Vector3(0,75,-1f);
		}else{
			titleLab.transform.localPosition=new Vector3(0,95,-1f);
		}
	}
	
	public void refreshView(){//刷新显示
		attackBtnObj.SetActive(isChoosed);
		btnXbImgObj.SetActive(isChoosed);
	}

	/// <summary>
	/// Only flips the flag and the attack-button visibility; the choose callback is not called.
	/// </summary>
	public void changeChooseState(){//选中状态变成非选中 非选中状态变成选中
		isChoosed=!isChoosed;
		refreshView();
	}
	/// <summary>
	/// Lights stars by child name: star 1 lights "000", star 2 lights "000" and "001", star 3
	/// lights every child, and any other value leaves all of them dark. Every child is activated.
	/// With a null myNpc the stars are left as they were.
	/// </summary>
	private void setStarState(){
		if (myNpc != null) {
			int len=starGroup.transform.GetChildCount();
			for(int dex=0;dex<len;dex++){
				Transform trans=starGroup.transform.GetChild(dex);
				UISprite sr=trans.GetComponent<UISprite>();
				switch(myNpc.star){
				case 1:
					if("000".Equals(trans.name)){
						sr.spriteName=star_light;
					}else{
						sr.spriteName=star_black;
					}break;
				case 2:
					if("000".Equals(trans.name) || "001".Equals(trans.name)){
						sr.spriteName=star_light;
					}else{
						sr.spriteName=star_black;
					}break;
				case 3:
					sr.spriteName=star_light;break;
				default:
					sr.spriteName=star_black;break;
				}
				trans.gameObject.SetActive(true);
			}
		}
	}
	
	// 进入战斗pve
	private void clickToAttackPvE(){
		UIDataUtil.goToFightView(true,localNpc.ID,true);
	}
	
	private void clickToChoosePvE(){
		if (!UIPGuide.self.isOnClick(gameObject)) {
			return;
		}		
		if(exceFunWhenChoose!=null){
			exceFunWhenChoose(this);
		}
	}
}
