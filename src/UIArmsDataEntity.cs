/*
 * Holds the character or spell currently shown in a UI panel and runs its queue, cancel and
 * upgrade actions against StorageStruct.my and the server. Setting Army or SpellOne records the
 * kind in curDT, looks up the next level and rebuilds the cost maps. The store-side setters (StCh,
 * curStCFItem, StSp, StSFItem) resolve the record at the owned level and route through those two.
 * Public actions switch on curDT and call a private character or spell version, which edits the
 * local queue (StCF or StSF), moves resources or diamonds and calls Net.Client(); training and
 * cancelling also refresh the home view. A queue's cooldown timestamp restarts when an entry
 * enters an empty queue, when units finish, or when the head entry is cancelled.
 */
using System.Collections;
using System;

public class UIArmsDataEntity
{
	private bool _isMakingNotUp=true;
	public bool isMakingNotUp{get{return _isMakingNotUp;}set{_isMakingNotUp=value;}}
	/// <summary>
	/// Callback given to clickReduceArmy, kept on the instance so clickSureReduceArmy can still
	/// call it after the alert closes.
	/// </summary>
	private CallbackWithParam _exceParamFun=null;
	public CallbackWithParam exceParamFun{get{return _exceParamFun;}set{_exceParamFun=value;}}
	
	/// <summary>
	/// Chooses which half of this class the dispatching methods use: Army selects the character
	/// path, Magic the spell path; with any other value most of them do nothing and return false or
	/// an empty string.
	/// </summary>
	private UIDataUtil.DataType _curDT;
	public UIDataUtil.DataType curDT{get { return _curDT;}set { _curDT=value;}}
	
	//**********************************************************Character
	
	//data object
	private Database.Character army=null;
	/// <summary>
	/// Assigning sets curDT to Army even for null, fetches the level+1 record into nextArmy for a
	/// non-null value, then rebuilds trainNeedMap and upNeedMap.
	/// </summary>
	public Database.Character Army{get{return army;}
		set{ 
			army=value;
			curDT=UIDataUtil.DataType.Army;
			if(army!=null)
			{
				_nextArmy= data.DCharacters.getByGidAndLvl(army.GID,army.Lvl+1);
			}
			refrehNeedMap();
		}
	}
	private Database.Character _nextArmy=null;
	public Database.Character nextArmy{get{return _nextArmy;}}
	private StCharacterFactoryItem _curStCFItem=null;
	/// <summary>
	/// Setting a queue entry selects its character at the level the player owns, through Army; null
	/// only clears the field.
	/// </summary>
	public StCharacterFactoryItem curStCFItem{
		get{return _curStCFItem;}
		set
		{
			_curStCFItem=value;
			if(_curStCFItem!=null)
			{
				int tempLvl=StorageStruct.my.getStCharacterLvlByCharacterGid(_curStCFItem.characterGid);
				Army=data.DCharacters.getByGidAndLvl(_curStCFItem.characterGid,tempLvl);
			}
		}
	}
	private StCharacterFactory _StCF=null;
	public StCharacterFactory StCF{get{return _StCF;} set{_StCF=value;}}
	/// <summary>
	/// Setting the stored character selects its data record through Army.
	/// </summary>
	private StCharacter _StCh=null;
	//store object
	public StCharacter StCh
	{
		get 
		{ 
			return _StCh;
		}
		set 
		{ 
			_StCh=value;
			if(_StCh!=null)
			{Army=_StCh.character();}
		}
	}


	
	//get max army data object

