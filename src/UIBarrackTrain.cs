using UnityEngine;
using System.Collections;

/// <summary>
/// Troop training panel of a barrack, the troop twin of UICreateSpell. The top shows this barrack's
/// queue with its total time and finish-now price, the middle the troops it can train (a tap adds
/// one, a hold adds more and more), the bottom the troops owned against all housing.
/// A barrack queues at most its UnitProduction in housing space.
/// </summary>
public class UIBarrackTrain : UIPBase
{
	public static UIBarrackTrain self = null;

	private int finishTrainNowInt										= 0;//完成训练的钻石数
	private CellTrainingArmy firstTrainingArmy					        = null;//记录第一个正在训练队列的类，用来更新时间显示
	private SBarrack _sbarrack											= null;
	private bool isChangeMidAndBot							            = true;//当前view是否需要刷新中下部分
	private ArrayList canLst											= null;//可训练的兵种
	private int queuedNum												= -1;//上次刷新时队列中的兵数
	private int heldNum													= 0;//按住时已加入队列、还未发请求的兵数

	public GameObject topObj											= null;//顶部东西
	public GameObject finishBtn										    = null;//立即完成按钮
	public GameObject trainTopGrid										= null;//正在训练的UI父节点
	public GameObject prefableTraining									= null;//正在训练的UI子类
	public GameObject btnBack											= null;//返回按钮
	public GameObject closeBtnObj										= null;//关闭按钮

	public GameObject prefableOwn										= null;//已有兵种的UI子类
	public GameObject ownGrid											= null;//已有兵种的UI父节点
	public GameObject prefableCreate									= null;//训练兵种的UI子类
	public GameObject createGrid										= null;//训练兵种的UI父节点

	public UILabel creatTit											    = null;//标题
	public UILabel botMS												= null;//提示
	public UILabel full1Lbl											    = null;//兵营满提示1
	public UILabel full2Lbl											    = null;//兵营满提示2
	public UILabel hasMS												= null;//已有兵种提示

	public UILabel totalTime											= null;
	public UILabel finishTrain											= null;
	public UILabel totalTimeVal										    = null;
	public UILabel finishBtnLab										    = null;

	public UISlicedSprite botSSpr										= null;//背景底色

	public GameObject prefableUIC										= null;//兵种详情UI
	private GameObject armyInfo		    							    = null;

	private string trainLimit 											= string.Empty;//训练兵数时，左侧的提示

	public UIBarrackTrain(){
		self = this;
	}

	public override void initSelfView() {
		base.initSelfView();
		_sbarrack = uide == null ? null : uide.sfObject as SBarrack;
		if (_sbarrack == null || _sbarrack._uade == null || _sbarrack._uade.StCF == null) {
			clickCloseView();
			return;
		}
		uade = _sbarrack._uade;

		// The barrack's timer calls back into this panel only while it is shown.
		_sbarrack.isShowSBarUI = true;

		setArmyInfoState(false);

		finishTrainNowInt = 0;
		heldNum = 0;
		queuedNum = -1;
		isChangeMidAndBot = true;
		this.trainLimit = data.DTexts.getStrByTid("TID_POPUP_TRAIN_TITLE");
		canLst = null;

		midView();
		refreshTrainView();
	}

	public override void operateWhenCloseView()
	{
		base.operateWhenCloseView();
		setArmyInfoState(false);
		if (_sbarrack != null) {
			_sbarrack.isShowSBarUI = false;
		}
	}

	private int barrackId {
		get { return uade.StCF.userBuildingId; }
	}

	/// <summary>
	/// Housing space queued in this barrack.
	/// </summary>
	private int queuedSpace {
		get { return StorageStruct.my.getTrainingArmySpaceByUserBuildingId(barrackId); }
	}

	private void refreshTrainView(object o = null)
	{
		// Hands the barrack's timer this panel's refresh; the barrack keeps a single timer.
		_sbarrack.initTrainingCharateInvoke(new CallbackWithParam(refreshTrainView), null);

		if (o is bool) {
			isChangeMidAndBot = (bool)o;
		}
		// A troop that finished or left the queue changes what may be trained and what is owned.
		int num = 0;
		foreach (StCharacterFactoryItem item in uade.StCF.items) {
			num += item.num;
		}
		if (num != queuedNum) {
			queuedNum = num;
			isChangeMidAndBot = true;
		}

		if (isChangeMidAndBot) {
			refreshMidView();
			botView();
			isChangeMidAndBot = false;
		}

		topView();
	}

