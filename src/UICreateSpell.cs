/*
 * Runs the spell forge popup: a top strip for the training queue with a countdown and a finish-now
 * cost in diamonds, a middle grid of spells that can and cannot be made, a row of owned spells,
 * and a bottom hint. initSelfView binds to the forge's SSpell_Forge, hands refreshCreateSpellView
 * to it as a callback and calls midView before the first refresh, which leaves canLst filled for
 * refreshMidView. refreshCreateSpellView is the one refresh path: it starts the forge's timer when
 * there is none, rebuilds the middle and bottom only when isChangeMidAndBot is set, and always
 * redraws the top. Clicks on make, cancel and finish change the queue through the forge's data
 * entity, then call the same refresh.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 界面逻辑是新兵种界面
/// </summary>
public class UICreateSpell : UIPBase
{
	/// <summary>
	/// Each new instance overwrites this, so it points to the most recently constructed popup.
	/// </summary>
	public static UICreateSpell self = null;
	
	/// <summary>
	/// Recomputed on each top redraw from the remaining time; clickTrainTopFinishBtn both checks
	/// and charges this amount.
	/// </summary>
	private int finishTrainNowInt										= 0;//完成训练的钻石数
	private CellTrainingArmy firstTrainingArmy					        = null;//记录第一个正在训练队列的类，用来更新时间显示
	private SSpell_Forge _sspellForge									= null;
	/// <summary>
	/// Set true by clicks and by a bool passed to refreshCreateSpellView, and cleared after the
	/// middle and bottom are rebuilt, so timer ticks redraw only the top.
	/// </summary>
	private bool isChangeMidAndBot							            = true;//当前view是否需要刷新中下部分
	/// <summary>
	/// Filled in midView and read by refreshMidView, so midView must have run before any refresh.
	/// </summary>
	private ArrayList canLst											= null;//可生产的兵种

    public GameObject topObj											= null;//顶部东西
	public GameObject finishBtn										    = null;//立即完成按钮
	public GameObject trainTopGrid										= null;//正在训练的UI父节点
	public GameObject prefableTraining									= null;//正在训练的UI子类
	public GameObject btnBack											= null;//返回按钮
	
	public GameObject prefableOwn										= null;//已有兵种的UI子类
	public GameObject ownGrid											= null;//已有兵种的UI父节点
	public GameObject prefableCreate									= null;//生产兵种的UI子类
	public GameObject createGrid										= null;//生产兵种的UI父节点
	
	public UILabel creatTit											    = null;//标题
	public UILabel botMS												= null;//提示
	public UILabel full1Lbl											    = null;//完整训练提示1
	public UILabel full2Lbl											    = null;//完整训练提示2
	public UILabel hasMS												= null;//已有兵种提示
	
	public UILabel totalTime											= null;
	public UILabel finishTrain											= null;
	public UILabel totalTimeVal										    = null;
	public UILabel finishBtnLab										    = null;
	
	public UISlicedSprite botSSpr										= null;//背景底色
	
	public GameObject prefableUIC										= null;//生产兵种和经验药水详情UI
	private GameObject spellInfo		    						    = null;
	
	private string trainLimit 											= string.Empty;//训练兵数时，左侧的提示
	
	public UICreateSpell(){
		self = this;
	}
	
	public override void initSelfView() {
		base.initSelfView();
		// Unlike UIBuiding, the base setup runs before this check.
		if (uide == null || uide.sfObject == null) {
			clickCloseView();
			return;
		}
		
		_sspellForge = (SSpell_Forge) uide.sfObject;
		uade = _sspellForge._uade;

		//默认每次都显示最新的数据
		_sspellForge.isShowUI = true;
		// The forge calls back into refreshCreateSpellView while isShowUI is true;
		// operateWhenCloseView sets the flag back to false.
		_sspellForge.exceUIFun = refreshCreateSpellView;

		//详情界面默认不显示
		setSpellInfoState(false);
		
		finishTrainNowInt = 0;
		isChangeMidAndBot = true;
		this.trainLimit = data.DTexts.getStrByTid("TID_POPUP_FORGE_TITLE");
		canLst = null;
		
		midView();
		refreshCreateSpellView();
	}
	
	public override void operateWhenCloseView()
    {
		base.operateWhenCloseView();
		setSpellInfoState(false);
		//不显示UI 
		_sspellForge.isShowUI = false;
	}

	private void refreshCreateSpellView(object o = null)
    {
        // Restarts the forge's repeating timer with this method as its callback, passing o on, so
        // each tick comes back here.
        if (!_sspellForge.isHasTimer)
        {
            //每次训练队列有变化时，都激活一次
            _sspellForge.initMakingSpellInvoke(new CallbackWithParam(refreshCreateSpellView), o);
        }

        // Only a bool argument changes the flag; null or any other object leaves it as it was.
        if (o is bool)
        {
            isChangeMidAndBot = (bool)o;
        }
		
		if (isChangeMidAndBot) {
			refreshMidView();
			botView();
			isChangeMidAndBot = false;
		}
		
		topView();
	}
	
	private void setTrainTopState(bool bo)
    {
		finishBtn.SetActive(bo);
		finishTrain.gameObject.SetActive(bo);
		totalTime.gameObject.SetActive(bo);
		totalTimeVal.gameObject.SetActive(bo);
	}

	private void topView()
    {
		//"训练限制：10/225"
		int usingSpells = StorageStruct.my.getUsingSpellAllSpace();
		int townHaveUnits = uide.bEntity.UnitProduction;
		creatTit.text = UIDataUtil.getRepleaseStr(trainLimit, usingSpells + "/" + townHaveUnits);
		
		firstTrainingArmy = null;
		// With an empty queue the timer is cancelled and the top strip is hidden, so the finish
		// button and countdown are not drawn.
		if (uade.StSF.items.Count == 0) {
			_sspellForge.cancelMakingSpellInvoke();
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
		long tmp = Toolkit.DateEx.newDateLong(false);
		long tmp2 = uade.StSF.cooldown;
		long jiange = tmp - tmp2;
		long all = StorageStruct.my.getMakingSpellTimes();
		all = all / uide.getSpeedMultiple();
		all = all - jiange;
		totalTimeVal.text = UIDataUtil.getTimeStrMS(all, false);
		finishTrainNowInt = (int) UIDataUtil.getDiamondsCostByTime(all);
		
		finishBtnLab.text = finishTrainNowInt + string.Empty;
		
		UIGrid grid = this.trainTopGrid.GetComponent<UIGrid>();
		// Rebuilding the queue cells sets firstTrainingArmy through trainingArmyView, which is why
		// topView clears it before this call.
		resetList(grid, prefableTraining, uade.StSF.items, typeof(CellTrainingArmy), trainingArmyView);

		if (this.firstTrainingArmy != null) {
			firstTrainingArmy.changeTime();
		}
	}

	private void trainingArmyView(GameObject obj, object o)
    {
		CellTrainingArmy ct = obj.GetComponent<CellTrainingArmy>();
        StSpellFactory stSF = (StSpellFactory) o;
		ct.uide 				= uide;
		ct.uade.StSFItem		= stSF;
		ct.uade.StSF			= uade.StSF;
		ct.begTime 			    = uade.StSF.cooldown;
		
		// Only the cell for the first queue item can get the finish button.
		StSpellFactory ssf = (StSpellFactory) uade.StSF.items[0];
		bool isShowFinishBtn = (ssf == stSF);
		if(isShowFinishBtn) {
			firstTrainingArmy = ct;
			//正在训练的兵种，住房根本够了，也允许训练
			int needSpace = uide.bEntity.HousingSpace;
			int useSpace = StorageStruct.my.getOwnSpellsSpaces();
			useSpace += ct.uade.SpellOne.HousingSpace;
			
			// The button shows only when the forge's housing holds owned spells plus this one,
			// e.g. housing 10, owned 8, spell 2 gives 10 ≥ 10 (shown); with a spell of 3 it is
			// hidden.
			isShowFinishBtn = (needSpace >= useSpace);
		}
		
		ct.initView(isShowFinishBtn, clickCancelTrainingArmy);
	}
	
	private void clickCancelTrainingArmy(object o)
    {
        UIArmsDataEntity uade = (UIArmsDataEntity) o;
		uade.clickReduceArmy(refreshCreateSpellView);
	}

	//正在训练显示
	private void clickTrainTopFinishBtn()
    {
		// When the diamonds are short, the popup closes and the diamond purchase popup opens
		// instead.
		bool isOk = UIDataUtil.isEnoughResourse("Diamonds", finishTrainNowInt);
		
		if(isOk) {
			bool isPutUp = uade.fastTrainArmys(null);
            if (isPutUp)
            {
                // The diamond total after spending finishTrainNowInt is sent to the server along
                // with the cost.
                int tmpPutUp = UIDataUtil.getResAfterReCount("Diamonds", -finishTrainNowInt);
                Net.Client().fastBuildSpell(finishTrainNowInt, tmpPutUp);

                isChangeMidAndBot = true;
                refreshCreateSpellView();

                //收集花费钻石完成
                TaklingData.self.OnPurchase("花费宝石立即完成生产药水", 
					1, finishTrainNowInt);
            }
		}
		else {
			isReShowMainBot = false;//防止底部和topbar被调用
			clickCloseView();
			UIDataUtil.costMoneyBuyDiaAlertView(uide);
		}
	}
	
	/**兵种生产界面统一调用
	 * sid 具体兵种
	 * */
	public CellBarrackArmy getCellInMid(int sid) {
		// Linear search of the middle grid's children by spell ID; returns null when no cell has
		// that spell.
		CellBarrackArmy cellBarrack = null;
		int maxChild = createGrid.transform.GetChildCount();
		for(int i = 0; i < maxChild; i++) {
			Transform node = createGrid.transform.GetChild(i);
			CellBarrackArmy cell = node.GetComponent<CellBarrackArmy>();
			
			if(cell != null && sid == cell.uade.SpellOne.ID) {
				cellBarrack = cell;
				break;
			}
			
		}
		
		return cellBarrack;
	}
	
	/**刷新兵种生产界面*/
	private void refreshMidView() {
		int usingSpells = StorageStruct.my.getUsingSpellAllSpace();
		int townHaveUnits = uide.bEntity.UnitProduction;
		// Training is possible only while the space used by spells is below the forge's
		// UnitProduction.
		bool isCanTrain = usingSpells < townHaveUnits;
		
		foreach(Database.Spell one in canLst) {
			CellBarrackArmy cell = getCellInMid(one.ID);
			if(cell != null) {
				if(isCanTrain) {
					// isCanTrain carries across iterations, so once one spell fails the resource
					// check, every later spell in canLst is marked unable as well.
					isCanTrain = UIDataUtil.isEnoughResourse(one.TrainingResource, one.TrainingCost);
				}
				
				// A cell is redrawn only when its state changes: view 2 when it can be trained, 3
				// when it cannot.
				if(cell.isEnough != isCanTrain) {
					cell.curViewType = 2;
					if(!isCanTrain) {
						cell.curViewType = 3; //3是资源不足
					}
					
					cell.refreshView();
					cell.isEnough = isCanTrain;
				}
			}
		}
		
		midDownView();
	}
	
	/************************\
	*兵种生产界面
	*
	\************************/
	private void midView()
    {
		canLst = StorageStruct.my.getCanMakeSpell();
		ArrayList cannotLst = StorageStruct.my.getCanNotMakeSpell();

		UIGrid grid = createGrid.GetComponent<UIGrid>();
		resetList(grid, prefableCreate, canLst, typeof(CellBarrackArmy), canMakeSpellView);

		int canLstCnt = canLst.Count;
		// The cells for spells that cannot be made are appended after the makeable ones, starting
		// at index canLst.Count.
		appendList(grid, prefableCreate, cannotLst, typeof(CellBarrackArmy), canLstCnt, notMakeSpellView);

		midDownView();
	}
	
	/**已有咒语界面*/
	private void midDownView() {
		//"法术容量："
		string tmpInside = data.DTexts.getStrByTid("TID_SPELLS_INSIDE");
		int usingSpell = StorageStruct.my.getOwnSpellsSpaces();
		int townSpell = uide.bEntity.HousingSpace;
		tmpInside = UIDataUtil.getRepleaseStr(tmpInside, usingSpell);
		tmpInside = UIDataUtil.getRepleaseStr(tmpInside, townSpell);
		hasMS.text = tmpInside;
		
		UIGrid grid = ownGrid.GetComponent<UIGrid>();
		resetList(grid, prefableOwn, StorageStruct.my.spells, typeof(CellOwnArmy), ownSpellView);

		// The owned row always shows 7 slots; getNoneLstBy's result is appended after the owned
		// spells as cells with no spell data.
		int need = 7;
		int now = StorageStruct.my.spells.Count;
		ArrayList lst = UIDataUtil.getNoneLstBy(need, now);
		appendList(grid, prefableOwn, lst, typeof(CellOwnArmy), now, notOwnSpellView);
	}

	/**可以造的兵种*/
	private void canMakeSpellView(GameObject obj, object o)
    {
		CellBarrackArmy cell = obj.GetComponent<CellBarrackArmy>();
		cell.uade.SpellOne = (Database.Spell) o;
		cell.uade.StSF = uade.StSF;

		// Uses HousingSpace here, while clickMakeSpell and refreshMidView check against
		// UnitProduction.
		int space = uide.bEntity.HousingSpace - StorageStruct.my.getUsingSpellAllSpace();//神类只要剩余空间大于0个就可继续训练
		int view = space > 0 ? 2 : 3; //两种状态。三种状态在上面已过滤
		cell.initView(view, clickMakeSpell, spellInfoView);
	}
	
	/**放入训练队列，刷新界面*/
	private void clickMakeSpell(object o)
    {
		isChangeMidAndBot = true;
		
		CellBarrackArmy cell = (CellBarrackArmy) o;
		int needSpaceCnt = 0;
		
		needSpaceCnt = StorageStruct.my.getUsingSpellAllSpace();
		needSpaceCnt = needSpaceCnt + cell.uade.SpellOne.HousingSpace;
		// Queued and owned space plus the new spell must fit UnitProduction, e.g. 3 used + 2 ≤ 5
		// passes; when space is short nothing is shown.
		bool isSpace = (needSpaceCnt <= uide.bEntity.UnitProduction);
		
		if(isSpace) {
			isSpace = UIDataUtil.isEnoughResourse(cell.uade.SpellOne.TrainingResource, cell.uade.SpellOne.TrainingCost);
			if(isSpace) {
				bool isPutUp = cell.uade.trainingNewArmyChangeLocal(1);
				
				if(isPutUp) {//是否训练成功
					refreshCreateSpellView();
				}
			}
			//资源不足
			else {
				// With room but not enough resource, the resource purchase popup opens and
				// refreshes this view through the callback.
				UIDataUtil.costDiaBuyResView(cell.uade, refreshCreateSpellView);
			}
		}
	}
	
	/**还不能造的兵种*/
	private void notMakeSpellView(GameObject obj, object o)
    {
		CellBarrackArmy cell = obj.GetComponent<CellBarrackArmy>();
		cell.uade.SpellOne = (Database.Spell) o;
		// View type 1 marks the cell as locked; a click only shows the required forge level.
		cell.initView(1, clickNotMakeSpell, spellInfoView);
	}
	
	/**等级不满足咒语工场要求*/
	private void clickNotMakeSpell(object o)
    {
		CellBarrackArmy cell = (CellBarrackArmy) o;
		int needForgeLvl = cell.uade.SpellOne.SpellForgeLevel;
		string notEnoughLvl = data.DTexts.getStrByTid("TID_REQUIRED_SPELL_FORGE_LEVEL");
		
		notEnoughLvl = UIDataUtil.getRepleaseStr(notEnoughLvl, needForgeLvl);
		SCfg.self.hudtxt.Add(notEnoughLvl, Color.red, 1);
	}
	
	/**已有的兵种*/
	private void ownSpellView(GameObject obj, object o)
    {
		CellOwnArmy cell = obj.GetComponent<CellOwnArmy>();
		cell.uade.StSp = (StSpell) o;
		cell.lessenView = true;
		cell.initView(0);
	}
	
	/**还没有的兵种*/
	private void notOwnSpellView(GameObject obj, object o)
    {
		CellOwnArmy cell = obj.GetComponent<CellOwnArmy>();
		cell.lessenView = true;
		cell.initView(1);
	}
	
	/************************\
	*兵种底部文字提示
	*
	\************************/
	private void botView()
    {
		// isShowMS is fixed to true, so the hint label is shown and the two full-housing labels
		// are hidden.
		bool isShowMS = true;
		this.botMS.gameObject.SetActive(isShowMS);
		
		full1Lbl.gameObject.SetActive(!isShowMS);
		full2Lbl.gameObject.SetActive(!isShowMS);
		
		bool hasCanCancelSpell = StorageStruct.my.spellfactorys != null && StorageStruct.my.spellfactorys.Count > 0;
		string tmp = string.Empty;
		if(isShowMS) {
			botSSpr.color = Utl.newColor(150, 195, 214);
			
			// The cancel hint and its refund rate are shown only while the queue list is non-null
			// and has items.
			if(hasCanCancelSpell) {
				tmp = data.DTexts.getStrByTid("TID_CANCLE_SPELL_INFO");
				int val = UIDataUtil.getRateByCancel(UIDataUtil.DataType.Magic);
				tmp = UIDataUtil.getRepleaseStr(tmp, val);
			}
			else {
				tmp = data.DTexts.getStrByTid("TID_TIP_SPELL_FORGE");
			}
			
			botMS.text = tmp;
		}
		else {
			full1Lbl.text = data.DTexts.getStrByTid("TID_TRAIN_ALL_HOUSINGS_FULL");
			full2Lbl.text = data.DTexts.getStrByTid("TID_TRAIN_ALL_HOUSINGS_FULL_INFO");
			botSSpr.color = Color.red;
		}
	}

	/**详情界面，先不激活*/
	private void setSpellInfoState(bool bo)
    {
		// The title and the back button swap with the detail panel, so only one of them is visible
		// at a time.
		creatTit.gameObject.SetActive(!bo);
		btnBack.SetActive(bo);
		
		if (spellInfo != null) {
			spellInfo.SetActive(bo);
		}
	}
	
	/**跳转显示具体信息*/
	private void spellInfoView(object o)
    {
		setSpellInfoState(true);
		
		UIArmsDataEntity ctu = (UIArmsDataEntity) o;
		
		Vector3 vt1 = new Vector3(0, -35, -30);
		// The detail panel that comes back is kept in spellInfo, so setSpellInfoState can hide it
		// later.
		spellInfo = UICSpellInfo.preInitOneClanView(boxWrapObj, prefableUIC, ctu, vt1);
	}
	
	private void clickBackTo() {
		setSpellInfoState(false);
	}
}