	public Database.Character MaxArmy
	{
		// Highest-level record for the selected character's GID, or null with nothing selected.
		get 
		{ 
			if(Army!=null)
			{return data.DCharacters.getMaxByGid(Army.GID);}
			return null;
		}
	}
	//train
	//add items
	private bool fastTrainCharacters(CallbackWithParam execFunAfterTrained)
	{
		// Moves queued characters straight into the troop housing, in queue order, until the next
		// unit would not fit. Once any unit fails to fit, isSurpass stops all later entries too,
		// even smaller ones. Example: 10 free space, entry A (space 2, 3 queued) then B (space 5,
		// 2 queued): A trains 3 leaving 4, B's 5 exceeds 4, so A is emptied and removed and B
		// stays whole. Returns true when at least one unit was trained.
		bool ret=false;//result
		bool isSurpass=false;
		ArrayList removeList=new ArrayList();
		if(StCF!=null)
		{
			int tempGrNum=StCF.items.Count;
			int tempHouisSpace=StorageStruct.my.getTroopHouseRemainSpace();
			if(tempGrNum>0&&tempHouisSpace>0)
			{
				for(int i=0;i<tempGrNum;i++)
				{
				
					int tempFaIndex=0;//how many units get trained
				
					StCharacterFactoryItem tempStCFItem=(StCharacterFactoryItem)StCF.items[i];
				
					int tempStLvl=StorageStruct.my.getStCharacterLvlByCharacterGid(tempStCFItem.characterGid);
					Database.Character tempArmy=data.DCharacters.getByGidAndLvl(tempStCFItem.characterGid,tempStLvl);
					if(tempArmy.HousingSpace>tempHouisSpace||isSurpass)
					{
					    break;	
					}
				
					for(int j=0;j<tempStCFItem.num;j++)
					{
					
						if(tempArmy.HousingSpace>tempHouisSpace)
						{
							isSurpass=true;
							break;
						}
						StorageStruct.my.addStChaByGid(tempStCFItem.characterGid,1);
						tempHouisSpace-=tempArmy.HousingSpace;
						tempFaIndex+=1;
						ret=true;
					
						if(execFunAfterTrained!=null)  
						{
							execFunAfterTrained(tempArmy);
						}
					}
				
					if(ret)
					{
						tempStCFItem.num-=tempFaIndex;
						removeList.Add(tempStCFItem);
					}
				}
			}		
		}
		
		// Removal waits until after the loop because removing during the indexed walk over
		// StCF.items would shift later entries; partly trained entries stay with their reduced
		// num.
		foreach(StCharacterFactoryItem rUnit in removeList)
		{
			if(rUnit.num<=0)
			{StCF.items.Remove(rUnit);}
		}
		
		if(ret)
		{
			// Restarts the queue cooldown only after units have left the queue.
			StCF.cooldown=Toolkit.DateEx.newDateLong(false);
		}
		return ret;
	}
	
	//add items num & reduce resource
	private bool trainingNewCharactersChangeLocal(int addNum)
	{
		// Queues addNum units of Army in StCF and takes their cost locally; nothing goes to the
		// server here, that is trainingNewCharactersSendRequest. Needs Army and StCF set; always
		// returns true.
		int tempNeedRes=addNum*Army.TrainingCost;
		int tempGrt=0;
		int tempDiaNeed=0;
		// Checked before any change, so the shortfall below is measured against the balance the
		// player had.
		bool isResEnough=UIDataUtil.isEnoughResourse(Army.TrainingResource,tempNeedRes);
		//change storageStruct host
		if(StCF.items==null)
		{
			// A missing list is created and, as with an empty one below, the cooldown restarts so
			// the first entry's timer begins with this order.
			StCF.items=new ArrayList();
			StCF.cooldown=Toolkit.DateEx.newDateLong(false);
		}
		else if(StCF.items.Count==0)
		{
			StCF.cooldown=Toolkit.DateEx.newDateLong(false);
		}
	
		
		// Units of the same type share one queue entry; an existing entry just grows by addNum.
		StCharacterFactoryItem tempStcIF=StorageStruct.my.getStcFItemByBidGid(StCF.userBuildingId,Army.GID);
		if(tempStcIF==null)
		{
			tempStcIF=new StCharacterFactoryItem();
			tempStcIF.characterGid=Army.GID;
			tempStcIF.num=addNum;
			StCF.items.Add(tempStcIF);

		}
		else
		{
			tempStcIF.num+=addNum;
		}
		
		
	//make sure it pays the cost,user used up all the elixir
		if(!isResEnough)
		{
			// Example: cost 500 with 300 held; the 300 is read without spending, diamonds for the
			// 200 shortfall are charged, and only the 300 is then taken from the resource.
			tempGrt=UIDataUtil.getResAfterReCount(Army.TrainingResource,0);//just update, not costing
			tempDiaNeed=(int)UIDataUtil.getDiamondsCostByRes(tempNeedRes-tempGrt);
			UIDataUtil.getResAfterReCount("Diamonds",-tempDiaNeed);//costing
		
			tempNeedRes=tempGrt;
		}
		
		// Deducts either the full cost or, after a shortfall, everything the player held.
		UIDataUtil.changeResAndResetAllocation(Army.TrainingResource,-tempNeedRes);
		//visit only
		UIPMyAnchor.self.initVisitSelfView();
		return true;
	}
	
