/*
 * A bottom-menu action button that sets itself up from a data entity (uide) and a feature type,
 * then sends each click to a handler chosen by name. On Start, initView places the button, works
 * out the button type from which entity reference is set, and calls the view method that matches
 * featType. Each view method sets the icon, title and clickFunStr; an unmatched type deactivates
 * the object instead. OnClick passes the guide gate and isCanClick, then calls the method named in
 * clickFunStr via SendMessage, or hides the bottom menu if the name is blank. The boost,
 * request-troop and collect modes start Invoke timers that later change remainRT, isCanClick and
 * clickFunStr; CancelInvoke on disable or destroy stops them.
 */
using UnityEngine;
using System.Collections;

public class CellMainBotBtn : UIEventListener {
	public UILabel timeLab;
	public UILabel titLab;
	public UILabel bvalLab;
	public UISlicedSprite bgS;
	public UISlicedSprite ldS;
	public UISprite wpSr;
	public UISprite lightSr;
	public UISprite zySr;
	public UISprite yspSr;
	public UISprite addSr;
	public GameObject topObj;
	/// <summary>
	/// Name of the private handler that OnClick calls through SendMessage. A null, empty or
	/// whitespace-only value makes a click hide the bottom menu instead.
	/// </summary>
	public string clickFunStr;
	private float initX;
	/// <summary>
	/// The entity whose fields pick the mode and costs and whose methods perform the actions. It is
	/// handed on to the alert and to the panels opened from here.
	/// </summary>
	public UISubstanceDataEntity uide=new UISubstanceDataEntity();
	
	/// <summary>
	/// Milliseconds left in the boost or request-troop countdown. Each one-second timer tick
	/// subtracts 1000.
	/// </summary>
	private long remainRT=0;
	/// <summary>
	/// Gates OnClick. Boost clears it while a countdown runs, and collect clears it until the
	/// building has something to collect.
	/// </summary>
	private bool isCanClick=true;
	
	private int fmTm=1;//动画出现展示的先后
	public int FmTm{
		get{ return fmTm;}
		set{fmTm=value;}
	}
	public float InitX{
		get{ return initX;}
		set{initX=value;}
	}

	private int currBtnType=-1;//0、无1、stb 2、sto 3、std 4、stt
	public int curBtnType{
		get{ return currBtnType;}
		set{currBtnType=value;}
	}

	//FeaturesType
	private int featuresType=-1;
	public int featType{
		get { return featuresType; }
		set{ featuresType=value; }
	}

	private void Start(){
		initView ();
	}

	/// <summary>
	/// A press clears the global scene-click flag so the scene does not also react to this touch;
	/// nothing in this class sets it back.
	/// </summary>
	private void OnPress(bool isPressed){
		if (isPressed) {
			GLVar.isCanClickScene=false;
		}
	}

	/// <summary>
	/// Stops any pending collect poll or countdown so it cannot fire while the button is hidden or
	/// after it is destroyed.
	/// </summary>
	private void OnDisable(){
		CancelInvoke ();
	}
	private void OnDestroy(){
		CancelInvoke ();
	}
	private void OnClick(){
		// While the guide is running, only objects it allows may react.
		if(!UIPGuide.self.isOnClick(gameObject)){return;}
		if (isCanClick) {
			if(clickFunStr!=null && !string.Empty.Equals(clickFunStr.Trim())){
				gameObject.SendMessage (clickFunStr,gameObject,SendMessageOptions.DontRequireReceiver);
			}else{
				hideBot();
			}



		}
	}

	private void addEffect(){
		// The tween is built only once and then reused, so its from/to positions are fixed when it
		// is first made; later calls only replay it forward.
		TweenPosition tp=gameObject.GetComponent<TweenPosition>();
		if(tp==null){
			tp=gameObject.AddComponent<TweenPosition>();
			tp.eventReceiver=gameObject;
			tp.method=UITweener.Method.BounceIn;//BounceIn
			Vector3 vv=gameObject.transform.localPosition;
			// The start point is lowered by an amount that grows with FmTm, so buttons later in
			// the row rise from further down.
			vv.y-=initFromVal(FmTm);
			tp.from=vv;
			tp.to=gameObject.transform.localPosition;
			tp.duration=0.65f;
		}
		tp.Play(true);
	}

