/*
 * Runs the leaderboard panel, which has three tabs: player rankings, alliance rankings and
 * alliance search. It also has a detail view for one alliance, reached through a back button. The
 * alliance tab first asks the server for data, and the "onTopAlliance" reply calls OnActivateClan
 * again to build the list from StorageStruct.my.clanTops. Both ranking lists are paged `size`
 * entries at a time, and a "next" cell stays visible until the last page. Clicking another
 * alliance, from a ranking or from search, sends viewAlliance, and the "onViewAlliance" reply
 * opens the detail view; any tab change hides that view again through initViewState.
 */
using UnityEngine;


public class UIPRank: UIPBase
{
	
	/// <summary>
	/// Assigned in the constructor, so it holds the most recently constructed instance;
	/// clickVisitTargetBtn reaches the panel through it.
	/// </summary>
	public static UIPRank self;
	public UILabel title;
	public UILabel activateClanLabel;
	public UILabel activatePlayerLabel;
	public UILabel activateSearchLabel;
	public UILabel nextPlayerLabel;
	public UILabel nextClanLabel;
	
	public UILabel labelInfo;
	public UILabel labelTop1;
	public UILabel labelTop2;
	public UILabel labelTop3;
	
	
	public UILabel labelActivity;
	public UILabel labelTime;
	
	
	public UIPanel panel_Player;
	public UIPanel panel_Clan;
	public UIGrid gridPlayer;
	
	public UIGrid gridClan;
	public GameObject cellTopPlayer;
	public GameObject nextPagePlayer;
	public GameObject cellTopClan;
	public GameObject nextPageClan;
	
	
	public GameObject btnBackObj;
	
	/// <summary>
	/// Prefabs that are instantiated for the one-alliance detail view and for the search view.
	/// </summary>
	public GameObject prefableUIOAC;
	public GameObject prefableUISAC;
	
	/// <summary>
	/// Created by visitOneClanView; initViewState and clickBtnBack only deactivate it and keep the
	/// reference.
	/// </summary>
	private GameObject oneClanObj;
	
	private GameObject searchACObj;
	
	/// <summary>
	/// Set once the first alliance page is built, so later selections of the tab only show the
	/// panel and do not rebuild the list.
	/// </summary>
	private bool initActivateClan=false;
	
	/// <summary>
	/// Makes the topAlliance request happen once per panel instance; the server reply relies on
	/// this flag already being true.
	/// </summary>
	private bool isSendActivateClan=false;
	
	private bool initActivatePlayer=false;
	
	/// <summary>
	/// Pages are 1-based and hold the last page appended to each grid; `size` is the number of
	/// entries per page.
	/// </summary>
	private int activateClanPage=1;
	private int activatePlayerPage=1;
	private int size=10;
	
	public UIPRank()
	{
		self=this;
	}
	
	
	/// <summary>
	/// An "onViewAlliance" reply opens the detail view only for succ 0 or 1, shows a red notice for
	/// 10, and ignores any other code. A search reply is forwarded only if the search view has been
	/// created.
	/// </summary>
	public override void handleNetwork (NAbsPanel.OnNetWorkData netData)
	{
		base.handleNetwork (netData);
		switch(netData.interfaceName){
			case "onTopAlliance":
				OnActivateClan(true);
				UIPRequestLoading.self.closeRLoadView();
			break;//联盟排行榜
			case "onViewAlliance":
				switch(netData.succ){
					case 0:
					case 1:
						visitOneClanView(StorageStruct.my.visitAlliance);//进入点击的联盟
					break;//查看联盟
					case 10://关闭招募
						UIDataUtil.noticeInfo("TID_CLAN_JOIN_FAIL_CLOSED",Color.red);
					break;
				}
			break;
			case "onSearchAlliance":
				if(searchACObj!=null){
					UICSearchClan uisc=searchACObj.GetComponent<UICSearchClan>();
					uisc.refreshSearchResultView();
				}
			break;
		}
	}
	