	//send request & do nothing
	private void  trainingNewCharactersSendRequest(int addNum,bool isCostDia)
	{
		// With isCostDia the reported spend is the balance held at call time, so this must run
		// before the local deduction to report the amount actually taken.
		int tempNeedRes=addNum*Army.TrainingCost;
		if(isCostDia)
		{
		     tempNeedRes=UIDataUtil.getResAfterReCount(Army.TrainingResource,0);
		}
		
		CocService.BuildCharacter tempBuilCharService=new CocService.BuildCharacter();
		tempBuilCharService.beginDate=StCF.cooldown;
		tempBuilCharService.items=new ArrayList();
		CocService.BuildCharacterItem tempService=new CocService.BuildCharacterItem();
		
		tempService.buildNum=addNum;
		tempService.characterId=Army.GID;
		tempService.currentNum=0;
		tempService.spendCost=tempNeedRes;
		tempService.resourceType=Army.TrainingResource;
		tempBuilCharService.items.Add(tempService);
		
		Net.Client().buildCharacter(StCF.userBuildingId,isCostDia,tempBuilCharService);
	}
	
	//all update
	private bool finishedTrainAnNewCharacter(CallbackWithParam sendArmyToTroop=null)
	{
		// Completes one unit of curStCFItem: adds it to storage, restarts the cooldown for the
		// next unit, tells the server, drops the entry at zero and passes Army to the callback.
		// Returns false, changing nothing, unless StCF and curStCFItem are set.
		bool ret=false;
		if(StCF!=null&&curStCFItem!=null)
		{
			StorageStruct.my.addStChaByGid(curStCFItem.characterGid,1);
			curStCFItem.num-=1;
			StCF.cooldown=Toolkit.DateEx.newDateLong(false);
			Net.Client().buildCharacterFinish(StCF.userBuildingId);
			
			if(curStCFItem.num<=0)
			{
				StCF.items.Remove(curStCFItem);
			}
			if(sendArmyToTroop!=null)
			{
				sendArmyToTroop(Army);
			}
			ret=true;
		}
		return ret;
	}
	//attack
	public string getFaTarget()
	{
		string tempAttackType=Army.PreferedTargetBuilding;
		return UIDataUtil.getAttackFaTarget(tempAttackType);
	}
	//reduce 
	//reduce only local
	public bool reduceLocalCharacter(int reduceNum=1)
	{
		// Fails without changes when there is no queue, no selected entry, or fewer queued than
		// reduceNum. The refund is truncated: rate 0.5, cost 25, one unit gives 12.
		if(StCF==null||curStCFItem==null||curStCFItem.num<reduceNum)
		{return false;}

		float tempPer=UIDataUtil.getPercentageByCancel(UIDataUtil.DataType.Army);
		//get cancel resourse info
		string tempRes=Army.TrainingResource;
		int tempCost=(int)(tempPer*Army.TrainingCost*reduceNum);
		curStCFItem.num-=reduceNum;
		
		UIDataUtil.changeResAndResetAllocation(tempRes,tempCost);
		//visit only
		UIPMyAnchor.self.initVisitSelfView();
		if(curStCFItem.num<=0)
		{
			// Cancelling the head entry restarts the cooldown so the next entry starts timing
			// afresh; cancelling a later entry leaves the running timer alone.
			if(curStCFItem==(StCharacterFactoryItem)StCF.items[0])
			{
				StCF.cooldown=Toolkit.DateEx.newDateLong(false);
			}
			StCF.items.Remove(curStCFItem);
			// Cleared so later finish or cancel calls return false instead of working on a removed
			// entry.
			curStCFItem=null;
		}
		return true;
	}
	