	/// <summary>
	/// Recursively adds 120-(k-1)*30 for each k from 1 to len. For example, len 1 gives 120, 2
	/// gives 120+90=210, 3 gives 270 and 4 gives 300; len 0 or below gives 0.
	/// </summary>
	private int initFromVal(int len){
		if (len>0) {
			return 120-(len-1)*30+initFromVal(len-1);
		}else{
			return 0;
		}
	}

	public void initView(){
		transform.localPosition=new Vector3(InitX,0,-1);
		// Resets the resource icon scale, because setUIImgLessenBy may resize it during the
		// previous setup.
		zySr.transform.localScale=new Vector3(25,25,1);
		bool isSetTrue=true;

		// Checks the entity references in the order stb, sto, std, stt; the first non-null one
		// wins. For example, if only stdEnt is set the type is 3, and if none is set it is 0.
		curBtnType=uide.stbEnt!=null?1 :(uide.stoEnt!=null?2 :(uide.stdEnt!=null?3 :(uide.sttEnt!=null?4 :0)));

		switch(featType){
		case (int)UISubstanceDataEntity.FunctionType.boost:boostBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.cancel:cancelBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.clan:clanBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.collect:collectBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.finishNow:finishNowBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.info:infoBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.remove:removeBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.requestTroops:requestTroopsBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.research:researchBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.sell:sellBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.trainTroops:trainTroopsBtnView ();break;
		case (int)UISubstanceDataEntity.FunctionType.upgrade:upgradeBtnView ();break;	
		case (int)UISubstanceDataEntity.FunctionType.wallCanSelect:wallCanSelectView ();break;//墙体可升级
		case (int)UISubstanceDataEntity.FunctionType.wallRotate:wallRotateView ();break;//墙体可旋转
		case (int)UISubstanceDataEntity.FunctionType.clanMail:clanMailView ();break;
		// An unmatched feature type hides the button, and the bounce effect is skipped.
		default:gameObject.SetActive(false);isSetTrue=false;break;
		}

		if (isSetTrue) {
			addEffect ();
		}	
	}

	private void hideBot(){
		UIMainBotAnchor.self.hideBottomObj();//点击背景隐藏底部菜单
	}

	private void setBuildNeedResource(){//下一等级升级可以使用的资源
		Database.Building cb=uide.nextLvlBent;
		// getNeedMap returns a table holding the resource icon name and whether the player has
		// enough.
		int val=cb!=null?cb.BuildCost:0;
		Hashtable htb=UIDataUtil.getNeedMap(cb.BuildResource,val);
		string icon=(string)htb["imgName"];
		bool isAble=(bool)htb["isEnough"];
		// The resource icon is drawn at 25x25. The label is only ever turned red here, never reset
		// to another colour.
		UIDataUtil.setUIImgLessenBy(zySr,icon,25,25);
		bvalLab.text=val+"";
		if (!isAble) {
			bvalLab.color=Color.red;
		}
	}

	public void infoBtnView(){
		topObj.SetActive(false);//item加价隐藏
		string iconName="icon_xiangxishuom";
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,10,-4);
		titLab.text=data.DTexts.getStrByTid("TID_BUTTON_INFO");
		