	public override void initSelfView ()
	{
		title.text=data.DTexts.getStrByTid("TID_RANKTITLE");
		
		activatePlayerLabel.text=data.DTexts.getStrByTid("TID_PLAYER_LEADERBOARDS");
		activateClanLabel.text=data.DTexts.getStrByTid("TID_ALLIANCE_LEADERBOARDS");
		activateSearchLabel.text=data.DTexts.getStrByTid("TID_ALLIANCE_TAB_NAME");
		nextClanLabel.text=data.DTexts.getStrByTid("TID_dianjigenduo");
		nextPlayerLabel.text=data.DTexts.getStrByTid("TID_dianjigenduo");
		
		labelActivity.text=data.DTexts.getStrByTid("TID_LEADERBOARDBANNER_CLANTOURNAMENTS");
		labelInfo.text=data.DTexts.getStrByTid("TID_LEADERBOARDBANNER_REWARD");
		
		// The three top-rank labels show the NumberValue of the global records with ids 103, 104
		// and 105 as text.
		labelTop1.text=data.DGlobals.getById(103).NumberValue+"";
		labelTop2.text=data.DGlobals.getById(104).NumberValue+"";
		labelTop3.text=data.DGlobals.getById(105).NumberValue+"";
		// The countdown is the stored end time minus the current time; a result of zero or less
		// leaves the label empty.
		long remainTime=StorageStruct.my.topClanCountdown-Toolkit.DateEx.newDateLong();
		if(remainTime>0){
			labelTime.text=UIDataUtil.getTimeStrMS(remainTime);
		}else{
			labelTime.text="";
		}
		
		// initViewState runs after the base setup so that reopening the panel never shows a detail
		// view left over from an earlier visit.
		base.initSelfView();
		initViewState();
	}
	
	private void initViewState(){
		if(oneClanObj!=null){
			oneClanObj.SetActive(false);
		}
		btnBackObj.SetActive(false);
	}
	
	private void clickBtnBack(){
		btnBackObj.SetActive(false);
		if(oneClanObj!=null){
			oneClanObj.SetActive(false);
		}
	}
	
	//-------------------------------------------------初始化排行榜start-------------------------------------------
	//打开联盟排行榜
	private void OnActivateClan(bool isChecked){
		// This runs in two passes. On the first check it sends the request, shows the loading
		// overlay and returns before the panel is shown. The reply calls it again; the flag is now
		// set, so it builds page 1 and then shows panel_Clan. After that, later checks skip both
		// branches.
		if(!isSendActivateClan && isChecked){
			isSendActivateClan=true;
			UIPRequestLoading.self.initLoadingView();
			Net.Client().topAlliance();//向服务器请求数据
			return;
		}else if(isChecked && !initActivateClan){
			resetList(gridClan, cellTopClan,StorageStruct.my.getPagePlayerTops(activateClanPage,size,StorageStruct.my.clanTops) ,typeof(CellTopClan), nextPageClan,true, cellTopClanView);
			// count is the page count. The next cell is shown only while count exceeds the current
			// page, for example count 3 and page 1.
			int count=StorageStruct.my.getPagePlayerTopsCount(size,StorageStruct.my.clanTops);
			if(count>activateClanPage){
				NGUITools.SetActive(nextPageClan.gameObject,true);
			}else{
				NGUITools.SetActive(nextPageClan.gameObject,false);
			}
			initActivateClan=true;
		}
		if(panel_Clan!=null){
			NGUITools.SetActive(panel_Clan.gameObject, isChecked);
		}
		initViewState();//重置整个状态
	}
	
	/// <summary>
	/// Unlike the alliance tab, this sends no request and uses whatever StorageStruct.my.playerTops
	/// already holds.
	/// </summary>
	private void OnActivatePlayer(bool isChecked){
		if(isChecked && !initActivatePlayer){
			resetList(gridPlayer, cellTopPlayer,StorageStruct.my.getPagePlayerTops(activatePlayerPage,size,StorageStruct.my.playerTops) ,typeof(CellTopPlayer), nextPagePlayer,true, cellTopPlayerView);
			int count=StorageStruct.my.getPagePlayerTopsCount(size,StorageStruct.my.playerTops);
			if(count>activatePlayerPage){
				NGUITools.SetActive(nextPagePlayer.gameObject,true);
			}else{
				NGUITools.SetActive(nextPagePlayer.gameObject,false);
			}
			initActivatePlayer=true;
		}
		if(panel_Player!=null){
			NGUITools.SetActive(panel_Player.gameObject, isChecked);
		}
		initViewState();//重置整个状态
	}
	
	/// <summary>
	/// The page advances only while it is below count; otherwise the next cell is hidden and
	/// nothing is appended.
	/// </summary>
	private void OnNextActivatePlayer(){
		int count=StorageStruct.my.getPagePlayerTopsCount(size,StorageStruct.my.playerTops);
		if(activatePlayerPage<count){
			activatePlayerPage++;
		}else{
			NGUITools.SetActive(nextPagePlayer.gameObject,false);
			return;
		}
		if(activatePlayerPage<1){
			return;
		}
		// index is the offset of the page's first entry, for example page 3 with size 10 gives 20.
		// It is passed to appendList so the new cells follow the existing ones.
		int index=(activatePlayerPage-1)*size;
		appendList(gridPlayer,cellTopPlayer,StorageStruct.my.getPagePlayerTops(activatePlayerPage,size,StorageStruct.my.playerTops),typeof(CellTopPlayer),index, nextPagePlayer, cellTopPlayerView);
		// After appending, the next cell stays visible while pages remain: with count 3, page 2
		// keeps it and page 3 hides it.
		if(count>activatePlayerPage){
			NGUITools.SetActive(nextPagePlayer.gameObject,true);
		}else{
			NGUITools.SetActive(nextPagePlayer.gameObject,false);
		}
	}
	