	/// <summary>
	/// Sends the server the cancel for reduceNum units of type gid; cost is the unit training cost
	/// and becomes the refund with the same rate and truncation as reduceLocalCharacter, so both
	/// sides get the same figure. Returns silently when StCF is unset, gid or cost is 0, or res is
	/// empty.
	/// </summary>
	public void sendRequestToReduceCharacter(int gid,string res,int cost,int reduceNum)
	{
		if(StCF==null||gid==0||cost==0||"".Equals(res))
		{return;}
		
		float tempPer=UIDataUtil.getPercentageByCancel(UIDataUtil.DataType.Army);
		//get cancel resourse info
		
		cost=(int)(tempPer*cost*reduceNum);
		
		CocService.BuildCharacter tempBuilCharService=new CocService.BuildCharacter();
		tempBuilCharService.items=new ArrayList();
		CocService.BuildCharacterItem tempService=new CocService.BuildCharacterItem();
		
		tempService.buildNum=reduceNum;
		tempService.characterId=gid;
		tempService.spendCost=cost;
		tempService.resourceType=res;
		tempBuilCharService.items.Add(tempService);
		
		Net.Client().cancelCharacter(StCF.userBuildingId,tempBuilCharService,res,cost);
		
	}
	
	//******************************************************************spell
	private Database.Spell _SpellOne=null;
	/// <summary>
	/// Spell twin of Army: sets curDT to Magic, fetches the level+1 record into nextSpell for
	/// non-null values and rebuilds the cost maps.
	/// </summary>
	public Database.Spell SpellOne{get{return _SpellOne;}
		set{ 
			_SpellOne=value;
			curDT=UIDataUtil.DataType.Magic;
			if(_SpellOne!=null)
			{
				_nextSpell=data.DSpells.getByGidAndLvl(_SpellOne.GID,_SpellOne.Lvl+1);
			}
			refrehNeedMap();
		}
	}
	private Database.Spell _nextSpell=null;
	public Database.Spell nextSpell{get{return _nextSpell;}}
	private StSpell _StSp=null;
	//store object
	public StSpell StSp
	{
		get 
		{ 
			return _StSp;
		}
		set 
		{ 
			_StSp=value;
			if(_StSp!=null)
			{SpellOne=_StSp.spell();}
		}
	}
	
	
	
	//get max spell data object
	
	public Database.Spell MaxSpell
	{
		get 
		{ 
			if(SpellOne!=null)
			{return data.DSpells.getMaxByGid(SpellOne.GID);}
			return null;
		}
	}

	private SpellForgeFactory _StSF=null;
	/// <summary>
	/// Spell queue; its items and cooldown live on StorageStruct.my.
	/// </summary>
	public SpellForgeFactory StSF{get{return _StSF;} set{_StSF=value;}}
	private StSpellFactory _StSFItem=null;
	/// <summary>
	/// Setting a queue entry selects its spell at the level the player owns, through SpellOne.
	/// </summary>
	public StSpellFactory StSFItem
	{
		get
		{
			
			return _StSFItem;
		}
		set
		{
			_StSFItem=value;
			if(_StSFItem!=null)
			{
				int tempLvl=StorageStruct.my.getStSpellLvlBySpellGid(_StSFItem.spellId);
				SpellOne=data.DSpells.getByGidAndLvl(_StSFItem.spellId,tempLvl);
			}
		}
	}

	/// <summary>
	/// Linear scan for the first entry with this spell id, or null; StSF must be set.
	/// </summary>
	private StSpellFactory getStSFItemByGid(int gid)
	{
		StSpellFactory ret=null;
		foreach(StSpellFactory item in StSF.items)
		{
			if(item.spellId==gid)
			{
				ret=item;
				break;
			}
		}
		return ret;
	}

	//add items num & reduce resource
	private bool makingNewSpellsChangeLock(int addNum=1)
	{
		//check resource;
		int tempNeedRes=addNum*SpellOne.TrainingCost;
		int tempGrt=0;
		int tempDiaNeed=0;
		bool isResEnough=UIDataUtil.isEnoughResourse(SpellOne.TrainingResource,tempNeedRes);

		// Sends its own server request before touching anything, so in the diamond case the
		// reported spend is the balance still held.
		makingNewSpellsSendRequest(addNum,!isResEnough);
		//change storageStruct host
		if(StSF.items.Count==0)
		{
			// The first entry into an empty queue restarts the cooldown.
			StSF.cooldown=Toolkit.DateEx.newDateLong(false);
		}
		
		// The same spell type merges into one entry.
		StSpellFactory tempStcIF=getStSFItemByGid(SpellOne.GID);
		if(tempStcIF==null)
		{
			tempStcIF=new StSpellFactory();
			tempStcIF.spellId=SpellOne.GID;
			tempStcIF.num=addNum;
			StSF.items.Add(tempStcIF);

		}
		else
		{
			tempStcIF.num+=addNum;
		}
		
	 //make sure it pays the cost,user used up all the elixir
		if(!isResEnough)
		{
			// Same shortfall handling as the character path: read the balance, price the rest in
			// diamonds, then deduct only what was held.
			tempGrt=UIDataUtil.getResAfterReCount(SpellOne.TrainingResource,0);//just update, not costing
			tempDiaNeed=(int)UIDataUtil.getDiamondsCostByRes(tempNeedRes-tempGrt);
			UIDataUtil.getResAfterReCount("Diamonds",-tempDiaNeed);//costing
			
			tempNeedRes=tempGrt;
		}
		
		UIDataUtil.changeResAndResetAllocation(SpellOne.TrainingResource,-tempNeedRes);
		//visit only
		UIPMyAnchor.self.initVisitSelfView();
		return true;
	}
	