	private void topView()
	{
		//"训练限制：10/20"
		creatTit.text = UIDataUtil.getRepleaseStr(trainLimit, queuedSpace + "/" + uide.bEntity.UnitProduction);

		firstTrainingArmy = null;
		if (uade.StCF.items.Count == 0) {
			_sbarrack.cancelTrainingCharateInvoke();
			topObj.SetActive(false);
			return;
		}

		finishTrain.text = data.DTexts.getStrByTid("TID_FINISH_TRAINING");
		totalTime.text = data.DTexts.getStrByTid("TID_TOTAL_TRAINING_TIME");

		invokeTrainTopView();
	}

	private void invokeTrainTopView()
	{
		topObj.SetActive(true);

		//"总训练时间：01:08:40"
		long jiange = Toolkit.DateEx.newDateLong(false) - uade.StCF.cooldown;
		long all = StorageStruct.my.getTrainingArmyTimesByUserBuildingId(barrackId);
		all = all / uide.getSpeedMultiple();
		all = all - jiange;
		totalTimeVal.text = UIDataUtil.getTimeStrMS(all, false);
		finishTrainNowInt = (int) UIDataUtil.getDiamondsCostByTime(all);

		finishBtnLab.text = finishTrainNowInt + string.Empty;

		UIGrid grid = this.trainTopGrid.GetComponent<UIGrid>();
		resetList(grid, prefableTraining, uade.StCF.items, typeof(CellTrainingArmy), trainingArmyView);

		if (this.firstTrainingArmy != null) {
			firstTrainingArmy.changeTime();
		}
	}

	private void trainingArmyView(GameObject obj, object o)
	{
		CellTrainingArmy ct = obj.GetComponent<CellTrainingArmy>();
		StCharacterFactoryItem item = (StCharacterFactoryItem) o;
		ct.uide 				= uide;
		ct.uade.StCF			= uade.StCF;
		ct.uade.curStCFItem		= item;
		ct.begTime 			    = uade.StCF.cooldown;

		// Only the head of the queue trains, and only while the housing can take one more of it.
		bool isTraining = (item == (StCharacterFactoryItem) uade.StCF.items[0]);
		if (isTraining) {
			firstTrainingArmy = ct;
			int useSpace = StorageStruct.my.getOwnCharacetersSpace() + ct.uade.Army.HousingSpace;
			isTraining = StorageStruct.my.getTroopHouseAllSpace() >= useSpace;
		}

		ct.initView(isTraining, clickCancelTrainingArmy);
	}

	private void clickCancelTrainingArmy(object o)
	{
		UIArmsDataEntity one = (UIArmsDataEntity) o;
		one.clickReduceArmy(refreshTrainView);
	}

	//立即完成训练
	private void clickTrainTopFinishBtn()
	{
		bool isOk = UIDataUtil.isEnoughResourse("Diamonds", finishTrainNowInt);

		if (isOk) {
			// Finished troops walk out of the barrack to their camp.
			bool isPutUp = uade.fastTrainArmys(new CallbackWithParam(_sbarrack.finishedTrainCharate));
			if (isPutUp) {
				int tmpPutUp = UIDataUtil.getResAfterReCount("Diamonds", -finishTrainNowInt);
				Net.Client().fastBuildCharacter(barrackId, finishTrainNowInt, tmpPutUp);

				isChangeMidAndBot = true;
				refreshTrainView();

				TaklingData.self.OnPurchase("花费宝石立即完成训练兵", 1, finishTrainNowInt);
			}
		}
		else {
			isReShowMainBot = false;//防止底部和topbar被调用
			clickCloseView();
			UIDataUtil.costMoneyBuyDiaAlertView(uide);
		}
	}

	/**新手引导用: 训练列表中某兵种的格子*/
	public GameObject getChildObjectInMid(int id) {
		CellBarrackArmy cell = getCellInMid(id);
		return cell == null ? null : cell.gameObject;
	}