		clickFunStr="clickInfoBtn";
	}
	private void clickInfoBtn(){//详细信息
		uide.infoView();

    }
    public void cancelBtnView(){
		topObj.SetActive(false);//item加价隐藏
		string iconName="icon_quxiao";
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,10,-4);
		titLab.text=data.DTexts.getStrByTid("TID_BUTTON_CANCEL");
		
		clickFunStr="clickCancelBtn";
	}
	private void clickCancelBtn(){//取消弹框
		// Fills the shared alert with this entity's stop texts and both callbacks, then closes the
		// top panel so the alert shows on its own.
		UIPAlert.self.viewType=UIPAlert.AlertViewType.Alert;
		UIPAlert.self.uide=uide;
		UIPAlert.self.initView (uide.getStopTitleStr(),uide.getStopConStr(),clickAlertSure,uide,clickAlertCancel,uide);
		NPanelManager.hideTopPanel ();
	}

	/// <summary>
	/// Confirming runs cancelSure, then reuses the dismiss path so the bottom menu is rebuilt for
	/// the same entity.
	/// </summary>
	private void clickAlertSure(object o){//确定取消
		UISubstanceDataEntity uide=(UISubstanceDataEntity)o;
		uide.cancelSure();
		clickAlertCancel(uide);
	}
	private void clickAlertCancel(object o){//取消弹出框
		UISubstanceDataEntity uide=(UISubstanceDataEntity)o;
		UIMainBotAnchor.self.preShowBotView(uide,true);
	}

	public void upgradeBtnView(){//修理或升级
		// With GID 15 at level 0, nextLvlBent is pointed at the current building entity, so the
		// cost shown is that entity's BuildCost and a click repairs instead of upgrading.
		if (uide.bEntity.GID==15 && uide.sfObject.lvl==0) {//关闭后的时候可以使用100%修理
			uide.nextLvlBent=uide.bEntity;
			setBuildNeedResource();
			titLab.text=data.DTexts.getStrByTid("TID_BUTTON_REPAIR");
			clickFunStr="clickRepairBtn";
		}else{
			if (uide.nextLvlBent!=null) {//等级满级时隐藏
				setBuildNeedResource();
			}else{
				topObj.SetActive(false);
				
			}
			titLab.text=data.DTexts.getStrByTid("TID_BUTTON_UPGRADE");
			clickFunStr="clickUpgradeBtn";
		}

		string iconName="icon_chuizi";
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,0,-4);
	}

	private void clickRepairBtn(){//如果建筑物被彻底摧毁（等级为0），那么修理即将建筑物重建为对应的建筑物等级为1
		uide.repairAC();
	}
	private void clickUpgradeBtn(){//升级
		uide.upgradeView();
	}
	
	public void boostBtnView(){//加速
		timeLab.gameObject.SetActive(true);///位置在下层显示
		// The remaining time is the boost end time minus now, both from the same clock helper.
		long currt=Toolkit.DateEx.newDateLong(false);
		long eft=uide.getEndTimeForSpeed();
		remainRT=eft-currt;
		// Boost is offered only when nothing is running (remainRT <= 0) and a building entity
		// exists; it then shows the diamond BoostCost and the boost duration. Otherwise the time
		// left is shown and clicks are blocked.
		if (uide.bEntity!=null && remainRT<=0) {
			isCanClick=true;
			topObj.SetActive(true);//item加价隐藏
			UIDataUtil.setUIImgLessenBy(zySr,"icon_diamond_bar",25,25);
			bvalLab.text=uide.bEntity.BoostCost+"";	
			timeLab.text=UIDataUtil.getTimeStrMS(uide.getSpeedUTime(),false);

			clickFunStr="clickBoostBtn";
		}else{
			topObj.SetActive(false);//item加价隐藏
			isCanClick=false;
			timeLab.text=UIDataUtil.getTimeStrMS(eft-currt,false);

			clickFunStr=string.Empty;
		}
		string iconName="shangcheng_shijian";
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,10,-4);
		titLab.text=data.DTexts.getStrByTid("TID_BUTTON_BOOST");

		// For example, an end time 5000 ms ahead gives remainRT 5000; the ticks then give 4000,
		// 3000, 2000, 1000, and at 0 the menu is rebuilt.
		if(remainRT>0){
			InvokeRepeating("boostTimer",1,1);
		}
	}
	/// <summary>
	/// When the countdown reaches zero, every Invoke on this component is cancelled and the bottom
	/// menu is rebuilt, which runs boostBtnView again in its available state.
	/// </summary>
	private void boostTimer(){//加速倒计时logic
		remainRT-=1000;
		if(remainRT>0){
			timeLab.text=UIDataUtil.getTimeStrMS(remainRT,false);
		}else{
			CancelInvoke();
			UIMainBotAnchor.self.preShowBotView(uide,true);
		}
	}
	private void clickBoostBtn(){
		// With fewer diamonds than BoostCost, the buy-diamonds alert opens; otherwise the boost is
		// applied.
		if(StorageStruct.my.diamond < uide.bEntity.BoostCost){
			UIDataUtil.costMoneyBuyDiaAlertView(uide);
		}else{
			uide.clickBoost();
		}
	}

	public void trainTroopsBtnView(){//训练兵种和训练药水
		topObj.SetActive(false);//item加价隐藏
		// buildingId 7 selects troop training; any other building selects spell creation.
		// clickTrainBtn repeats the same test to choose the panel.
		bool isbst=7==uide.stbEnt.buildingId;
		string iconName="icon_jian";
		string txt=data.DTexts.getStrByTid("TID_BUTTON_TRAIN");
		if(!isbst){
			iconName="icon_yaoshuip";
			txt=data.DTexts.getStrByTid("TID_BUTTON_CREATE_SPELL");
		}
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,10,-4);
		titLab.text=txt;
		
		clickFunStr="clickTrainBtn";
	}
	private void clickTrainBtn(){//训练兵种
		bool isbst=7==uide.stbEnt.buildingId;
		if(isbst){
			UIBarrackTrain.self.uide=uide;
			NPanelManager.showTopPanel(UIBarrackTrain.self);
		}else{
			UICreateSpell.self.uide=uide;
			NPanelManager.showTopPanel(UICreateSpell.self);
		}
	}
	
	public void researchBtnView(){//实验室升级兵种
		topObj.SetActive(false);//item加价隐藏
		string iconName="icon_jian";
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,5,-4);
		yspSr.gameObject.SetActive(true);//现实药水容量
		addSr.gameObject.SetActive(true);//显示正在升级兵种数
		titLab.text=data.DTexts.getStrByTid("TID_BUTTON_UPGRADE_TROOPS");
		
		clickFunStr="clickResearchBtn";
	}
	private void clickResearchBtn(){
		UITrHResearch.self.uide=uide;
		NPanelManager.showTopPanel(UITrHResearch.self);
	}
	
	public void collectBtnView(){//采集矿、金币
		topObj.SetActive(false);//item加价隐藏
		// Gold is the fallback icon, used both when stbEnt is null and for every kind other than
		// Elixir_Mine.
		string iconName=UIDataUtil.getResUIImgString("Gold");
		if(uide.stbEnt!=null){
			int bid=uide.stbEnt.buildingId;
			switch(bid){
			case (int)SBuilding.BuildingKind.Elixir_Mine:iconName=UIDataUtil.getResUIImgString("Elixir");break;
			default:iconName=UIDataUtil.getResUIImgString("Gold");break;
			}
		}
		
		UIDataUtil.setUIImgLessenBy(wpSr, iconName);
		wpSr.transform.localPosition=new Vector3(0,10,-4);
		titLab.text=data.DTexts.getStrByTid("TID_BUTTON_COLLECT");
		
		initColectState();
	}
	/// <summary>
	/// Sets the background, frame, light and icon to one alpha; 0.5 dims the button and 1 shows it
	/// fully.
	/// </summary>
	private void setCollectStateView(float alp=1){//非点击态下 采集按钮背景
		bgS.alpha=alp;
		ldS.alpha=alp;
		lightSr.alpha=alp;
		wpSr.alpha=alp;
	}
	/// <summary>
	/// Dims the button and blocks clicks, then polls only when storage of the matching resource is
	/// below its maximum. A gold mine is checked against gold, and anything else against elixir.
	/// When storage is full, no poll is scheduled and the button stays dimmed until the view is set
	/// up again.
	/// </summary>
	private void initColectState(){
		setCollectStateView(0.5f);

        bool isCan = true;

		if (uide.sfObject is SGold_Mine) {
			isCan = StorageStruct.my.getMaxGold () > StorageStruct.my.gold;
		} else {
			isCan = StorageStruct.my.getMaxElixir () > StorageStruct.my.elixir;
		}
		if(isCan){
			Invoke("collectInvokFun", 2.5f);
		}	

		clickFunStr=string.Empty;
		isCanClick=false;
	}
    //采集倒计时
    private void collectInvokFun()
    {
        // Runs every 2.5 s until the building reports a yield above zero, then turns the button
        // back on. A null sfObject ends the polling.
        if (uide.sfObject != null)
        {
            SBuilding sb = (SBuilding)uide.sfObject;
            int canCount = sb.getResourcesYield();//当前资源
            if (canCount > 0)
            {
                setCollectStateView(1f);
                isCanClick = true;
                clickFunStr = "clickCollectBtn";
            }
            else
            {
                Invoke("collectInvokFun", 2.5f);
            }

        }
    }
	private void clickCollectBtn(){//采集金币，采集之后无法点击，设置计时器，计时器结束后设置背景为激活
		if (uide.sfObject != null) {
			// The button is reset before charging, so it is already blocked when chargeResources
			// runs.
			initColectState();//点击采集后重置状态
			SBuilding sb = (SBuilding)uide.sfObject;
			sb.chargeResources ();
		}
	}
	
	public void sellBtnView(){//出售装饰物
		topObj.SetActive(false);//item加价隐藏
		string iconName="icon_sell";
		UIDataUtil.setUIImgLessenBy(wpSr, iconName);
		wpSr.transform.localPosition=new Vector3(0,10,-4);
		titLab.text=data.DTexts.getStrByTid("TID_BUTTON_SELL");
		
		clickFunStr="clickSellBtn";
	}
	private void clickSellBtn(){
		uide.clickSellDecoOrTrap();
	}
	
	public void finishNowBtnView(){//完成即刻建造
		float val=uide.getFinishNowNeedVal();
		bvalLab.text=val+"";
		//位置
		bvalLab.pivot=UIWidget.Pivot.Center;
		bvalLab.transform.localPosition=new Vector3(0,-3.5f,0);
		zySr.gameObject.SetActive(false);

        //状态
        bgS.color = new Color(20 / 255f, 130 / 255f, 20 / 255f, 1);
        lightSr.alpha = 120 / 255f;
        ldS.alpha = 120 / 255f;
        string iconName = UIDataUtil.getResUIImgString("Diamonds");
        UIDataUtil.setUIImgLessenBy(wpSr, iconName);
        wpSr.transform.localPosition = new Vector3(0, 5, -4);
        titLab.text = data.DTexts.getStrByTid("TID_BUTTON_SPEEDUP");
        clickFunStr = "clickFinishNowBtn";
    }

    //立刻完成
    private void clickFinishNowBtn()
    {
        uide.clickFinishNow();
    }

	public void requestTroopsBtnView(){//请求士兵
		// The cooldown end is the last request time plus NumberValue*1000, so NumberValue is used
		// as seconds. For example, a last request at T with NumberValue 300 ends at T+300000; at
		// T+100000, remainRT is 200000. A null global gives an end of 0, so requests are allowed
		// at once.
		Database.Global gbl=UIDataUtil.getGlobalById(9);
		long endUT=0;
		if(gbl!=null){
			endUT=StorageStruct.my.lastClanRequetTroopTime+gbl.NumberValue*1000;
		}
		long curretUT=Toolkit.DateEx.newDateLong(false);
		remainRT=endUT-curretUT;
		if(remainRT>0){
			// During the cooldown the title label shows the countdown, and a click only shows a
			// notice.
			clickFunStr="clickRequestBtnInTimer";	

			titLab.text=UIDataUtil.getTimeStrMS(remainRT,false);

			InvokeRepeating("requestTroopInvoke",1,1);
		}else{
			clickFunStr="clickRequestBtn";
			titLab.text=data.DTexts.getStrByTid("TID_BUTTON_REQUEST_TROOPS");
		}
		topObj.SetActive(false);//item加价隐藏
		string iconName="icon_qingqiupaib";
		UIDataUtil.setUIImgLessenBy(wpSr, iconName);
		wpSr.transform.localPosition=new Vector3(5,5,-4);
	}
	private void requestTroopInvoke(){//请求兵倒计时
		// At zero, all invokes stop and the button goes back to its request state.
		remainRT-=1000;
		if(remainRT>0){
			titLab.text=UIDataUtil.getTimeStrMS(remainRT,false);
		}else{
			CancelInvoke();
			clickFunStr="clickRequestBtn";
			titLab.text=data.DTexts.getStrByTid("TID_BUTTON_REQUEST_TROOPS");
		}
	}
	private void clickRequestBtnInTimer(){//提示无法连续请求兵
		UIDataUtil.noticeInfo("TID_TROOP_REQUEST_SENT",Color.red);
	}
	private void clickRequestBtn(){//连续请求兵（都在此处需要清除缓存）以此时间计算为准，可能有网络卡时间差异
		// Switches to the cooldown handler first so repeated clicks only show the notice. It then
		// sends the request and stores now as the last request time. If the global is missing,
		// remainRT keeps its previous value.
		clickFunStr="clickRequestBtnInTimer";
		Net.Client().requestAllianceReinforce();
		
		Database.Global gbl=UIDataUtil.getGlobalById(9);
		if(gbl!=null){
			remainRT=gbl.NumberValue*1000;
		}
		StorageStruct.my.lastClanRequetTroopTime=Toolkit.DateEx.newDateLong(false);
		
		InvokeRepeating("requestTroopInvoke",1,1);
	}

	public void clanBtnView(){//自已的联盟页面
		topObj.SetActive(false);//item加价隐藏
		string iconName="icon_lianmengdunp";
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,5,-4);
		titLab.text=data.DTexts.getStrByTid("TID_TAB_ALLIANCE_CHAT");
		
		clickFunStr="clickClanBtn";
	}
	private void clickClanBtn(){
		UIOwnerAC.self.uide=uide;
	NPanelManager.showTopPanel(UIOwnerAC.self);
	}
	
	public void removeBtnView(){//清除
		zySr.gameObject.SetActive(false);

		bvalLab.pivot=UIWidget.Pivot.Center;
		bvalLab.transform.localPosition=new Vector3(0,-3.5f,0);
		
		// If oEntity is null, nothing is set up, so clickFunStr stays null and a click hides the
		// bottom menu.
		if(uide.oEntity!=null){
			int val=uide.oEntity.ClearCost;
			Hashtable htb=UIDataUtil.getNeedMap(uide.oEntity.ClearResource,val);
			string icon=(string)htb["imgName"];
			bool isAble=(bool)htb["isEnough"];
			bvalLab.text=val+"";
			if(isAble){
				// 255/255 is integer division equal to 1, so this is opaque white.
				bvalLab.color=new Color(255/255,255/255,255/255,255/255);
			}else{
				bvalLab.color=Color.red;
			}
			UIDataUtil.setUIImgLessenBy(wpSr, icon);
			wpSr.transform.localPosition=new Vector3(0,5,-4);
			titLab.text=data.DTexts.getStrByTid("TID_BUTTON_CLEAR");
			clickFunStr="clickRemoveBtn";
		}
	}
	private void clickRemoveBtn(){//建造工人是否足够
		// When removal cannot start, the code checks builders next: with too few builders the
		// buy-builder view opens, otherwise the menu hides and the buy-resources view opens. When
		// removal starts, the menu is rebuilt.
		bool isRun=uide.isCanRemove();
		if (!isRun) {
			if (!UIDataUtil.isEnoughOrder ()) {//金钱购买工人
				uide.costDiaBuyBuilderView();
				
			}else {//购买材料
				hideBot ();
				uide.costDiaBuyResView ();
			}
		} else {
			UIMainBotAnchor.self.preShowBotView(uide,true);
		}
	}
	private void wallCanSelectView(){//墙体可升级
		topObj.SetActive(false);//item加价隐藏
		string iconName="icon_duoxuan";
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,10,-4);
		titLab.text=data.DTexts.getStrByTid("TID_xuanqu");
		
		clickFunStr="clickBtnSelectWall";
	}
	private void clickBtnSelectWall(){//墙体可升级点击
		// Selects the whole line of walls through this wall, marks the entity as a wall selection,
		// and rebuilds the menu with false.
		SBuilding sfol= (SBuilding)uide.sfObject;
		STown.self.selectTheLineWall (sfol);
		uide.isSelectedWall=true;
		UIMainBotAnchor.self.preShowBotView(uide,false);
	}
	private void wallRotateView(){//墙体可旋转

		topObj.SetActive(false);//item加价隐藏
		string iconName="icon_xuanzhuan";
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,10,-4);
		titLab.text=data.DTexts.getStrByTid("TID_xuanzhuan");
		
		clickFunStr="clickBtnWallRotate";
	}
	private void clickBtnWallRotate(){//墙体旋转
		STown.self.rotateSelectTheLineWall ();
	}
	
	private void clanMailView(){//群发邮件


		topObj.SetActive(false);//item加价隐藏
		string iconName="icon_qunyoujian";
		UIDataUtil.setUIImgLessenBy(wpSr,iconName);
		wpSr.transform.localPosition=new Vector3(0,10,-4);
		titLab.text=data.DTexts.getStrByTid("TID_qunfayoujian");
		clickFunStr="clickBtnClanMail";
	}
	private void clickBtnClanMail(){//去联盟群发
		UIPAlert.self.viewType = UIPAlert.AlertViewType.ClanMail;
		// The clan-mail alert opens with empty texts and no callbacks.
		UIPAlert.self.initView (string.Empty, string.Empty, null, null, null, null);

	}
}