	//send request & do nothing
	private void  makingNewSpellsSendRequest(int addNum=1,bool isCostDia=false)
	{
		// Full cost normally; with isCostDia, the balance held when called.
		int tempNeedRes=addNum*SpellOne.TrainingCost;
		if(isCostDia)
		{
			tempNeedRes=UIDataUtil.getResAfterReCount(SpellOne.TrainingResource,0);
		}
		Net.Client().buildSpell(SpellOne.GID,isCostDia,addNum,SpellOne.TrainingResource,tempNeedRes);
	}
	
	//all update
	private bool finishedMakeAnNewSpell(CallbackWithParam exceFunAfterFinished=null)
	{
		// Completes one spell of StSFItem like the character version, but the server is told by
		// spell id rather than by building id.
		bool ret=false;
		if(StSF!=null&&StSFItem!=null)
		{
			StorageStruct.my.addStSpellByGid(StSFItem.spellId,1);
			StSFItem.num-=1;
			StSF.cooldown=Toolkit.DateEx.newDateLong(false);
			Net.Client().buildSpellFinish(StSFItem.spellId);
			if(StSFItem.num<=0)
			{
				StSF.items.Remove(StSFItem);
			}
			if(exceFunAfterFinished!=null)
			{
				exceFunAfterFinished(SpellOne);
			}
			ret=true;
		}
		return ret;
	}
	//add items
	private bool fastMakeSpells(CallbackWithParam exceFunAfterFinished=null)
	{
		// Moves queued spells into spell storage in queue order. Unlike fastTrainCharacters, a
		// spell that stops fitting ends only its own entry: with 3 space, entry A (space 2, 2
		// queued) makes one leaving 1, then entry B (space 1) is still made. The outer loop stops
		// at the first entry that cannot fit even one.
		bool ret=false;//result
		ArrayList removeList=new ArrayList();
		if(StSF!=null)
		{
			int tempGrNum=StSF.items.Count;
			int tempSpaceLeft=StorageStruct.my.getSpellForgeRemainSpace();
			if(tempGrNum>0&&tempSpaceLeft>0)
			{
				for(int i=0;i<tempGrNum;i++)
				{
					
					int tempFaIndex=0;//how many spells get made
					
					StSpellFactory tempStSFItem=(StSpellFactory)StSF.items[i];
					
					int tempStLvl=StorageStruct.my.getStSpellLvlBySpellGid(tempStSFItem.spellId);
					Database.Spell tempSpell=data.DSpells.getByGidAndLvl(tempStSFItem.spellId,tempStLvl);
					
					if(tempSpell.HousingSpace>tempSpaceLeft)
					{
						break;
					}
					
					for(int j=0;j<tempStSFItem.num;j++)
					{
						
						if(tempSpell.HousingSpace>tempSpaceLeft)
						{
							break;
						}
						StorageStruct.my.addStSpellByGid(tempStSFItem.spellId,1);
						tempSpaceLeft-=tempSpell.HousingSpace;
						tempFaIndex+=1;
						ret=true;
						
						if(exceFunAfterFinished!=null)
						{
							exceFunAfterFinished(tempSpell);
						}
					}
					
					if(ret)
					{
						tempStSFItem.num-=tempFaIndex;
						removeList.Add(tempStSFItem);
					}
				}
			}	
		}
		// Removal after the loop keeps the indexed walk over StSF.items stable.
		foreach(StSpellFactory rUnit in removeList)
		{
			if(rUnit.num<=0)
			{StSF.items.Remove(rUnit);}
		}
		
		if(ret)
		{
			StSF.cooldown=Toolkit.DateEx.newDateLong(false);
		}
		return ret;
	}
	//reduce 
	private bool reduceSpell(int reduceNum=1)
	{
		// Cancels reduceNum queued spells of StSFItem, sending the server request and applying the
		// truncated refund locally in one step; false with no change when no suitable entry is
		// selected.
		bool ret=false;
		float tempPer=UIDataUtil.getPercentageByCancel(UIDataUtil.DataType.Magic);
		if(StSF!=null&&StSFItem!=null&&StSFItem.num>=reduceNum)
		{
			//get cancel resourse info
			string tempRes=SpellOne.TrainingResource;
			int tempCost=(int)(tempPer*SpellOne.TrainingCost*reduceNum);
			//send request to server
			StSFItem.num-=reduceNum;
			Net.Client().cancelSpell(StSFItem.spellId,reduceNum,tempRes,tempCost);

			UIDataUtil.changeResAndResetAllocation(tempRes,tempCost);
			//visit only
			UIPMyAnchor.self.initVisitSelfView();
			if(StSFItem.num<=0)
			{
				// Only cancelling the head entry restarts the cooldown.
				if(StSFItem==(StSpellFactory)StSF.items[0])
				{
					StSF.cooldown=Toolkit.DateEx.newDateLong(false);
				}
				StSF.items.Remove(StSFItem);
				StSFItem=null;
			}
			ret=true;
		}
		return ret;
	}