	/// <summary>
	/// The middle cell that shows the troop row id, or null.
	/// </summary>
	public CellBarrackArmy getCellInMid(int id) {
		int maxChild = createGrid.transform.GetChildCount();
		for (int i = 0; i < maxChild; i++) {
			CellBarrackArmy cell = createGrid.transform.GetChild(i).GetComponent<CellBarrackArmy>();
			if (cell != null && cell.uade.Army != null && id == cell.uade.Army.ID) {
				return cell;
			}
		}
		return null;
	}

	private bool canTrain(Database.Character one, int num) {
		return queuedSpace + one.HousingSpace * num <= uide.bEntity.UnitProduction;
	}

	/**刷新兵种训练界面*/
	private void refreshMidView() {
		foreach (Database.Character one in canLst) {
			CellBarrackArmy cell = getCellInMid(one.ID);
			if (cell != null) {
				bool isCanTrain = canTrain(one, 1) && UIDataUtil.isEnoughResourse(one.TrainingResource, one.TrainingCost);
				// 2 means it can be trained, 3 that the queue or the resources are short.
				if (cell.isEnough != isCanTrain) {
					cell.curViewType = isCanTrain ? 2 : 3;
					cell.refreshView();
					cell.isEnough = isCanTrain;
				}
			}
		}

		midDownView();
	}

	private void midView()
	{
		canLst = StorageStruct.my.getBarrckCanTrain(uide.stbEnt.id);
		ArrayList cannotLst = StorageStruct.my.getBarrckCanNotTrain(uide.stbEnt.id);

		UIGrid grid = createGrid.GetComponent<UIGrid>();
		resetList(grid, prefableCreate, canLst, typeof(CellBarrackArmy), canTrainArmyView);
		// Locked troops follow the trainable ones.
		appendList(grid, prefableCreate, cannotLst, typeof(CellBarrackArmy), canLst.Count, notTrainArmyView);

		midDownView();
	}

	/**已有兵种界面*/
	private void midDownView() {
		string tmpInside = data.DTexts.getStrByTid("TID_UNIT_STORAGE_CAPACITY_ALL");
		int used = StorageStruct.my.getOwnCharacetersSpace();
		int all = StorageStruct.my.getTroopHouseAllSpace();
		hasMS.text = UIDataUtil.getRepleaseStr(tmpInside, used + "/" + all);

		UIGrid grid = ownGrid.GetComponent<UIGrid>();
		resetList(grid, prefableOwn, StorageStruct.my.characters, typeof(CellOwnArmy), ownArmyView);

		// One slot per troop kind; empty placeholders fill those not owned.
		int now = StorageStruct.my.characters.Count;
		ArrayList lst = UIDataUtil.getNoneLstBy(data.DCharacters.getKindNum(), now);
		appendList(grid, prefableOwn, lst, typeof(CellOwnArmy), now, notOwnArmyView);
	}

	/**可以训练的兵种*/
	private void canTrainArmyView(GameObject obj, object o)
	{
		CellBarrackArmy cell = obj.GetComponent<CellBarrackArmy>();
		cell.uade.Army = (Database.Character) o;
		cell.uade.StCF = uade.StCF;

		int view = canTrain(cell.uade.Army, 1) ? 2 : 3;
		cell.initView(view, clickTrainArmy, armyInfoView, putDownTrainArmy, upTrainArmy);
	}

	/// <summary>
	/// Puts num troops into the queue here, charging their resources. False when the barrack queue
	/// has no room or the resources are short (nothing changes then).
	/// </summary>
	private bool addToQueue(CellBarrackArmy cell, int num) {
		Database.Character one = cell.uade.Army;
		if (!canTrain(one, num) || !UIDataUtil.isEnoughResourse(one.TrainingResource, one.TrainingCost * num)) {
			return false;
		}
		return cell.uade.trainingNewArmyChangeLocal(num);
	}

	/**点一下: 放入一个兵到训练队列*/
	private void clickTrainArmy(object o)
	{
		CellBarrackArmy cell = (CellBarrackArmy) o;
		// A full queue does nothing; short resources offer to buy them with gems.
		if (!canTrain(cell.uade.Army, 1)) {
			return;
		}
		if (addToQueue(cell, 1)) {
			cell.uade.sendRequstWhenTrainingNewArmys(1, false);
			isChangeMidAndBot = true;
			refreshTrainView();
		} else {
			UIDataUtil.costDiaBuyResView(cell.uade, refreshTrainView);
		}
	}