	/// <summary>
	/// Mirrors OnNextActivatePlayer, but works over clanTops and the alliance grid.
	/// </summary>
	private void OnNextActivateClan(){
		int count=StorageStruct.my.getPagePlayerTopsCount(size,StorageStruct.my.clanTops);
		if(activateClanPage<count){
			activateClanPage++;
		}else{
			NGUITools.SetActive(nextPageClan.gameObject,false);
			return;
		}
		if(activateClanPage<1){
			return;
		}
		int index=(activateClanPage-1)*size;
		appendList(gridClan,cellTopClan,StorageStruct.my.getPagePlayerTops(activateClanPage,size,StorageStruct.my.clanTops),typeof(CellTopClan),index, nextPageClan, cellTopClanView);
		if(count>activateClanPage){
			NGUITools.SetActive(nextPageClan.gameObject,true);
		}else{
			NGUITools.SetActive(nextPageClan.gameObject,false);
		}
	}
	
	//初始化排行榜end
	//-----------------------------------------------------------搜索联盟view start
	
	private void OnActivateSearch(bool isChecked){
		if(isChecked){
			initSearchACView();
		}
		if(searchACObj!=null){
			searchACObj.SetActive(isChecked);
		}
		initViewState();//重置整个状态
	}
	
	private void initSearchACView(){
		// Places the view 50 units below the wrapper and at z -1.
		Vector3 localP= new Vector3(0,-50,-1);
		searchACObj=UICSearchClan.preInitSearchClanView(boxWrapObj,prefableUISAC,localP);
		
		UICSearchClan uisc=searchACObj.GetComponent<UICSearchClan>();
		uisc.exceFunWhenClickOneClan=clickSearchedOneClan;
	}
	
	/// <summary>
	/// Clicking the player's own alliance does nothing; any other alliance is requested, and the
	/// reply is handled in handleNetwork.
	/// </summary>
	private void clickSearchedOneClan(object o){
		StAlliance oneAc=(StAlliance)o;
		if(StorageStruct.my.alliance.id!=oneAc.id){//不是本联盟
			Net.Client().viewAlliance(oneAc.id);
		}
	}
	
	
	//-----------------------------------------------------------搜索联盟view end
	//------------------------------------------------------------get排行榜的回调 start
	
	private void cellTopPlayerView(GameObject go,object obj){
		CellTopPlayer ctp=go.GetComponent<CellTopPlayer>();
		ctp.init(OnclickTopPlayer,(CocService.NTopUser)obj);
	}
	
	private void OnclickTopPlayer(object obj)
	{
		CellTopPlayer ctp=(CellTopPlayer)obj;
		var item = ctp.topUser;
		// A player in an alliance gets a visit popup with an alliance button, which receives
		// allianceId and routes it to clickVisitPepClan; a player without one gets no alliance
		// action.
		if (item.allianceId > 0)
		{
			UIPVisit.self.initVisitView (item.name, clickVisitTargetBtn, item.uid, clickVisitPepClan, item.allianceId);
		}
		else
		{
			UIPVisit.self.initVisitView (item.name, clickVisitTargetBtn, item.uid, null, null);
		}
	}
	
	private void clickVisitTargetBtn(object o){
		int uid = (int)o;
		// Visiting yourself is skipped. Otherwise this panel's clickCloseView is passed along so
		// the panel closes when the visit view opens.
		if (uid != StorageStruct.my.id)
		{
			UIDataUtil.goToVisitTargetView(uid, self.clickCloseView);
		}
	}
	
	private void cellTopClanView(GameObject go,object obj){
		CellTopClan ctp=go.GetComponent<CellTopClan>();
		ctp.init(OnclickTopClan,(CocService.NTopAlliance)obj);
	}
	
	private void OnclickTopClan(object obj)
	{
		CellTopClan ctp=(CellTopClan)obj;
		// Like clickSearchedOneClan, this ignores the player's own alliance.
		if(ctp.topCan.aid!=StorageStruct.my.alliance.id){//不是本联盟
			Net.Client().viewAlliance(ctp.topCan.aid);
		}
	}
	
	
	//-----------------------------------------排行榜回调结束
	
	
	private void visitOneClanView(StAlliance oneClanEntity){
		btnBackObj.SetActive(true);
		Vector3 localP= new Vector3(0,-50,-10);
		oneClanObj=UICOneClan.preInitOneClanView(boxWrapObj,prefableUIOAC, oneClanEntity,localP);
	}
	
	
	
	
	/**
	 * 访问玩家的回调
	 */
	public void clickVisitPepClan(object o)
	{
		int uid = (int)o;
		Net.Client().viewAlliance(uid);
	}
	
}
