/*
 * Runs the shop panel, which has a first page of category cells and a second page that lists one
 * category's items in a camera scroll list. initSelfView uses VW_Type to pick the opening page,
 * and category clicks fill the second page. A cell's buy callback either places a building, trap
 * or deco in the town, or sends a purchase request. The details of a pending purchase are kept in
 * fields until handleNetwork gets the matching response and applies the result.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CocService;
using Database;
using Toolkit;

public class UIPShop : UIPBase
{
	/// <summary>
	/// Set by the constructor, so it always points at the most recently created instance.
	/// </summary>
	public static UIPShop self;
	
	public UILabel title;
	public UILabel secLab_S;
	public UILabel secLab_J;
	public UILabel secLab_B;
	
	public GameObject btnBack;
	
	public GameObject firstPan;
	public GameObject secendPan;
	
	public GameObject firstPrefab;
	public GameObject firstWrap;
	
	public GameObject prefabOneShop;
	public GameObject secWap;
	
	
	public GameObject topLtObj;
	public GameObject botRtObj;
	
	/// <summary>
	/// Read by initSelfView: 1 opens builders/resources, 2 opens treasure, 3 opens shields, and any
	/// other value opens the first page.
	/// </summary>
	private int vw_tp = 0;
	/// <summary>
	/// The cell whose diamond purchase is in progress; its isCanClick is set back to true once an
	/// order id returns successfully.
	/// </summary>
	private CellShop2 buyDiaCell = null;
	/// <summary>
	/// Holds the resource name for diamond and resource-pack buys, but the shield ID as text for
	/// shield buys, which handleNetwork parses back to an int.
	/// </summary>
	private string buySomeStr = "Gold";
	/// <summary>
	/// Amount received by the current purchase; for shields it is a number of hours.
	/// </summary>
	private int buySomeGetVal = 0;
	private int costRMB = 0;
	/// <summary>
	/// Diamonds spent on the current purchase. It is zeroed on open and close so an earlier cost is
	/// not deducted again by a later response.
	/// </summary>
	private int cosDiaVal = 0;
	private int billingId = 0;
	
	public UIPShop()
	{
		self = this;
	}
	
	public int VW_Type{
		set{
			vw_tp = value;
		}
		get{
			return vw_tp;
		}
	}
	/// <summary>
	/// TID of the chosen billing package; some pay channels and the OnCharge record use it.
	/// </summary>
	private string CommodityUniqueId = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	/// <summary>
	/// Dispatches server responses by interface name, using the purchase fields that the buy
	/// methods filled before sending the request.
	/// </summary>
	public override void handleNetwork (NAbsPanel.OnNetWorkData netData)
	{
		base.handleNetwork (netData);
		string interfaceName = netData.interfaceName;
		switch (interfaceName) {
			case "onNewOrderBack":
				break;
			case "onGetNewOrderIdBack":
				UIPRequestLoading.self.closeRLoadView ();
				// When succ is negative, no pay call or charge record is made and buyDiaCell stays
				// unclickable.
				if (netData.succ >= 0) {
					int orderIdY = (int)netData.obj;
					switch (UIDataUtil.getChannelForPayMoney ()) {
						case "mi":
						case "360":
							ChannelMI.self.pay (orderIdY + "", costRMB);
							break;
						case "downjoy":
							ChannelDownjoy.self.pay (orderIdY + "", costRMB + "", string.Empty);
							break;
						case "91and":
							Channel91And.self.pay (orderIdY + "", 0);
							break;
						case "91ios":
							Channel91Ios.self.payForCoin (orderIdY + "", 0, CommodityUniqueId);
							break;
						case "ucAnd":
							ChannelUCAnd.self.pay (orderIdY + "");
							break;
						case "25pp":
							string diamondesStr = UIDataUtil.getDiamondesStr ();
							string phoneMsg = UIDataUtil.getRepleaseStr ("TID_BUY_RESOURCE_PACK_TEXT", buySomeGetVal + "", diamondesStr);
							// On this channel a confirm alert is shown instead of an SDK call,
							// with the order id passed as the callback parameter.
							UIPAlert.self.initView (string.Empty, phoneMsg, new CallbackWithParam (resureBuyDiaAgain), orderIdY + "", 0);
							break;
						case "inapppay":
							ChannelIapppay.self.pay (orderIdY + "", costRMB, (billingId - 54), 1);
							break;
						case "gfanAnd":
							string good = data.DTexts.getStrByTid (CommodityUniqueId);
							// This channel receives the price times ten: a costRMB of 6 is sent as
							// 60.
							ChannelGfanAnd.self.pay (orderIdY + "", good, costRMB * 10);
							break;
						case "nduoa":
							ChannelNduoa.self.pay (orderIdY, (billingId - 60), costRMB, 1);
							break;
					}
					// Recorded after every successful order id, including channels that no case
					// above matched.
					TaklingData.self.OnCharge (
			orderIdY + "",    //消费的订单ID
								   CommodityUniqueId,  //消费的商品id
								   costRMB,    //消费金额，以元为单位，兼容海外地区
			"CNY",    //币种
								   buySomeGetVal, //消费的虚拟币数量
			"miSDK" //支付渠道
			);

					if (buyDiaCell != null) {
						buyDiaCell.isCanClick = true;
					}
				}
				break;
			case "shopBuyDiamondBack":
				UIPRequestLoading.self.closeRLoadView ();
				// Applies buySomeGetVal to the resource named by buySomeStr, which buyDia set to
				// "Diamonds".
				UIDataUtil.changeResAndResetAllocation (buySomeStr, buySomeGetVal);
				UIDataUtil.noticeInfo ("TID_goumaichenggong", Color.green);
				clickCloseView ();
				break;
			case "shopBuyResourceBack":
				// Diamonds and the purchase record are only deducted when a cost was set, so a
				// zero cost skips both.
				if (cosDiaVal > 0) {
					UIDataUtil.getResAfterReCount ("Diamonds", -cosDiaVal);
					TaklingData.self.OnPurchase ("花费宝石购买商场资源", 1, cosDiaVal);
				}
				UIPRequestLoading.self.closeRLoadView ();
				UIPMyAnchor.self.initVisitSelfView ();
				UIDataUtil.noticeInfo ("TID_goumaichenggong", Color.green);
				UIDataUtil.changeResAndResetAllocation (buySomeStr, buySomeGetVal);
				clickCloseView ();
				break;
			case "shopBuyShieldBack":
				if (cosDiaVal > 0) {
					UIDataUtil.getResAfterReCount ("Diamonds", -cosDiaVal);

					// Clamping to zero first makes the bought time count from zero instead of
					// being reduced by a negative value: with TimeH 2 and shield -500, the result
					// is 0 + 7,200,000.
					if (StorageStruct.my.shield <= 0) {
						StorageStruct.my.shield = 0;
					}

					StorageStruct.my.shield += buySomeGetVal * 3600000L;
					if (StorageStruct.my.shields != null) {
						// buySomeStr was set by buyShield to the shield ID; int.Parse throws if it
						// is not numeric.
						int id = int.Parse (buySomeStr);
						foreach (NShield ns in StorageStruct.my.shields) {
							if (ns.shieldId == id) {
								// Only the first entry with a matching ID is stamped.
								ns.buyDate = DateEx.newDateLong (false);
								break;
							}
						}
					}

					TaklingData.self.OnPurchase ("花费宝石购买保护盾", 1, cosDiaVal);
					// Inside the cost check, so the panel closes only when a diamond cost was
					// recorded.
					clickCloseView ();
				
				}
				break;
		}
		
		// Runs after every response, including failed orders and unmatched interface names.
		UIPMyAnchor.self.initVisitSelfView ();
	}
	
	
	public override bool isAddScaleEffect ()
	{
		return false;
	}
	
	public override void operateWhenCloseView ()
	{
		base.operateWhenCloseView ();
		// Cleared so a late shield or resource response cannot deduct a previous cost.
		cosDiaVal = 0;
		btnBack.SetActive (false);
		this.hideCameraListView ();
	}
	
	private bool _isShowBack;
	
	/// <summary>
	/// Stays false on the "app" channel until appGetProductBack passes true; preInitTreaView sets
	/// it to true on any other channel.
	/// </summary>
	private bool _isCanShowBuyDiaView = false;
	public bool isCanShowBuyDiaView{
		set{
			_isCanShowBuyDiaView = value;
		}
		
		get{
			return _isCanShowBuyDiaView;
		}
	}
	
	public override void initSelfView ()
	{
		base.initSelfView ();
		// Pending purchase state is reset before the page is built, so nothing from a previous
		// visit carries over.
		cosDiaVal = 0;
		buyDiaCell = null;
		switch (this.VW_Type) {
		case 1:this.initResVW (false);
			break;
		case 2:this.preInitTreaView (false);
			break;
		case 3:this.initShieldView (false);
			break;
		default:this.initShopFirstView ();
			break;
		}
	}
	
	/// <summary>
	/// Returns the first first-page cell whose CellShop1 has the given TagType, or null if no cell
	/// matches.
	/// </summary>
	public GameObject getOneChirldInFirst (UIPShop.TagType type)
	{
		int childCount = this.firstWrap.transform.GetChildCount ();
		GameObject result = null;
		if (childCount > 0) {
			for (int i = 0; i < childCount; i++) {
				Transform child = this.firstWrap.transform.GetChild (i);
				CellShop1 component = child.GetComponent<CellShop1> ();
				if (component.curType == type) {
					result = child.gameObject;
					break;
				}
			}
		}
		return result;
	}
	
	private void addChildsToFirstWrap ()
	{
		UIGrid component = this.firstWrap.GetComponent<UIGrid> ();
		// Each element of the list is an int that cellOne maps to a category.
		ArrayList noneLstBy = UIDataUtil.getNoneLstBy (6, 0);
		this.resetList (component, this.firstPrefab, noneLstBy, typeof(CellShop1), new InitCellDelegate (this.cellOne));
		UIPGuide.self.setNextArrow ();
	}
	
	private void cellOne (GameObject obj, object data)
	{
		CellShop1 component = obj.GetComponent<CellShop1> ();
		int num = (int)data;
		// 1 is Army, 2 Res, 3 Def, 4 Deco and 5 Shield; any other value becomes Trea.
		switch (num) {
		case 2:component.initView (UIPShop.TagType.Res, new CallbackNoneParam (this.clickResClassBtn));
			break;
		case 4:component.initView (UIPShop.TagType.Deco, new CallbackNoneParam (this.clickDecoClassBtn));
			break;
		case 1:component.initView (UIPShop.TagType.Army, new CallbackNoneParam (this.clickArmyClassBtn));
			break;
		case 3:component.initView (UIPShop.TagType.Def, new CallbackNoneParam (this.clickDefClassBtn));
			break;
		case 5:component.initView (UIPShop.TagType.Shield, new CallbackNoneParam (this.clickShieldClassBtn));
			break;
		default:component.initView (UIPShop.TagType.Trea, new CallbackNoneParam (this.clickTreaClassBtn));
			break;
		}
	}
	
	private void resureBuyDiaAgain (object o)
	{
		
	}
	
	private void initShopFirstView ()
	{
		title.text = data.DTexts.getStrByTid ("TID_SHOP_TITLE");
		btnBack.SetActive (false);
		secendPan.SetActive (false);
		firstPan.SetActive (true);
		addChildsToFirstWrap ();
	}
	
	private void clickTreaClassBtn ()
	{
		preInitTreaView (true);
	}
	
	public void resetBuyDiaView ()
	{
		clickTreaClassBtn ();
	}
	
	public void appGetProductBack (bool bo)
	{
		// The flag is passed into preInitTreaView. On the "app" channel a false value shows the
		// loading view again, which the next line then closes.
		isCanShowBuyDiaView = bo;
		preInitTreaView (_isShowBack);
		UIPRequestLoading.self.closeRLoadView ();
	}
	
	private void preInitTreaView (bool bo)
	{
		// Kept in _isShowBack so that appGetProductBack can rebuild the view with the same
		// back-button state.
		_isShowBack = bo;
		string text = UIDataUtil.getChannelForPayMoney ();
		if (!isCanShowBuyDiaView) {
			isCanShowBuyDiaView = (text != "app");
		}
		if (isCanShowBuyDiaView) {
			initTreaClassView (bo);
		} else {
			UIPRequestLoading.self.initLoadingView ();
		}
	}
	
	private void initTreaClassView (bool bo)
	{
		// Billing packages start a new list at index 0. Resource packs are then appended from
		// index diaCount, so with 6 packages they fill slots 6 onward.
		ArrayList lstByChannel = data.DBillingPackages.getLstByChannel (SCfg.channel);
		title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_TREASURE");
		if (bo) {
			this.btnBack.SetActive (true);
		}
		initSecondView ();
		int diaCount = 0;
		this.initCameraListView ("Trea", lstByChannel, new InitCellCallDelegate (this.cellBuyDiaView), 0, false);
		diaCount = lstByChannel.Count;
		ArrayList allExceptDarkElixir = data.DResourcePacks.getAllExceptDarkElixir ();
		this.initCameraListView ("Trea", allExceptDarkElixir, new InitCellCallDelegate (this.cellBuyResView), diaCount, true);
	}
	
	private void cellBuyDiaView (GameObject obj, object o)
	{
		
		CellShop2 component = obj.GetComponent<CellShop2> ();
		component.uide.billingEntity = (BillingPackage)o;
		// curType marks the kind of cell: 0 billing, 1 resource pack, 2 building, 3 trap, 4 deco,
		// 5 shield.
		component.curType = 0;
		component.initThisView (new CallbackWithParam (this.buyDia));
	}
	
	/// <summary>
	/// Receives the CellShop2 itself, unlike buyRes, which receives the data entity. It copies the
	/// package's values into fields for handleNetwork, then chooses the request by channel. Order
	/// channels go through onGetNewOrderIdBack. The default case goes through shopBuyDiamondBack.
	/// On "app" no request is sent and the loading view opened here stays up.
	/// </summary>
	private void buyDia (object o)
	{
		UIPRequestLoading.self.initLoadingView ();
		this.buyDiaCell = (CellShop2)o;
		
		UISubstanceDataEntity uide = this.buyDiaCell.uide;
		this.buySomeStr = "Diamonds";
		this.buySomeGetVal = uide.billingEntity.Diamonds;
		this.costRMB = uide.billingEntity.USD;
		this.CommodityUniqueId = uide.billingEntity.TID;
		this.billingId = uide.billingEntity.ID;
		string text = UIDataUtil.getChannelForPayMoney ();
		string text2 = text;
		switch (text2) {
		case "mi":
		case "25pp":
		case "gfanAnd":
		case "downjoy":
		case "nduoa":
		case "inapppay":
			Net.Client ().newOrder (this.billingId + string.Empty);
			break;
		case "360":
		case "91and":
		case "ucAnd":
		case "91ios":
			Net.Client ().newOrder (string.Empty);
			break;
		case "app":
			break;
		default:
			Net.Client ().buyDiamond (uide.billingEntity.ID);
			break;
		}
	}
	
	private void cellBuyResView (GameObject obj, object o)
	{
		CellShop2 component = obj.GetComponent<CellShop2> ();
		component.uide.resPackEntity = (ResourcePack)o;
		component.curType = 1;
		component.initThisView (new CallbackWithParam (this.buyRes));
	}
	
	/// <summary>
	/// Cost and gain come from the "cost" and "valGet" keys of getMapResPackBuyVal. The casts throw
	/// if either key is missing or does not hold a boxed int.
	/// </summary>
	private void buyRes (object o)
	{
		UIPRequestLoading.self.initLoadingView ();
		UISubstanceDataEntity entity = (UISubstanceDataEntity)o;
		this.buySomeStr = entity.resPackEntity.Resource;
		Hashtable mapResPackBuyVal = entity.getMapResPackBuyVal ();
		this.buySomeGetVal = (int)mapResPackBuyVal ["valGet"];
		this.cosDiaVal = (int)mapResPackBuyVal ["cost"];
		Net.Client ().buyResource (entity.resPackEntity.ID, this.cosDiaVal, this.buySomeGetVal);
	}
	
	private void clickResClassBtn ()
	{
		initResVW (true);
	}
	
	private void initResVW (bool isRes)
	{
		// During the guide only the building whose id is the guide's ActionData is listed.
		// Otherwise builders are listed first, and the resource buildings are appended after them
		// only when opened from the category button.
		initSecondView ();
		if (UIDataUtil.isInNewGuid ()) {
			int actionData = UIDataUtil.getNewGuid ().ActionData;
			ArrayList arrayList = new ArrayList ();
			arrayList.Add (data.DBuildings.getById (actionData));
			this.initCameraListView ("ResBuild", arrayList, new InitCellCallDelegate (this.cellBuild), 0, false);
			UIPGuide.self.setNextArrow ();
		} else {
			ArrayList byBuildingClass = data.DBuildings.getByBuildingClass ("Worker", 1);
			int count = byBuildingClass.Count;
			this.initCameraListView ("ResBuild", byBuildingClass, new InitCellCallDelegate (this.cellBuild), 0, false);
			if (isRes) {
				title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_RESOURCE_BUILDINGS");
				this.btnBack.SetActive (true);
				byBuildingClass = data.DBuildings.getByBuildingClass ("Resource", 1);
				this.initCameraListView ("ResBuild", byBuildingClass, new InitCellCallDelegate (this.cellBuild), count, true);
			} else {
				title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_BUILDERS");
			}
		}
	}
	
	private void cellBuild (GameObject obj, object o)
	{
		CellShop2 component = obj.GetComponent<CellShop2> ();
		component.uide.bEntity = (Building)o;
		component.curType = 2;
		component.initThisView (new CallbackWithParam (this.buyBuild));
	}
	
	/// <summary>
	/// Moves emptyObj to the town centre and converts its local position to map coordinates. During
	/// the guide, certain newbie step values use fixed coordinates instead.
	/// </summary>
	private void buyBuild (object o)
	{
		Building building = (Building)o;
		SCfg.self.emptyObj.transform.position = STown.getCenterPoint ();
		Vector2 pos = Vector2.one;
		if (UIPGuide.self.isGuide ()) {
			int @newbie = StorageStruct.my.newbie;
			int num = @newbie;
			switch (num) {
			case 3:pos = new Vector2 (23f, 16f);
				break;
			case 13:pos = new Vector2 (20f, 25f);
				break;
			case 14:pos = new Vector2 (23f, 25f);
				break;
			case 15:pos = new Vector2 (18f, 22f);
				break;
			case 16:pos = new Vector2 (17f, 25f);
				break;
			case 17:pos = new Vector2 (26f, 25f);
				break;
			default:pos = STown.getByMapXy2 (SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
				break;
			}
		} else {
			pos = STown.getByMapXy2 (SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
		}
		STown.self.addBuild (building, pos);
	}
	
	private void clickDecoClassBtn ()
	{
		initSecondView ();
		title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_DECOS");
		this.btnBack.SetActive (true);
		// Decos are placed by addDeco with no position computed here.
		ArrayList all = data.DDecos.getAll ();
		this.initCameraListView ("Deco", all, new InitCellCallDelegate (this.cellDeco), 0, false);
	}
	
	private void cellDeco (GameObject obj, object o)
	{
		CellShop2 component = obj.GetComponent<CellShop2> ();
		component.uide.dEntity = (Deco)o;
		component.curType = 4;
		component.initThisView (new CallbackWithParam (this.buyDeco));
	}
	
	private void buyDeco (object o)
	{
		Deco deco = (Deco)o;
		STown.self.addDeco (deco);
	}
	
	private void clickArmyClassBtn ()
	{
		initSecondView ();
		title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_ARMY_BUILDINGS");
		this.btnBack.SetActive (true);
		if (UIDataUtil.isInNewGuid ()) {
			int actionData = UIDataUtil.getNewGuid ().ActionData;
			ArrayList arrayList = new ArrayList ();
			arrayList.Add (data.DBuildings.getById (actionData));
			this.initCameraListView ("ArmyBuild", arrayList, new InitCellCallDelegate (this.cellBuild), 0, false);
			UIPGuide.self.setNextArrow ();
		} else {
			ArrayList byBuildingClass = data.DBuildings.getByBuildingClass ("Army", 1);
			// This building, if present, is removed from the army list before display.
			Building byGidLvl = data.DBuildings.getByGidLvl (15, 1);
			bool flag = byBuildingClass.Contains (byGidLvl);
			if (flag) {
				byBuildingClass.Remove (byGidLvl);
			}
			this.initCameraListView ("ArmyBuild", byBuildingClass, new InitCellCallDelegate (this.cellBuild), 0, false);
		}
	}
	
	private void clickDefClassBtn ()
	{
		initSecondView ();
		title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_DEFENSE_BUILDINGS");
		this.btnBack.SetActive (true);
		if (UIDataUtil.isInNewGuid ()) {
			int actionData = UIDataUtil.getNewGuid ().ActionData;
			ArrayList arrayList = new ArrayList ();
			arrayList.Add (data.DBuildings.getById (actionData));
			this.initCameraListView ("DefBuild", arrayList, new InitCellCallDelegate (this.cellBuild), 0, false);
			UIPGuide.self.setNextArrow ();
		} else {
			// Walls, defenses and traps share one list. Each section is appended after the cells
			// already added: with 1 wall and 10 defenses, traps start at index 11.
			ArrayList byBuildingClass = data.DBuildings.getByBuildingClass ("Wall", 1);
			int count = byBuildingClass.Count;
			this.initCameraListView ("DefBuild", byBuildingClass, new InitCellCallDelegate (this.cellBuild), 0, false);
			byBuildingClass = data.DBuildings.getByBuildingClass ("Defense", 1);
			this.initCameraListView ("DefBuild", byBuildingClass, new InitCellCallDelegate (this.cellBuild), count, true);
			count += byBuildingClass.Count;
			byBuildingClass = data.DTraps.getAll ();
			this.initCameraListView ("DefBuild", byBuildingClass, new InitCellCallDelegate (this.cellTrap), count, true);
		}
	}
	
	private void cellTrap (GameObject obj, object o)
	{
		CellShop2 component = obj.GetComponent<CellShop2> ();
		component.uide.tEntity = (Trap)o;
		component.curType = 3;
		component.initThisView (new CallbackWithParam (this.buyTrap));
	}
	
	private void buyTrap (object o)
	{
		Trap trap = (Trap)o;
		// Uses the same town-centre conversion as buyBuild, but with no guide positions.
		SCfg.self.emptyObj.transform.position = STown.getCenterPoint ();
		Vector2 pos = STown.getByMapXy2 (SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
		STown.self.addTrap (trap, pos);
	}
	
	
	private void clickShieldClassBtn ()
	{
		initShieldView (true);
	}
	
	/// <summary>
	/// The back button is turned on only when the view was opened from the shield category cell.
	/// </summary>
	private void initShieldView (bool isClickShopShield)
	{
		initSecondView ();
		title.text = data.DTexts.getStrByTid ("TID_SHOP_CATEGORY_SHIELD");
		if (isClickShopShield) {
			this.btnBack.SetActive (true);
		}
		UIGrid component = this.secWap.GetComponent<UIGrid> ();
		ArrayList all = data.DShields.getAll ();
		this.initCameraListView ("Shield", all, new InitCellCallDelegate (this.cellShield), 0, false);
	}
	
	private void cellShield (GameObject obj, object o)
	{
		CellShop2 component = obj.GetComponent<CellShop2> ();
		component.uide.sEntity = (Shield)o;
		component.curType = 5;
		component.initThisView (new CallbackWithParam (this.buyShield));
	}
	
	private void buyShield (object o)
	{
		Shield shield = (Shield)o;
		// Set before the diamond check, so the cost stays in the field even when the purchase is
		// refused.
		cosDiaVal = shield.Diamonds;
		bool isBuy = UIDataUtil.isEnoughResourse ("Diamonds", cosDiaVal);
		if (isBuy) {
			// Stored for shopBuyShieldBack, which parses the ID and converts the hours to
			// milliseconds.
			buySomeStr = shield.ID + string.Empty;
			buySomeGetVal = shield.TimeH;
			Net.Client ().buyShield (shield.ID, cosDiaVal);
		} else {
			UIDataUtil.noticeInfo ("TID_POPUP_NOT_ENOUGH_DIAMONDS_TITLE", Color.red);
		}
	}
	
	/// <summary>
	/// Searches only active CellShop2 children of the current scroll table and returns the first
	/// whose local id matches. It returns null when there is no table or no match.
	/// </summary>
	public GameObject getOneChirldInSecond (int localId)
	{
		UITable uITableInOffset = UIRootCameraScroll.self.getUITableInOffset ("UITableView", typeof(CellShop2));
		if (uITableInOffset == null) {
			return null;
		}
		Transform transform = uITableInOffset.transform;
		int childCount = transform.GetChildCount ();
		GameObject result = null;
		if (childCount > 0) {
			for (int i = 0; i < childCount; i++) {
				Transform child = transform.GetChild (i);
				if (child.gameObject.activeSelf) {
					CellShop2 component = child.GetComponent<CellShop2> ();
					if (component.uide.getLocalIdByObject () == localId) {
						result = child.gameObject;
						break;
					}
				}
			}
		}
		return result;
	}
	
	private void initSecondView ()
	{
		// Refreshes the gold, diamond and elixir labels from StorageStruct.my, then swaps to the
		// second panel.
		secLab_J.text = StorageStruct.my.gold + string.Empty;
		secLab_B.text = StorageStruct.my.diamond + string.Empty;
		secLab_S.text = StorageStruct.my.elixir + string.Empty;
		firstPan.SetActive (false);
		secendPan.SetActive (true);
	}
	
	/// <summary>
	/// Rebuilds the first page and hides the scroll list of the second.
	/// </summary>
	private void clickBackTo ()
	{
		initShopFirstView ();
		hideCameraListView ();
	}
	
	/// <summary>
	/// When isAppend is false, a new scroll view is built from list. When it is true, list is added
	/// after the len cells already in the current table.
	/// </summary>
	private void initCameraListView (string tableOrder, ArrayList list, InitCellCallDelegate callBack, int len = 0, bool isAppend = false)
	{
		Vector4 vector = new Vector4 (920f, 450f, 0f, 20f);
		Type typeFromHandle = typeof(CellShop2);
		if (isAppend) {
			UIRootCameraScroll.self.appendListToCurTableCell (this.prefabOneShop, list, typeFromHandle, len, callBack);
		} else {
			UIRootCameraScroll.self.initCScrollXView (vector, list, this.prefabOneShop, typeFromHandle, this.topLtObj, this.botRtObj, SCfg.self.uiCamera, callBack, string.Empty);
		}
	}
	
	private void hideCameraListView ()
	{
		UIRootCameraScroll.self.hideCurView ();
	}
	
	/// <summary>
	/// Category of a first-page cell; cellOne assigns one to each cell and getOneChirldInFirst
	/// searches by it.
	/// </summary>
	public enum TagType
	{
		Trea,
		Deco,
		Army,
		Def,
		Res,
		Shield
	}
}