	/**按住: 每次加入当前步数的兵, 松开时一起发请求*/
	private object putDownTrainArmy(object o)
	{
		CellBarrackArmy cell = (CellBarrackArmy) o;
		bool isPutUp = addToQueue(cell, cell.addNum);
		if (isPutUp) {
			heldNum += cell.addNum;
			isChangeMidAndBot = true;
			refreshTrainView();
		}
		return isPutUp;
	}

	private void upTrainArmy(object o)
	{
		CellBarrackArmy cell = (CellBarrackArmy) o;
		if (heldNum > 0) {
			cell.uade.sendRequstWhenTrainingNewArmys(heldNum, false);
			heldNum = 0;
		}
	}

	/**还不能训练的兵种*/
	private void notTrainArmyView(GameObject obj, object o)
	{
		CellBarrackArmy cell = obj.GetComponent<CellBarrackArmy>();
		cell.uade.Army = (Database.Character) o;
		cell.initView(1, clickNotTrainArmy, armyInfoView);
	}

	/**兵营等级不够*/
	private void clickNotTrainArmy(object o)
	{
		CellBarrackArmy cell = (CellBarrackArmy) o;
		string notEnoughLvl = data.DTexts.getStrByTid("TID_REQUIRED_BARRACK_LEVEL");
		notEnoughLvl = UIDataUtil.getRepleaseStr(notEnoughLvl, cell.uade.Army.BarrackLevel);
		SCfg.self.hudtxt.Add(notEnoughLvl, Color.red, 1);
	}

	private void ownArmyView(GameObject obj, object o)
	{
		CellOwnArmy cell = obj.GetComponent<CellOwnArmy>();
		cell.uade.StCh = (StCharacter) o;
		cell.lessenView = true;
		cell.initView(0);
	}

	private void notOwnArmyView(GameObject obj, object o)
	{
		CellOwnArmy cell = obj.GetComponent<CellOwnArmy>();
		cell.lessenView = true;
		cell.initView(1);
	}

	/// <summary>
	/// Bottom line: with all housing full, training stops and says so; otherwise the cancel refund
	/// rate while troops are queued, or a tip.
	/// </summary>
	private void botView()
	{
		bool isShowMS = StorageStruct.my.getTroopHouseRemainSpace() > 0;
		this.botMS.gameObject.SetActive(isShowMS);

		full1Lbl.gameObject.SetActive(!isShowMS);
		full2Lbl.gameObject.SetActive(!isShowMS);

		if (isShowMS) {
			botSSpr.color = Utl.newColor(150, 195, 214);
			string tmp = string.Empty;
			if (uade.StCF.items.Count > 0) {
				tmp = data.DTexts.getStrByTid("TID_CANCLE_TROOP_INFO");
				int val = UIDataUtil.getRateByCancel(UIDataUtil.DataType.Army);
				tmp = UIDataUtil.getRepleaseStr(tmp, val);
			}
			else {
				tmp = data.DTexts.getStrByTid("TID_TIP_BARRACK");
			}
			botMS.text = tmp;
		}
		else {
			full1Lbl.text = data.DTexts.getStrByTid("TID_TRAIN_ALL_HOUSINGS_FULL");
			full2Lbl.text = data.DTexts.getStrByTid("TID_TRAIN_ALL_HOUSINGS_FULL_INFO");
			botSSpr.color = Color.red;
		}
	}

	/**详情界面*/
	private void setArmyInfoState(bool bo)
	{
		creatTit.gameObject.SetActive(!bo);
		btnBack.SetActive(bo);

		if (armyInfo != null) {
			armyInfo.SetActive(bo);
		}
	}

	private void armyInfoView(object o)
	{
		setArmyInfoState(true);

		UIArmsDataEntity ctu = (UIArmsDataEntity) o;
		Vector3 vt1 = new Vector3(0, -35, -30);
		armyInfo = UICCharacter.preInitOneClanView(boxWrapObj, prefableUIC, ctu, vt1);
	}

	private void clickBackTo() {
		setArmyInfoState(false);
	}
}