	/// <summary>
	/// Training cost map of the current selection, rebuilt by refrehNeedMap.
	/// </summary>
	private Hashtable _trainNeedMap=null;
	public Hashtable trainNeedMap{get{return _trainNeedMap;}
		set{_trainNeedMap=value;}}
	/// <summary>
	/// Upgrade cost map, rebuilt alongside trainNeedMap.
	/// </summary>
	private Hashtable _upNeedMap=null;
	public Hashtable upNeedMap{get{return _upNeedMap;}
		set{_upNeedMap=value;}}

	/// <summary>
	/// Rebuilds both maps from the training and upgrade resource and cost of the selection named by
	/// curDT; with no selection or another type they keep their old values.
	/// </summary>
	public void refrehNeedMap()
	{
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			if(Army!=null)
			{
				trainNeedMap=UIDataUtil.getNeedMap(Army.TrainingResource,Army.TrainingCost);
				upNeedMap=UIDataUtil.getNeedMap(Army.UpgradeResource,Army.UpgradeCost);
			}
			break;
		case UIDataUtil.DataType.Magic:
			if(SpellOne!=null)
			{
				trainNeedMap=UIDataUtil.getNeedMap(SpellOne.TrainingResource,SpellOne.TrainingCost);
				upNeedMap=UIDataUtil.getNeedMap(SpellOne.UpgradeResource,SpellOne.UpgradeCost);
			}
			break;
		}
	}

	/// <summary>
	/// Compares the highest barracks level with BarrackLevel for characters, or the spell forge
	/// level with SpellForgeLevel for spells. Any other type compares 0 with 1 and gives false.
	/// </summary>
	public bool isEnoughMakeLvl()
	{
		int tempLvl=0;
		int tempNeedLvl=1;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			tempLvl=StorageStruct.my.getBarrackMaxLvl();
			tempNeedLvl=Army.BarrackLevel;
			break;
		case UIDataUtil.DataType.Magic:
			tempLvl=StorageStruct.my.getSpellForgeLvl();
			tempNeedLvl=SpellOne.SpellForgeLevel;
			break;
		default:
		    break;
		}
		return (tempLvl>=tempNeedLvl);
	}
	
	/// <summary>
	/// Uses the next level's LaboratoryLevel; with no next level the requirement stays 1, so any
	/// lab level of 1 or more passes.
	/// </summary>
	public bool isEnoughLabLvl()
	{
		int tempLvl=0;
		int tempNeedLvl=1;
		tempLvl=StorageStruct.my.getLabLvl();
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			if(nextArmy!=null)
			{
				tempNeedLvl=nextArmy.LaboratoryLevel;
			}
			break;
		case UIDataUtil.DataType.Magic:
			if(nextSpell!=null)
			{
				tempNeedLvl=nextSpell.LaboratoryLevel;
			}
			break;
		default:
		    break;
		}
		return (tempLvl>=tempNeedLvl);
	}
	/// <summary>
	/// Classifies by DamageRadius for characters and by Radius for spells.
	/// </summary>
	public string getDamageHealType()
	{
		string tempRet=string.Empty;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			
			tempRet=UIDataUtil.getAttackDamageHealType(Army.DamageRadius);
			
			break;
		case UIDataUtil.DataType.Magic:
			
			tempRet=UIDataUtil.getAttackDamageHealType(SpellOne.Radius);
			break;
		default:
		    break;
		}
		
		
		return tempRet;
	}
	

	
	/// <summary>
	/// Spells always pass ground true and air false.
	/// </summary>
	public string getTarget()
	{
		string ret=string.Empty;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			
			ret=UIDataUtil.getAttackTarget(Army.GroundTargets,Army.AirTargets);
			
			break;
		case UIDataUtil.DataType.Magic:
			
			ret=UIDataUtil.getAttackTarget(true,false);
			break;
		default:
		    break;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Characters get their text through a hint looked up by name, spells through InfoTID; empty
	/// when no hint is found or the type is neither.
	/// </summary>
	public string getInfo()
	{
		string ret=string.Empty;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			Database.Hint tempHint=data.DHints.getByName(Army.Name);
			if(tempHint!=null)
			{
				ret=data.DTexts.getStrByTid(tempHint.TID);
			}
			break;
		case UIDataUtil.DataType.Magic:
			ret=data.DTexts.getStrByTid(SpellOne.InfoTID);
			break;
		default:
		    break;
		}
		
		return ret;
	}

	//********************************************************************
	//new army & new magic
	//train a new army
	public bool trainingNewArmyChangeLocal(int addNum=1)
	{
		// Dispatches the local queue change; false for types other than Army and Magic.
		bool ret=false;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			ret=trainingNewCharactersChangeLocal(addNum);
			break;
		case UIDataUtil.DataType.Magic:
			ret=makingNewSpellsChangeLock(addNum);
			break;
		}

		return ret;
	}
	
	/// <summary>
	/// The spell path always passes false for the diamond flag, whatever isCostDia is.
	/// </summary>
	public void sendRequstWhenTrainingNewArmys(int addNum=1,bool isCostDia=false)
	{
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			trainingNewCharactersSendRequest(addNum,isCostDia);
			break;
		case UIDataUtil.DataType.Magic:
			makingNewSpellsSendRequest(addNum,false);
			break;
		}
		
	}
	
	/// <summary>
	/// Dispatches completion of one queued unit or spell; false for other types.
	/// </summary>
	public bool finishedBuildNewArmy(CallbackWithParam exceFunAfterFinished=null)
	{
		bool ret=false;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			ret=finishedTrainAnNewCharacter(exceFunAfterFinished);
			break;
		case UIDataUtil.DataType.Magic:
			ret=finishedMakeAnNewSpell(exceFunAfterFinished);
			break;
		}
		return ret;
	}
	
	//fast training
	public bool fastTrainArmys(CallbackWithParam exceFunAfterFinished=null)
	{
		bool ret=false;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			ret=fastTrainCharacters(exceFunAfterFinished);
			break;
		case UIDataUtil.DataType.Magic:
			ret=fastMakeSpells(exceFunAfterFinished);
			break;
		}
		
		return ret;
		
	}
	
	/// <summary>
	/// When the refund is less than the full cost, the player must confirm before anything changes.
	/// With a full refund the cancel runs at once. Either way the callback then gets true.
	/// </summary>
	public void clickReduceArmy(CallbackWithParam exceFunAfterReduced=null)
	{
		exceParamFun=exceFunAfterReduced;
		bool tempRet=false;
		//button only change data
		float tempPer=UIDataUtil.getPercentageByCancel(curDT);
		float tempRate=UIDataUtil.getRateByCancel(curDT);
		
		// On the alert path tempRet stays false, so the callback waits for clickSureReduceArmy
		// instead of firing here as well.
		if(tempPer<1f)
		{
			string tempAlertTitle=data.DTexts.getStrByTid("TID_POPUP_HEADER_ABOUT_TO_CANCEL_SPELL");
			string tempAlertMsg=data.DTexts.getStrByTid("TID_POPUP_ABOUT_TO_CANCEL_SPELL");
			// The rate is truncated to int before it goes into the message.
			tempAlertMsg=UIDataUtil.getRepleaseStr(tempAlertMsg,(int)tempRate);
			UIPAlert.self.viewType=UIPAlert.AlertViewType.Alert;
			// Passes this as the alert parameter so clickSureReduceArmy acts on the object handed
			// back by the alert.
			UIPAlert.self.initView(tempAlertTitle,tempAlertMsg,clickSureReduceArmy,this,null,null,0);
		}else
		{
			tempRet=exceReduceArmy();
		}
		
		if(tempRet&&exceParamFun!=null)
		{
			exceParamFun(true);
		}
	}
	
	private void clickSureReduceArmy(System.Object o)
	{
		UIArmsDataEntity tempBaseObj=(UIArmsDataEntity)o;
		bool tempRet=tempBaseObj.exceReduceArmy();
		
		if(tempRet&&tempBaseObj.exceParamFun!=null)
		{
			tempBaseObj.exceParamFun(true);
		}
	}

	/// <summary>
	/// Characters send the server request first and then apply the local cancel; spells do both
	/// inside reduceSpell. Each call cancels one unit.
	/// </summary>
	private bool exceReduceArmy()
	{
		bool ret=false;
		switch(curDT)
		{
		case UIDataUtil.DataType.Army:
			sendRequestToReduceCharacter(Army.GID,Army.TrainingResource,Army.TrainingCost,1);
			ret=reduceLocalCharacter(1);
			break;
		case UIDataUtil.DataType.Magic:
			ret=reduceSpell();
			break;
		}
		
		return ret;
	}

	public bool isCanUpgrade()
	{
		return UIDataUtil.isUpgrateUIArmy(this);
		
	}

	
	public void costDiaBuyResView(CallbackWithParam exceUIFunAfterOk=null,System.Object paramUIO=null)
	{
		
		UIDataUtil.costDiaBuyResView(this,exceUIFunAfterOk,paramUIO);
	}
	
	/// <summary>
	/// Returns at once when UIDataUtil.isEnoughOrderForLab() is true; otherwise tells the server,
	/// raises the stored level for StLF.objectId, resets objectId to 0 and calls exceFun with null.
	/// Both earlier steps read objectId, so the reset must come last.
	/// </summary>
	public void finishedUpgradeArmy(CallbackWithParam exceFun=null)
	{
		bool tempIsLabEnough=UIDataUtil.isEnoughOrderForLab();
		if(tempIsLabEnough)
		{return;}
		bool ret=false;

		if(curDT==UIDataUtil.DataType.Army||curDT==UIDataUtil.DataType.Magic)
		{
			
			switch(curDT)
			{
			case UIDataUtil.DataType.Army:
				Net.Client().upgradeCharacterFinish(StLF.objectId);
				ret=true;
				//set new info
				StorageStruct.my.setStCharcterLvlWhenUpgradeFinished(StLF.objectId);
				break;
			case UIDataUtil.DataType.Magic:
				Net.Client().upgradeSpellFinish(StLF.objectId);
				ret=true;
				//set new info
				StorageStruct.my.setStSpellLvlWhenUpgradeFinished(StLF.objectId);
				break;
			}
			if(ret)
			{
				StLF.objectId=0;

				if(exceFun!=null)
				{
					exceFun(null);
				}
			}
		}

		
	}
	
	/// <summary>
	/// Applies the finished level locally only, with no server call, then resets StLF.objectId;
	/// false for types other than Army and Magic.
	/// </summary>
	public bool fastFinishUpgradeArmy()
	{

		if(curDT==UIDataUtil.DataType.Army||curDT==UIDataUtil.DataType.Magic)
		{
			
			switch(curDT)
			{
			case UIDataUtil.DataType.Army:
				StorageStruct.my.setStCharcterLvlWhenUpgradeFinished(StLF.objectId);
				break;
			case UIDataUtil.DataType.Magic:
				StorageStruct.my.setStSpellLvlWhenUpgradeFinished(StLF.objectId);
				break;
			}
			StLF.objectId=0;
		

			
			return true;
		}
		else
		{return false;}
	}

	private StAttackArmy _StAttA;
	public StAttackArmy StAttA
	{
		get
		{return _StAttA;}
		set
		{_StAttA=value;}
	}


	/// <summary>
	/// Lab queue whose objectId is the id passed to the level-update and server calls in both
	/// finish methods.
	/// </summary>
	private StLaboratoryfactory _StLF;
	public StLaboratoryfactory StLF
	{
		get
		{
			return _StLF;
		}
		set
		{
			_StLF=value;
		}
	}



}
