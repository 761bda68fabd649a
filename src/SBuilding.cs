/*
 * Runs one map building through its life, from loading to battle. initBuilding sets it up from its
 * stored record and lists it in GLVar. addBuilding and updateBuildingState start construction with
 * a fence and a worker, setSchedule counts the record's cooldown down once a second, and complete
 * applies the new level or cancel undoes it. Both of those end in restoreBuildingState. In battle,
 * onHurt passes each hit's share of hit points to bePlunder, which moves gold and elixir into the
 * attack loot, and onDead updates the destruction percent, stars and points. getResourcesYield,
 * resourcesTask and chargeResources handle collector output and share the factory record's harvest
 * and boost timestamps.
 */
using System.Collections;
using UnityEngine;

public class SBuilding : SMapUnit
{
	// Building kinds by buildingId (data.DBuildings.N*).
	public enum BuildingKind { Elixir_Mine = 3 }
	/// <summary>
	/// Set in the constructor, so it refers to the most recently constructed building of any
	/// subtype.
	/// </summary>
	public static SBuilding self;
	/// <summary>
	/// Stored record changed in place by the build methods. Its cooldown is in milliseconds:
	/// addBuilding fills it from Utl.getMillisecond, and setSchedule takes 1000 off per one-second
	/// tick.
	/// </summary>
	public StBuilding stBuilding;

	/// <summary>
	/// Fraction of a coin left over from the last bePlunder call. It is added to the next hit's
	/// share, so many small hits still add up to whole coins. elixir2 does the same for elixir.
	/// </summary>
	float gold2 = 0;
	float elixir2 = 0;

	static System.Collections.Generic.Dictionary<string, int> cl;
	
	/// <summary>
	/// Cleared when a gold pickup effect spawns and set again by sfx_showGold 1.3 seconds later, so
	/// a burst of hits shows at most one effect per interval. showElixir pairs the same way with
	/// sfx_showElixir after 1.2 seconds.
	/// </summary>
	bool showGold = true;
	bool showElixir = true;

	/// <summary>
	/// Set by bePlunder to 1 for gold holders, 2 for elixir holders, 3 for the town hall and 0 for
	/// anything else. It decides which pickup effects play.
	/// </summary>
	int plunderType = 1;

	public SBuilding()
	{
		self = this;
	}
	
		
	/// <summary>
	/// 初始化用户建筑状态.
	/// </summary>
	/// <param name="state">0建造前载入建筑，1建造完成添加建筑，2升级完成添加建筑.</param>
	public void initBuilding(STown.State state,StBuilding stBuilding)
	{
		// Hit points, regen time, id and the broken flag are copied first because later steps (the
		// regen checks, init) read these fields.
		Database.Building buildingData = stBuilding.building ();
		regenTime=buildingData.RegenTime;
		nowRegenTime=regenTime;
		this.stBuilding = stBuilding;
		currHitpoints = buildingData.Hitpoints;
		id = buildingData.ID;
		bool isCooldown = false;
		regen=stBuilding.broken;
		isSpell = false;
				
		// While the guide runs, buildings of these four subtypes are kept in single GLVar slots. A
		// later building of the same subtype overwrites an earlier one.
		if (UIPGuide.self.isGuide ()) {
			if (this is SElixir_Pump) {
				GLVar.elixirPump=this;
			}
			if (this is SElixir_Storage) {
				GLVar.elixirStorage=this;
			}
			if (this is SBarrack) {
				GLVar.barrack=this;
			}
			if (this is SGold_Storage) {
				GLVar.goldStorage=this;
			}
		}
			
		// 初始化升级或建造进度条信息
		if (this.stBuilding.cooldown > 0) {
			// A pending cooldown means the building is mid-build. Above level 1 it is an upgrade:
			// the record's level is the target and is lowered by one for display, and complete
			// raises it again. So an upgrade from 4 to 5 arrives as lvl 5 and is drawn as 4. Level
			// 1 or below is a first build.
			if (this.stBuilding.lvl > 1) {
				this.stBuilding.lvl--;
				stBuilding.isNew=false;
			} else {
				// IsUp false makes complete and cancel treat this as a new building, not an
				// upgrade.
				stBuilding.isNew=true;
				IsUp = false;
			}
			isCooldown = true;
		} else {
			isCooldown=false;
		}
		
		//自动给矿分配资源
		if(GLVar.currMode==GLVar.Mode.fight&&!STown.stUser.isPVE)
		{
			// 全局变量defensory中32是掠夺倍数，给矿和沥青也计算倍数
			Database.Global glob = data.DGlobals.getById(32);
			// Without the global row the multiplier stays 1. With NumberValue 150 it is 1.5, so a
			// mine that produced 200 offers 300 as loot.
			float mul = 1f;
			if (glob != null) {
				mul=glob.NumberValue / 100f;
			}
			if(this is SGold_Mine)
			{
				SGold_Mine goldMine = (SGold_Mine)this;
				// In a non-PVE fight, each defending mine is filled with its scaled output since
				// the last harvest, and that amount is added to the attack's possible loot.
				goldMine.resources=(int)(getResourcesYield() * mul);
				goldMine.nowResources=goldMine.resources;
				
				StorageStruct.attLoot.lootGold+=goldMine.resources;
			}
			if(this is SElixir_Pump)
			{
				SElixir_Pump elixirPump=(SElixir_Pump)this;
				elixirPump.resources=(int)(getResourcesYield()*mul);
				// The pump's cap is scaled as well, so the fill ratio bePlunder computes for pumps
				// is measured against the multiplied maximum.
				elixirPump.maxResources=(int)(buildingData.ResourceMax * mul);
				elixirPump.nowResources=elixirPump.resources;
				StorageStruct.attLoot.lootElixir+=elixirPump.resources;
			}
		}
				
		// Registration here happens only for finished buildings loaded with state 0. New buildings
		// are registered by complete when their construction ends.
		if (IsUp && state == 0) {
			// 初始化存储上限
			if (this is SGold_Storage) {
				GLVar.goldStorages.Add (this);
			}
			if (this is SElixir_Storage) {
				GLVar.elixirStorages.Add (this);
			}
			// Dark elixir storage is found from the data row, not the subtype, so any building
			// with a dark elixir capacity is listed.
			if (buildingData.MaxStoredDarkElixir > 0) {
				GLVar.darkElixirStorages.Add(this);
			}

			// 初始化兵营的住房空间
			if (this is STroop_Housing) {
				STroop_Housing house = (STroop_Housing)this;
				house.maxNum = stBuilding.building ().HousingSpace;
				GLVar.troopHousings.Add (this);
			}
			if (this is STown_Hall) {
				GLVar.town_Hall = (STown_Hall)this;
			}
			if (this is SMortar) {
				GLVar.mortars.Add (this);
			}
			if (this is SCannon) {
				GLVar.cannons.Add (this);
			}
			if (this is SArcher_Tower) {
				GLVar.archer_Towers.Add (this);
			}
			if (this is SWizard_Tower) {
				GLVar.wizard_Towers.Add (this);
			}
			if (this is SBow) {
				GLVar.bows.Add (this);
			}
			if (this is SWorker_Building) {
				GLVar.workers.Add (this);
			}
			if (this is SBarrack) {
				GLVar.barracks.Add (this);
				SBarrack barrack = (SBarrack)this;
				barrack.isAccelerationEffects ();
			}

			if (this is SLaboratory) {
				GLVar.laboratory = (SLaboratory)this;
			}
			if (this is SSpell_Forge) {
				GLVar.spell_Forge=(SSpell_Forge)this;
				GLVar.spell_Forge.isAccelerationEffects();
			}

			if (this is SAlliance_Castle) {
				GLVar.allianceCastle=(SAlliance_Castle)this;
				GLVar.allianceCastle.init();
			}
		}
		
		// Range radius: AttackRange is divided by GLVar.ratioOfDis and then by 156 and drawn in
		// white. The block below converts MinAttackRange the same way and draws it in red.
		if(buildingData.AttackRange>0)
		{
			GameObject attRungPanel=Utl.cloneRes("ui/Prefab/RangePanel");
			if(attRungPanel!=null)
			{
				rangePanel=STown.cloneRes(attRungPanel,this.gameObject.transform).GetComponent<RangePanel>();
				float radius =buildingData.AttackRange / (float)GLVar.ratioOfDis / 156f;
				Color color = Utl.newColor(255, 255, 255);
				rangePanel.init (radius, color);
			}
		}
		if (buildingData.MinAttackRange > 0) {
			GameObject attRungPanel=Utl.cloneRes("ui/Prefab/RangePanel");
			if(attRungPanel!=null)
			{
				minRangePanel=STown.cloneRes(attRungPanel,this.gameObject.transform).GetComponent<RangePanel>();
				float radius =buildingData.MinAttackRange / (float)GLVar.ratioOfDis / 156f;
				Color color = Utl.newColor(255, 0, 0);
				minRangePanel.init (radius, color);
			}
		}
		// lvl is set before init, so the view is built at the displayed level. For an upgrade in
		// progress that is one below the record's target.
		lvl = stBuilding.lvl;
		init(stBuilding.x,stBuilding.y,stBuilding.name(), stBuilding.lvl, state,this.stBuilding.cooldown>0);
		if (this is SGold_Mine) {
			SGold_Mine goldMine = (SGold_Mine)this;
			// A mine starts its output timer only when finished, in the main mode and not broken.
			// A mine still being built gets its timer from complete instead.
			if(this.stBuilding.cooldown == 0 && GLVar.currMode == GLVar.Mode.main&&!regen)
			{
				GLVar.goldMines.Add(this);
				resourcesTask ();
			}
			
			goldMine.isAccelerationEffects ();
		}
		if (this is SElixir_Pump) {
			SElixir_Pump elixirpump=(SElixir_Pump)this;
			if(this.stBuilding.cooldown == 0 && GLVar.currMode == GLVar.Mode.main&&!regen)
			{
				GLVar.elixirPumps.Add(this);
				resourcesTask ();
			}
			elixirpump.isAccelerationEffects();
		}
		// 建造状态
		if (isCooldown&&!regen) {
			STown.buildBuilding2(this, stBuilding,IsUp);
		}
	}
		
	/// <summary>
	/// 新建建筑点击完成按钮.
	/// </summary>
	public void addBuilding()
	{
		// Confirms a placed building. The full build time becomes the cooldown, the record joins
		// the player's building list, and the fence and worker appear. A zero build time finishes
		// at once through complete(false), which sends no buildFinish.
		if (stBuilding != null) {
			Database.Building data = stBuilding.building ();
			if (data != null) {
				this.IsUp = false;
				stBuilding.cooldown = Utl.getMillisecond(data.BuildTimeD,data.BuildTimeH,data.BuildTimeM);
				isBuildState = true;
				StorageStruct.my.buildings.Add (stBuilding);
				this.putDown ();
				this.addBuildingState();
				if (stBuilding.cooldown > 0) {
					this.setSchedule ();
				}else {
					this.complete(false);
				}
				// Cannons and mortars get palyDial(false, ...) and the two towers the one-argument
				// form, each given the town hall position.
				if(this is SMortar)
				{
					SMortar mortar=(SMortar)this;
					mortar.palyDial(false,GLVar.town_Hall.transform.localPosition);
				}
				if(this is SCannon)
				{
					SCannon cannon=(SCannon)this;
					cannon.palyDial(false,GLVar.town_Hall.transform.localPosition);
				}
				if(this is SArcher_Tower)
				{
					SArcher_Tower t=(SArcher_Tower)this;
					t.palyDial(GLVar.town_Hall.transform.localPosition);
				}
				if(this is SWizard_Tower)
				{
					SWizard_Tower t=(SWizard_Tower)this;
					t.palyDial(GLVar.town_Hall.transform.localPosition);
				}
			}
		}
	}
		
	public void setSchedule() {
		// Outside the main mode this returns without advancing the countdown or scheduling another
		// tick.
		if (GLVar.currMode != GLVar.Mode.main) {
			return;
		}
		// Progress is measured against the build time of the level being built: the next level for
		// an upgrade, the current level for a new building.
		Database.Building data=IsUp?stBuilding.nextLvlBuilding():stBuilding.building();
		float milli = Utl.getMillisecond (data.BuildTimeD, data.BuildTimeH, data.BuildTimeM);
		// Example: a 60000 ms build with 15000 ms left gives 1 - 0.25 = 0.75.
		float percentage=1-(stBuilding.cooldown/milli);
		_setSchedule(percentage);
		if (stBuilding.cooldown > 0) {
			lvlLabel.transform.localPosition=lvlXY;
			nameLabel.transform.localPosition=nameXY;
			slider.gameObject.SetActive(true);
			NGUITools.SetActive(timeLabel.gameObject, true);
			timeLabel.text = UIDataUtil.getTimeStrMS(stBuilding.cooldown, false);
			// The label shows the time before the decrement, then the method calls itself one
			// second later. When cooldown reaches zero or less, complete(true) reports the finish
			// to the server.
			stBuilding.cooldown -= 1000;
			Invoke ("setSchedule", 1);
		} else {
			complete(true);
		}
	}
		
	/// <summary>
	/// 点击完成按钮.
	/// </summary>
	public void fastBuilding()
	{
		// The pending tick is cancelled first so it cannot run after completion. complete gets
		// false, so buildFinish is not called from here.
		CancelInvoke ("setSchedule");
		stBuilding.cooldown = 0;
		complete (false);
	}
		
		
		
	/// <summary>
	/// 像服务器提交完成操作
	/// </summary>
	public void complete(bool isSubmit) {
		// Ends a build or upgrade: leaves buildUnits, optionally reports to the server, applies
		// the level, grants exp, refreshes visuals and timers, and registers new buildings. At the
		// end IsUp becomes true for every later build.
		if(GLVar.buildUnits.Contains(this)){
			GLVar.buildUnits.Remove(this);
		}
		stBuilding.cooldown = 0;
		stBuilding.isNew = false;
		if (isSubmit) {
			Net.Client ().buildFinish (stBuilding.id);
		}
				
		// 升级或新建成功
		if (IsUp||stBuilding.lvl<1) {
			// The level rises for an upgrade or for a building still below level 1. Otherwise it
			// is a first build already at level 1, and only the guide step and purchase task run.
			stBuilding.lvl ++;
			//升级任务
			UserTask.driveTask (UserTask.UPBUILDING, stBuilding.building().GID.ToString(), 0);
		}else{
			if (UIPGuide.self.isGuide ()) {
				UIPGuide.self.returnArrow();
				UIPGuide.self.nextClick();
				loseFocus();
				if(GLVar.selectedUnit==this){	
					UIMainBotAnchor.self.hideBottomObj();
					GLVar.selectedUnit =null;
				}
			}
			//新建任务
			UserTask.driveTask (UserTask.BUYBUILDING, stBuilding.building().GID.ToString(), 0);
		}
				
		// 增加exp
		Database.Building buildingData=stBuilding.building ();
		// addExp grants twice the data row's build time in minutes.
		addExp();
		if (lvlLabel != null) {
			lvlLabel.text = "level " + stBuilding.lvl;
		}
		
		if (sRole != null && sRole._movieClip != null) {
			if(this is SAlliance_Castle)
			{
				// The alliance castle's role shows one level above the building. If isDrag was
				// false it is set, and the arrow, level label and bottom view are shown.
				sRole.lev=stBuilding.lvl+1;
				if(!isDrag)
				{
					isDrag=true;
					if (arrow!=null) {
						NGUITools.SetActive(arrow.gameObject,true);
						arrow.init();
					}
					if (lvlLabel != null) {
						NGUITools.SetActive(lvlLabel.gameObject,true);
					}
					UIMainBotAnchor.self.preShowBotView(this);
				}
			}else{
				sRole.lev=stBuilding.lvl;
			}
			if(this is SGold_Mine)
			{
				// Collectors switch to the working symbol of the new level, e.g. Work_3 at level
				// 3.
				string movieClipName="Work_"+stBuilding.lvl;
				sRole._movieClip.movieClip.setSymbolName(movieClipName);
			}
			if(this is SElixir_Pump)
			{
				string movieClipName="Work_"+stBuilding.lvl;
				sRole._movieClip.movieClip.setSymbolName(movieClipName);
			}
			if(this is SCannon)
			{
				SCannon cannon=(SCannon)this;
				cannon.palyDial(true,GLVar.town_Hall.transform.localPosition);
			}
			if(this is SMortar)
			{
				SMortar mortar=(SMortar)this;
				mortar.palyDial(true,GLVar.town_Hall.transform.localPosition);
			}
			if (this is SGold_Storage) {
				STown.initAllocationGold();
			}
			if (this is SElixir_Storage) {
				STown.initAllocationElixir();
			}
			
			if (this is STroop_Housing) {
				STroop_Housing house = (STroop_Housing)this;
				house.maxNum = stBuilding.building ().HousingSpace;
				// A new housing size changes army space, so every barrack restarts its training
				// schedule.
				foreach (SBarrack barrack in GLVar.barracks) {
					barrack.initTrainingCharateInvoke(null,null);
				}
			}
			if (this is SSpell_Forge || this is SBarrack||this is SAir_Defense||this is SAlliance_Castle||this is SLaboratory
			    ||this is STown_Hall||this is STroop_Housing||this is SWizard_Tower||this is STesla_Tower||this is SArcher_Tower) {
				sRole.ldle();
			}
		}
		
		
		// Towers with defender characters refresh them. Existing roles get the configured level,
		// or 1 in low resource mode. An archer tower also clones defenders up to DefenderCount at
		// the positions getSoldierCoordinates returns for its level.
		if(sRoles.Count>0){
			string defenderCharacter=buildingData.DefenderCharacter;
			int defenderCharacterLvl=1;
			if (!SCfg.isLowResource) {
				defenderCharacterLvl=buildingData.DefenderCharacterLvl;
			}
			int defenderCount=buildingData.DefenderCount;
			ArrayList al=SArcher_Tower.getSoldierCoordinates(lvl);
			if(this is SArcher_Tower)
			{
				SArcher_Tower tower=(SArcher_Tower)this;
				int i=0;
				foreach(SRole role in sRoles){
					role.lev=defenderCharacterLvl;
					tower.palyDial2();
					i++;
				}
				// i continues from the number of existing roles, so only the missing defenders are
				// created. al needs at least defenderCount positions.
				for(;i<defenderCount;i++)
				{
					GameObject obj = Utl.cloneRes("ui/prefab/"+defenderCharacter);
					if (obj != null) {
						MovieClipBehaviour mcb = STown.cloneRes(obj, mainPanel.transform).GetComponent<MovieClipBehaviour>();
						SRole role=obj.AddComponent<SRole>();
						obj.transform.localPosition=(Vector3)al[i];
						role.init(defenderCharacterLvl,null,null,this);
						sRoles.Add(role);
						tower.palyDial(GLVar.town_Hall.transform.localPosition);
					}
				}
			}
			if(this is SWizard_Tower)
			{
				SWizard_Tower tower=(SWizard_Tower)this;
				foreach(SRole role in sRoles){
					role.lev=defenderCharacterLvl;
					tower.palyDial2();
				}
			}
		}
		
		slider.gameObject.SetActive(false);
		NGUITools.SetActive(timeLabel.gameObject,false);
		// Only new buildings join defense.buildings.
		if (!IsUp) {
			defense.buildings.Add (this);
		}
		isBuildState = false;

		// Labels move 30 units down once no progress bar is shown, the same as in cancel.
		lvlLabel.transform.localPosition=lvlXY-new Vector3(0,30,0);
		nameLabel.transform.localPosition=nameXY-new Vector3(0,30,0);
		
		// 升级或建造完后更新围墙
		if(this is Wall)
		{
			if(IsUp){
				// An upgraded wall takes the sprite, positions and scales stored for its new level
				// in Wall.wallResources. A new wall instead places another wall at the next tile
				// when UIDataUtil allows it.
				WallResources wallRes=(WallResources)Wall.wallResources[stBuilding.lvl];
				if(wallRes!=null){
					UISprite mainSprite=mainPanel.transform.Find("mainSprite").GetComponent<UISprite>();
					mainSprite.spriteName=wallRes.mainSprite;
					mainPanel.gameObject.transform.localPosition=wallRes.mainPosition;
					mainSprite.gameObject.transform.localScale=wallRes.mainLocalScale;
					wallScript.bottomLeft.gameObject.transform.localPosition=wallRes.bottomLeftPosition;
					wallScript.bottomRight.gameObject.transform.localPosition=wallRes.bottomRightPosition;
					NGUITools.SetActive(wallScript.bottomLeft,true);
					NGUITools.SetActive(wallScript.bottomRight,true);
					UISprite[] sprites=mainPanel.GetComponentsInChildren<UISprite>();
					foreach(UISprite sprite in sprites){
						if(sprite.name!="mainSprite"){
							sprite.spriteName=wallRes.attachSprite;
							sprite.gameObject.transform.localScale=wallRes.attachLocalScale;
						}
					}
					NGUITools.SetActive(wallScript.bottomLeft,false);
					NGUITools.SetActive(wallScript.bottomRight,false);
					wallScript.init(this,WallScript.Type.init);
					twScale.from=mainPanel.transform.localScale*1.2f;
					twScale.to=mainPanel.transform.localScale;
				}
			}else{
				bool isCA = UIDataUtil.isCanAddNewObject(buildingData);
				if(isCA){
					Vector2 xy=STown.getNextXY(mapXY,tiled._num);
					GLVar.historicalCoordinates=mapXY;
					STown.self.addBuild(buildingData,xy);
				}
			}
		}
		// The builder goes home and the builder count is refreshed. Worker huts skip this.
		if (!(this is SWorker_Building)) {
			goHome ();
			STown.stUser.setLoadCurBuilder ();
		}
		// A new producer gets a fresh factory record with every date set to now. An upgraded
		// producer only has its upgrade completion date updated.
		if (buildingData.ProducesResource != "") {
			if(!IsUp)
			{
				StResourceFactory srf=new StResourceFactory();
				srf.clientId=stBuilding.id;
				srf.lastHarvestDate=Toolkit.DateEx.newDateLong(false);
				srf.lastUpgradeDate=Toolkit.DateEx.newDateLong(false);
				srf.upgradeCompleteDate=Toolkit.DateEx.newDateLong(false);
				StorageStruct.my.resourceFactorys.Add(srf);
			}else{
				StResourceFactory srf=StorageStruct.my.getresourceFactorys(stBuilding.id);
				if(srf!=null){
					srf.upgradeCompleteDate=Toolkit.DateEx.newDateLong(false);
				}
			}
			if (this is SGold_Mine) {
				if(!GLVar.goldMines.Contains(this)){
					GLVar.goldMines.Add (this);
				}
				// If the matching storage is full (GLVar.maxGold or maxElixir), the storage-full
				// icon is shown instead of starting the output timer.
				if (GLVar.maxGold) {
					showStorageFill();
				}else{
					resourcesTask();
				}
			}
			if (this is SElixir_Pump) {
				if(!GLVar.elixirPumps.Contains(this)){
					GLVar.elixirPumps.Add (this);
				}
				if (GLVar.maxElixir) {
					showStorageFill();
				}else{
					resourcesTask();
				}
			}
		}
		
				// 如果是新建，给建筑数组(存储，兵营等)添加数据
		if (!IsUp) {
			// 初始化存储上限
			if (this is SGold_Storage) {
				// New buildings go into the same GLVar lists that initBuilding fills for loaded
				// ones, and storage allocations are recomputed.
				GLVar.goldStorages.Add (this);
				STown.initAllocationGold();
			}
			if (this is SElixir_Storage) {
				GLVar.elixirStorages.Add (this);
				STown.initAllocationElixir();
			}
			if (buildingData.MaxStoredDarkElixir > 0) {
				GLVar.darkElixirStorages.Add(this);
			}
			if (this is STroop_Housing) {
				STroop_Housing house = (STroop_Housing)this;
				GLVar.troopHousings.Add (this);
			}
			if (this is SMortar) {
				GLVar.mortars.Add (this);
				SMortar mortar=(SMortar)this;
				mortar.palyDial(true,GLVar.town_Hall.transform.localPosition);
			}
			if (this is SCannon) {
				GLVar.cannons.Add (this);
				SCannon cannon=(SCannon)this;
				cannon.palyDial(true,GLVar.town_Hall.transform.localPosition);
			}
			if (this is SBow) {
				GLVar.bows.Add (this);
				SBow bow=(SBow)this;
				bow.palyDial(true,GLVar.town_Hall.transform.localPosition);
			}
			if (this is SArcher_Tower) {
				GLVar.archer_Towers.Add (this);
				SArcher_Tower archer_Tower=(SArcher_Tower)this;
				archer_Tower.palyDial(GLVar.town_Hall.transform.localPosition);
			}
			if (this is SWizard_Tower) {
				GLVar.wizard_Towers.Add (this);
				SWizard_Tower wizard_Tower=(SWizard_Tower)this;
				wizard_Tower.palyDial(GLVar.town_Hall.transform.localPosition);
			}
			if (this is SWorker_Building){
				GLVar.workers.Add(this);
				SWorker_Building worker=(SWorker_Building)this;
				NGUITools.SetActive(worker.movie.gameObject,true);
			}
		}

		if (this is SBarrack) {
			SBarrack barrack = (SBarrack)this;
			if (!IsUp) {
				GLVar.barracks.Add (this);
				// A new barrack gets an empty character factory record tied to its building id
				// before its local data loads.
				StCharacterFactory stcf = new StCharacterFactory ();
				stcf.cooldown = 0;
				stcf.userBuildingId = stBuilding.id;
				stcf.items = new System.Collections.ArrayList ();
				StorageStruct.my.characterFactorys.Add (stcf);
				barrack.initLocalData ();
			}
			// After any build or upgrade, the barrack, laboratory and spell forge timers restart
			// from now.
			barrack._uade.StCF.cooldown=Toolkit.DateEx.newDateLong(false);
			barrack.initTrainingCharateInvoke();
		}
		if (this is SLaboratory) {

			GLVar.laboratory = (SLaboratory)this;
			SLaboratory laboratory = (SLaboratory)this;
			if (!IsUp) {
				laboratory.initData ();
			}
			laboratory._uade.StLF.upgradeDate=Toolkit.DateEx.newDateLong(false);
			laboratory.initLaboratoryInvoke();
		}
		if (this is SSpell_Forge) {
			SSpell_Forge spell= (SSpell_Forge)this;
			GLVar.spell_Forge=(SSpell_Forge)this;
			if(!IsUp){
				spell.initSpellForgeData();
			}
			spell._uade.StSF.cooldown=Toolkit.DateEx.newDateLong(false);
			spell.initMakingSpellInvoke();
		}
		//设置动画状态
		restoreBuildingState(true);
		
		// From here IsUp stays true, so later builds count as upgrades and cancel resets the
		// building instead of removing it.
		IsUp = true;
		lvl = stBuilding.lvl;

		//5本大厅新升级或下载了烟囱的显示.
		if (this is STown_Hall) {
			STown_Hall st = (STown_Hall)this;
			st.controlSmoke();
		}
		
		//施法工坊的瀑布特效
		if (this is SSpell_Forge) {
			SSpell_Forge ssf = (SSpell_Forge)this;
			ssf.controlWater();
		}
		
		Database.Effect effect=data.DEffects.getByName ("Building Ready");
		if(effect!=null){
			Utl.playAudio(effect.Sound,0.2f);
		}
		UIPMyAnchor.self.initVisitSelfView ();
	}
		
	void goHome()
	{
		// Hands this building's builder to a worker hut and walks it to that hut's door, then
		// drops this building's reference to it. workerHome runs when the builder arrives.
		if (sfWorker != null) {
			SWorker_Building worker=SWorker_Building.getSleepWorKer(false);
			worker._Idle=true;
			worker.sfWorker=sfWorker;
			sfWorker.goHome(worker.door.transform.position,new AICallback(workerHome));
			sfWorker.worker_Building=worker;
			sfWorker=null;
		}
	}
	void workerHome(object obj)
	{
		// On arrival the worker leaves GLVar.characters, its hut is marked asleep, and the worker
		// object is destroyed. If this building was deactivated meanwhile, as cancel does for a
		// new building, the building object is destroyed too.
		SFWorker worker=((MonoBehaviour)obj).GetComponent<SFWorker>();
		if (GLVar.characters.Contains(worker)) {
			GLVar.characters.Remove(worker);
		}
		if (worker != null) {
			worker.worker_Building.sfWorker=null;
			worker.worker_Building.sleep=true;
			worker.finishWork();
			GameObject.Destroy(worker.gameObject);
			worker=null;
		}
		if (!this.gameObject.activeSelf) {
			Destroy(this.gameObject);
		}
		
	}
		
	public void cancel()
	{
		// Stops the countdown and construction state. A new building is hidden and dropped from
		// the player's records. An upgrade keeps its old level, restores that level's visuals and
		// restarts producer, barrack, laboratory and spell forge timers.
		Database.Building data = stBuilding.building();
		CancelInvoke("setSchedule");
		isBuildState = false;
		stBuilding.cooldown = 0;
		if(GLVar.buildUnits.Contains(this)){
			GLVar.buildUnits.Remove(this);
		}
		// 移除进度条
		slider.gameObject.SetActive(false);
		
		NGUITools.SetActive(timeLabel.gameObject,false);
		
		lvlLabel.transform.localPosition=lvlXY-new Vector3(0,30,0);
		nameLabel.transform.localPosition=nameXY-new Vector3(0,30,0);
		// 如果是新建，直接删除，不用调用复位动画
		if (!IsUp) {
			NGUITools.SetActive(this.gameObject, false);
			StorageStruct.my.buildings.Remove (stBuilding);
			defense.buildings.Remove(this);
		} else { // 如果是升级，复位动画
			if(sRole!=null&&sRole._movieClip!=null)
			{ 
				// An unfinished upgrade never raised stBuilding.lvl, so these visuals match the
				// old level.
				sRole.lev=stBuilding.lvl;
				if(this is SGold_Mine)
				{
					string movieClipName="Work_"+stBuilding.lvl;
					sRole._movieClip.movieClip.setSymbolName(movieClipName);
				}
				if(this is SElixir_Pump)
				{
					string movieClipName="Work_"+stBuilding.lvl;
					sRole._movieClip.movieClip.setSymbolName(movieClipName);
				}
				if(this is SCannon)
				{
					SCannon cannon=(SCannon)this;
					cannon.palyDial(true,GLVar.town_Hall.transform.localPosition);
				}
				if(this is SMortar)
				{
					SMortar mortar=(SMortar)this;
					mortar.palyDial(true,GLVar.town_Hall.transform.localPosition);
				}				
				if (this is SGold_Storage) {
					STown.initAllocationGold();
				}
				if (this is SElixir_Storage) {
					STown.initAllocationElixir();
				}
				if (this is SSpell_Forge || this is SBarrack||this is SAir_Defense||this is SAlliance_Castle||this is SLaboratory
				    ||this is STown_Hall||this is STroop_Housing||this is SWizard_Tower||this is STesla_Tower||this is SArcher_Tower) {
					sRole.ldle();
				}
				
			}
			//升级没成功，启动矿资源倒计时
			if (data.ProducesResource != "")
			{
				resourcesTask();
			}
			
			if (this is SSpell_Forge) {
				SSpell_Forge spell= (SSpell_Forge)this;
				GLVar.spell_Forge=(SSpell_Forge)this;
				spell._uade.StSF.cooldown=Toolkit.DateEx.newDateLong(false);
				spell.initMakingSpellInvoke();
			}
			if (this is SLaboratory) {
				GLVar.laboratory = (SLaboratory)this;
				SLaboratory laboratory = (SLaboratory)this;
				laboratory._uade.StLF.upgradeDate=Toolkit.DateEx.newDateLong(false);
				laboratory.initLaboratoryInvoke();
			}
			if (this is SBarrack) {
				SBarrack barrack = (SBarrack)this;
				barrack._uade.StCF.cooldown=Toolkit.DateEx.newDateLong(false);
				barrack.initTrainingCharateInvoke();
			}
		}
		
		// Called in both branches. For a deactivated new building, workerHome later destroys the
		// object.
		goHome();
		//5本大厅新升级或下载了烟囱的显示.
		if (this is STown_Hall) {
			STown_Hall st = (STown_Hall)this;
			st.controlSmoke();
		}
		
		//施法工坊的瀑布特效
		if (this is SSpell_Forge) {
			SSpell_Forge ssf = (SSpell_Forge)this;
			ssf.controlWater();
		}
		
		//设置动画状态
		restoreBuildingState(false);
	}
		
	public override void doAttack ()
	{
		_doAttack();
	}

	public override void doSearchTargert ()
	{
		_doSearchTargert();
	}

	public override void onBeTarget (SFUnit unit)
	{
		_onBeTarget(unit);
	}

	public override void onRelieve ()
	{
		_onRelieve();
	}
	/// <summary>
	/// 调用动画播放消亡，调用销毁自己.
	/// </summary>
	public override void onDead () {
		
		// 将攻击的建筑保存在手机里.
		FData.addDestroyBuilding (this);
		// Once the town hall falls, stownDead stays set for every later star check.
		if (this is STown_Hall) {
			STown.stownDead=true;
		}
		
		if(!(this is Wall)){
			STown.nowBuildingCount-=1;
			
			//0%-100% 映射为 1%-100%.
			int percent =(int)((1-(STown.nowBuildingCount / STown.buildingCount))*100);
						percent=percent<1?1:percent;
						percent=percent>100?100:percent;
						
			if(GLVar.currMode==GLVar.Mode.fight){
				StorageStruct.attLoot.attRate=percent;
				FData.attackSchedule (percent / (double)100);
			}
			
			//计算胜利点数
			int newstar =0;//结算摧毁的星星.
			// Stars: 3 at 100 percent. At 50 percent or more, 2 if the town hall is down, else 1.
			// Below 50, 1 only if the town hall is down. Example: 60 percent with the town hall
			// standing gives 1.
			if(percent>=100){
				newstar = 3;
			}else if(percent >=50){
				if(STown.stownDead){
					if(!STown.stUser.isPVE){
						//摧毁大厅任务
						UserTask.driveTask (UserTask.WIPEBUILDING, stBuilding.building().GID.ToString(), 1);
					}
					
					newstar=2;
				}else{
					newstar=1;
				}
			}else{
				if(STown.stownDead){
					newstar=1;
				}else{
					newstar=0;
				}
			}
			// Points are paid only when the star count rises, a third of lootPoint per new star.
			// Example: lootPoint 31, stars 1 to 3 gives newget 2, which would pay int(20.67) = 20.
			// The final-star rule pays 31 - int(10.33) = 21 instead, so all three stars sum to 31.
			if(newstar>FData.star){
				int newget =newstar-FData.star;
				int newpoint =(int)(StorageStruct.attLoot.lootPoint*(newget/(double)3));
				int pointold =(int)(StorageStruct.attLoot.lootPoint*(FData.star/(double)3));
				FData.star = newstar;
				if(newstar>=3 && newget!=3){
					newpoint = StorageStruct.attLoot.lootPoint-pointold;
				}
				FData.attackGetPoint(newget,newpoint);
			}
			Database.Building data=this.stBuilding.building();
			int exp=data.DestructionXP;
			// Destruction XP floats over the building and is added to the attack's points and to
			// FData.exp.
			if(exp > 0){
				GameObject expdrift = Utl.cloneRes("ui/prefab/Drift");
				Drift exp_drift = STown.cloneRes(expdrift, this.transform).GetComponent<Drift>();
				exp_drift.showDrift(Drift.Type.Exp, exp);
				FData.attackGetPoint(0,0,exp);
				FData.exp += exp;
			}
			//播放回放百分比.
			if (GLVar.currMode == GLVar.Mode.playBack) {
				UIPReplayAttack.self.refreshTopLeftView (percent ,FData.star);
			}
		}
		

		// _onDead runs after the stats above have read this building's data.
		_onDead ();

	}
	/// <summary>
	/// 受伤时显示血量条.
	/// </summary>
	public override void onHurt (int hurt, bool isSpell=false) {
		// Nothing happens without a record or data row, or once the building is dead.
		if (stBuilding == null) {
			return;
		}
		Database.Building data = stBuilding.building ();
		if (isDead || data == null) {
			return;
		}
		slider.gameObject.SetActive(true);
		//计算建筑占满血条的百分比.
		float proportion=hurt/(float)data.Hitpoints;
		currHitpoints-=hurt;
		if(data!=null)
		{
			setLifeBar (currHitpoints / (float)data.Hitpoints);
		}
		// bePlunder runs after onDead. If isDead is set by then, each holder gives up all it still
		// has.
		if (currHitpoints <= 0) {
			this.isSpell=isSpell;
			onDead ();
		}
		//随着血量减少掠夺.
		bePlunder(proportion);
		
	}
	/// <summary>
	/// 被掠夺,
	/// </summary>
	/// <param name="proportion">buiding血条占用百分比.</param>
	public void bePlunder(float proportion) {
		// Reset to 0 so buildings holding no resources play no pickup effect.
		plunderType = 0;
		float gold = 0;
		float elixir = 0;
		//掠夺
		int goldValue = 0;
		int elixirValue =0;
		
		float val=0;
		float max=0;
		Database.Building data = this.stBuilding.building ();
		if (this is SGold_Mine) {
			SGold_Mine goldMine = (SGold_Mine)this;
			// The hit's share plus the carried fraction is split into a whole part, taken now, and
			// a remainder, carried. Example: resources 1000, proportion 0.0125 and carry 0.6 give
			// 13.1, so 13 coins now and 0.1 carried. If less is left, or the building is dead, the
			// rest is taken and the holder drops to 0.
			gold=goldMine.resources*proportion+this.gold2;
			this.gold2=0;
			goldValue=(int)gold;
			if(goldValue<gold)
			{
				this.gold2=gold-goldValue;
			}
			if(goldMine.nowResources>=goldValue&&!isDead)
			{
				goldMine.nowResources-=goldValue;
			}else
			{
				goldValue=(int)goldMine.nowResources;
				goldMine.nowResources=0;
			}
			val=goldMine.nowResources;
			max=data.ResourceMax;
			plunderType = 1;
		}
		// Storages, pumps and the town hall repeat the same split. The town hall does it for gold
		// and elixir separately, using gold2 and elixir2.
		if (this is SGold_Storage) {
			SGold_Storage goldStorage = (SGold_Storage)this;
			gold=goldStorage.resources*proportion+this.gold2;
			this.gold2=0;
			goldValue=(int)gold;
			if(goldValue<gold)
			{
				this.gold2=gold-goldValue;
			}
			if(goldStorage.nowResources>=goldValue&&!isDead)
			{
				goldStorage.nowResources-=goldValue;
			}else
			{
				goldValue=(int)goldStorage.nowResources;
				goldStorage.nowResources=0;
			}
			val=goldStorage.nowResources;
			max=goldStorage.maxResources;
			plunderType = 1;
		}
		
		if(this is SElixir_Pump)
		{
			SElixir_Pump elixirPump=(SElixir_Pump)this;
			elixir=elixirPump.resources*proportion+this.elixir2;
			this.elixir2=0;
			elixirValue=(int)elixir;
			if(elixirValue<elixir)
			{
				this.elixir2=elixir-elixirValue;
			}
			if(elixirPump.nowResources>=elixirValue&&!isDead)
			{
				elixirPump.nowResources-=elixirValue;
			}else
			{
				elixirValue=(int)elixirPump.nowResources;
				elixirPump.nowResources=0;
			}
			val=elixirPump.nowResources;
			max=elixirPump.maxResources;
			plunderType = 2;
		}
		if(this is SElixir_Storage)
		{
			SElixir_Storage elixirStorage=(SElixir_Storage)this;
			elixir=elixirStorage.resources*proportion+this.elixir2;
			this.elixir2=0;
			elixirValue=(int)elixir;
			if(elixirValue<elixir)
			{
				this.elixir2=elixir-elixirValue;
			}
			if(elixirStorage.nowResources>=elixirValue&&!isDead)
			{
				elixirStorage.nowResources-=elixirValue;
			}else
			{
				elixirValue=(int)elixirStorage.nowResources;
				elixirStorage.nowResources=0;
			}
			val=elixirStorage.nowResources;
			max=elixirStorage.maxResources;
			plunderType = 2;
		}
		if (this is STown_Hall) {
			STown_Hall sth = (STown_Hall)this;
			gold = sth.gold_resources * proportion+this.gold2;
			this.gold2=0;
			goldValue = (int)gold;
			if(goldValue<gold)
			{
				this.gold2=gold-goldValue;
			}
			if(sth.now_gold_Resources>=goldValue&&!isDead)
			{
				sth.now_gold_Resources-=goldValue;
			}else
			{
				goldValue=(int)sth.now_gold_Resources;
				sth.now_gold_Resources=0;
			}
			elixir = sth.elixir_resources * proportion+this.elixir2;
			this.elixir2=0;
			elixirValue = (int)elixir;
			if(elixirValue<elixir)
			{
				this.elixir2=elixir-elixirValue;
			}
			if(sth.now_elixir_Resources>=elixirValue&&!isDead)
			{
				sth.now_elixir_Resources-=elixirValue;
			}else
			{
				elixirValue=(int)sth.now_elixir_Resources;
				sth.now_elixir_Resources=0;
			}
			
			// val and max set the effect size through getEffectNum. For the town hall both
			// resources are summed.
			val=sth.now_elixir_Resources+sth.now_gold_Resources;
			max = ( max = data.MaxStoredElixir + data.MaxStoredGold);
			plunderType = 3;
		}
		
		// ratio stays -1 unless a storage or pump lost something. In that case it holds the
		// remaining fill.
		float ratio =-1 ;
		if(goldValue>0)
		{
			if(this is SGold_Storage)
			{
				SGold_Storage goldStorage = (SGold_Storage)this;
				ratio = goldStorage.nowResources/goldStorage.maxResources;
			}
			// Every positive take is recorded through FData. Only fight mode also adds it to the
			// attack totals.
			FData.addRobResourceitem(this,goldValue,"Gold");
			if (GLVar.currMode == GLVar.Mode.fight) {
				StorageStruct.attLoot.attGetGold+=goldValue;
			}
		}
		if(elixirValue>0)
		{
			if(this is SElixir_Storage)
			{
				SElixir_Storage elixirPump=(SElixir_Storage)this;
				ratio = elixirPump.nowResources/elixirPump.maxResources;
			}
			if(this is SElixir_Pump)
			{
				SElixir_Pump elixirPump=(SElixir_Pump)this;
				ratio = elixirPump.nowResources/elixirPump.maxResources;			
			}
			FData.addRobResourceitem(this,elixirValue,"Elixir");
			if (GLVar.currMode == GLVar.Mode.fight) {
				StorageStruct.attLoot.attGetElixir+=elixirValue;
			}
		}
		
		// 矿，储存器内存量改变，切换动画
		if (ratio > -1) {
			string storageName=string.Empty;
			// Storages pick a fill sprite by ratio, e.g. 0.65 gives percent60. Pumps map the ratio
			// to Work, Half or Full, e.g. 0.5 gives Half.
			if (this is SGold_Storage || this is SElixir_Storage) {
				storageName="percent10";
				if (ratio >= 0.9f) {
					storageName="full";
				}else if (ratio >= 0.6f) {
					storageName="percent60";
				}else if (ratio >= 0.3f) {
					storageName="percent30";
				}
			}
			if (this is SElixir_Pump) {
				storageName="Full";
				if (ratio <= 0.3f) {
					storageName="Work";
				}else if (ratio <= 0.6f) {
					storageName="Half";
				}else {
					storageName="Full";
				}
			}
			if (storageName!=null) {
				sRole.storage(storageName);
			}
		}
		
		// 建筑受到攻击，播放加金币或加圣水
		if (plunderType == 1 || plunderType == 3) {
			// Effect size comes from the remaining amount over max. For example, 700 left of 1000
			// is 0.7, which loads coin3.
			if (showGold) {
				if (goldValue > 0) {
					GameObject obj = null;
					FPublic.playSound2("sfx/coins_collect_01");
					obj = Utl.cloneRes("buildings/Collect Gold/coin" + getEffectNum(val, max));
					
					showGold = false;
					STown.cloneRes (obj, this.gameObject.transform);
					//以45度角落下.
					obj.transform.localEulerAngles -= new Vector3 (90, 0, 0);
					//1.3秒播放一次.
					Invoke ("sfx_showGold",1.3f);
				}
			}
		}
		if (plunderType == 2 || plunderType == 3) {
			if (showElixir) {
				if (elixirValue > 0) {
					GameObject obj = null;
					FPublic.playSound2("sfx/elixir_collect_02");
					obj = Utl.cloneRes("buildings/Collect Elixir/eli" + getEffectNum(val, max));
					
					showElixir = false;
					STown.cloneRes (obj, this.gameObject.transform);
					//以45度角落下.
					obj.transform.localEulerAngles -= new Vector3 (90, 0, 0);
					Invoke ("sfx_showElixir",1.2f);
				}
			}
		}
	}
	//延迟后关闭bool变量.
	public void sfx_showGold () {
		// Scheduled by bePlunder. It lets the next gold effect play.
		showGold = true;
	}
	
	public void sfx_showElixir () {
		showElixir = true;
	}
	
	
		
	public override void onNear ()
	{
		_onNear();
	}
		
	public override void onSight ()
	{
		_onSight();
	}
		
	public override void onTick ()
	{
		_onTick();
	}

	
#region 资源
	public int getResourcesYield()
	{
		// Output since the last harvest at ResourcePerHour, doubled inside the boost window from
		// speedBegin to speedEnd, then clamped to 0..ResourceMax. A building mid-build, at level
		// 0, or with no factory record yields 0.
		Database.Building data = stBuilding.building ();
		double resourcesYield = 0;
		if (data != null) {
			double milliBetween = 0;
			double dayBetween = 0; 
			int yieldPerHour = data.ResourcePerHour;
			int maxResources = data.ResourceMax;
			long now = Toolkit.DateEx.newDateLong (false);
			StResourceFactory stResourceFactory=STown.stUser.getresourceFactorys(stBuilding.id);
			if(stResourceFactory!=null){
				long lastHarvestDate = stResourceFactory.lastHarvestDate;
				long lastUpgradeDate=stResourceFactory.lastUpgradeDate;
				long upgradeCompleteDate =stResourceFactory.upgradeCompleteDate;
				long speedBegin =stResourceFactory.speedBegin;
				long speedEnd = stResourceFactory.speedEnd;
				//正在建造中不会产出资源.
				if (stBuilding.cooldown == 0 && stBuilding.lvl > 0) {
					// If the boost had not ended by the last harvest, normal output is counted up
					// to boost start, double output for the overlap, and normal output after boost
					// end. Example: 100 per hour, harvest at 0h, boost from 1h to 3h, now 4h gives
					// 100 + 400 + 100 = 600.
					if (lastHarvestDate < speedEnd) {
						if (speedBegin > lastHarvestDate) {
							milliBetween = speedBegin - lastHarvestDate;
							dayBetween = milliBetween / 3600000d;
							resourcesYield += dayBetween * yieldPerHour;
						}
						if (now > speedEnd) {
							if(speedBegin>lastHarvestDate){
								milliBetween = speedEnd - speedBegin;
							}else{
								milliBetween = speedEnd - lastHarvestDate;
							}
							dayBetween = milliBetween / 3600000d;
							resourcesYield += dayBetween * yieldPerHour * 2;
							
							milliBetween = now - speedEnd;
							dayBetween = milliBetween / 3600000d;
							resourcesYield += dayBetween * yieldPerHour;
						} else {
							if(speedBegin>lastHarvestDate){
								milliBetween = now - speedBegin;
							}else{
								milliBetween = now - lastHarvestDate;
							}
							dayBetween = milliBetween / 3600000d;
							resourcesYield += dayBetween * yieldPerHour * 2;
						}
						
						
					}else{
						// If the boost ended before the last harvest, the whole interval counts at
						// the plain rate.
						milliBetween = now - lastHarvestDate;
						dayBetween = milliBetween / 3600000d;
						resourcesYield += dayBetween * yieldPerHour;
					}
					
				}
				// Example: 30 hours at 100 per hour against ResourceMax 2000 returns 2000.
				resourcesYield=resourcesYield>maxResources?maxResources:resourcesYield;
				resourcesYield=resourcesYield<0?resourcesYield=0:resourcesYield;
			}
		}
		return (int)resourcesYield;
	}

		
	/// <summary>
	/// 收取减速秒数资源.
	/// </summary>
	public void chargeResources()
	{
		// Collects only in the main mode and only when a factory record exists.
		if (GLVar.currMode != GLVar.Mode.main) {
			return;
		}
		StResourceFactory stResourceFactory=StorageStruct.my.getresourceFactorys(stBuilding.id);
		if(stResourceFactory!=null){
			// The amount is cut to the free storage space. Example: 500 produced, 9800 gold held
			// and a 10000 cap gives 200.
			int reduceSpeedGetResource=getResourcesYield();
			if (this is SGold_Mine) {
				double gold2=reduceSpeedGetResource+StorageStruct.my.gold;
				if(gold2>StorageStruct.my.getMaxGold()){
					reduceSpeedGetResource=StorageStruct.my.getMaxGold()-StorageStruct.my.gold;
				}
			}
			if(this is SElixir_Pump)
			{
				double elixir2=reduceSpeedGetResource+StorageStruct.my.elixir;
				if(elixir2>StorageStruct.my.getMaxElixir()){
					reduceSpeedGetResource=StorageStruct.my.getMaxElixir()-StorageStruct.my.elixir;
				}
			}
			// Resetting the harvest date to now restarts accumulation from zero, including any
			// amount cut above.
			stResourceFactory.lastHarvestDate=Toolkit.DateEx.newDateLong(false);
			Database.Building data = stBuilding.building();
			int max=0;
			GameObject collectEffect=null;
			switch(data.ProducesResource)
			{
			case("Gold"):
				max=data.ResourceMax;
				FPublic.playSound2("sfx/coins_collect_01");
				collectEffect=Utl.cloneRes("buildings/Collect Gold/coin"+getEffectNum(reduceSpeedGetResource,max));
				STown.stUser.changeGoldWithMaxMin(reduceSpeedGetResource,STown.stUser.getMaxGold(),0);
				STown.initAllocationGold();
				break;
			case("Elixir"):
				max=data.ResourceMax;
				FPublic.playSound2("sfx/elixir_collect_02");
				collectEffect=Utl.cloneRes("buildings/Collect Elixir/eli"+getEffectNum(reduceSpeedGetResource,max));
				STown.stUser.changeElixirWithMaxMin(reduceSpeedGetResource,STown.stUser.getMaxElixir(),0);
				STown.initAllocationElixir();
				break;
			// Dark elixir always uses effect size 1.
			case("DarkElixir"):
				collectEffect = Utl.cloneRes("buildings/Collect Elixir/eli"+1);
				StorageStruct.my.changeDarkElixirWithMax(reduceSpeedGetResource,0);
				break;
			}
			STown.cloneRes (collectEffect, this.gameObject.transform);
			collectEffect.transform.localEulerAngles -= new Vector3 (90, 0, 0);
			GameObject driftPrefab = Utl.cloneRes("ui/prefab/Drift");
			Drift drift = STown.cloneRes(driftPrefab, this.transform).GetComponent<Drift>();
			if (this is SGold_Mine) {
				drift.showDrift(Drift.Type.Gold, reduceSpeedGetResource);
			}
			if (this is SElixir_Pump) {
				drift.showDrift(Drift.Type.Elixir, reduceSpeedGetResource);
			}
			UIPMyAnchor.self.initVisitSelfView();
			// The server gets the collected amount and the new totals, then resourcesTask
			// reschedules the icons.
			Net.Client().harvestResource(stBuilding.id, reduceSpeedGetResource,StorageStruct.my.gold,StorageStruct.my.elixir,StorageStruct.my.darkElixir);
			resourcesTask();
		}
	}
	
	//UITweener,表现播放结束隐藏标签
	void callChargeResources(UITweener tween)
	{
		// Tween finish callback. It hides the tweened object if that object has a label.
		UILabel label=tween.GetComponent<UILabel>();
		if (label!=null) {
			NGUITools.SetActive(label.gameObject,false);
		}
	}

	
	/// <summary>
	/// 矿资源心跳计算资源变化
	/// </summary>
	public void resourcesTask()
	{
		//如果正在显示矿溢出窗口，不会显示资源满图标
		//如果正在建造不显示底部图标
		//如果不是大本营不显示底部图标
		if (panelCharge.stateType==Panel_Charge.Type.StorageFill||regen||stBuilding.cooldown>0||GLVar.currMode!=GLVar.Mode.main) {
			return;
		}
		// Only mines and pumps with a factory record continue.
		if (!(this is SGold_Mine) && !(this is SElixir_Pump)) {
			return;
		}
		StResourceFactory stResourceFactory=STown.stUser.getresourceFactorys(stBuilding.id);
		if(stResourceFactory==null){
			return;
		}
		//当前资源数量,单位个
		Database.Building data=stBuilding.building();
		double resources=getResourcesYield();
		//生成能力,单位个每小时.
		double hourResources=data.ResourcePerHour;
		long speedBegin =stResourceFactory.speedBegin;
		long speedEnd = stResourceFactory.speedEnd;
				long now = Toolkit.DateEx.newDateLong(false);
				// During a boost the rate doubles, and the task is rescheduled for the boost's
				// end, rounded up to whole seconds. The timings are then recomputed at the normal
				// rate.
				if (speedBegin <= now && now <= speedEnd) {
					hourResources=hourResources*2;
					CancelInvoke("resourcesTask");
					int times =Mathf.CeilToInt((speedEnd - now) / 1000f);
					Invoke ("resourcesTask", times);
				}
					
		int resourcesRange=data.ResourceIconLimit;
		int resourcesMax=data.ResourceMax;
		if (resources < resourcesMax) {
			//12d/3600000d*1000d=秒
			double ms = (hourResources / 3.6e+06) * 1000;
			double dif;
			float second;
			float time;
			// Below ResourceIconLimit the collect icon is hidden and scheduled for when output
			// reaches the limit, plus one second. Example: limit 100, 40 stored, 1 per second
			// gives ceil(60) + 1 = 61 seconds.
			if(resources<resourcesRange){
				CancelInvoke("showCharge");
				dif=resourcesRange-resources;
				second = (float)(dif/ms);
				time =Mathf.CeilToInt(second)+1;
				sRole.work();
				panelCharge.hideCharge();
				Invoke ("showCharge", time);
			}else{
				showCharge();
			}
			// The full icon is timed the same way against ResourceMax. Its previous timer is
			// cancelled first so timers do not pile up.
			dif=resourcesMax-resources;
			second = (float)(dif/ms);
			time =Mathf.CeilToInt(second)+1;
			CancelInvoke("showChargeFill");
			Invoke ("showChargeFill", time);
		} else {
			showChargeFill();
		}
	}
		
	public void CancelCharge()
	{
		// Stops both pending icon timers. updateBuildingState calls this when a collector starts
		// upgrading.
		CancelInvoke("showCharge");
		CancelInvoke("showChargeFill");
	}
	public void showCharge()
	{
		// Collect icon: the pump plays its half animation and the mine keeps working.
		panelCharge.showCharge();
		if(this is SElixir_Pump){
			sRole.half();
		}
		if(this is SGold_Mine){
			sRole.work();
		}
	}
	public void showChargeFill()
	{
		// Collector full: the pump shows full and the mine stops.
		panelCharge.showChargeFill();
		if(this is SElixir_Pump){
			sRole.full();
		}
		if(this is SGold_Mine){
			sRole.stop();
		}
	}
	
	public void showStorageFill()
	{
		// Only for finished buildings. resourcesTask returns early while panelCharge is in the
		// StorageFill state.
		if(stBuilding.cooldown==0){
			panelCharge.showStorageFill();
			if(this is SGold_Mine){
				sRole.stop();
			}
			if(this is SElixir_Pump){
				sRole.stop();
			}
		}
	}
			
	public int getEffectNum(float num,float max)
	{
		// Maps a fill fraction to effect size 1..4 with strict bounds: 0.9 gives 3, 0.91 gives 4,
		// 0.3 gives 1. A zero max makes the float division infinite or NaN, which gives 4 or 1.
		float percent = num / max;
		if (percent > 0.9f) {
			return 4;
		} else if (percent > 0.6f) {
			return 3;
		} else if (percent > 0.3f) {
			return 2;
		} else {
			return 1;
		}
	}
			
#endregion
		
	//建造状态-工程图，工人动作
	public void addBuildingState(bool load=false)
	{
		// Starts the display for a new building. It joins buildUnits once, gets a fence, has its
		// main panel hidden, and gets a builder. With load true the builder appears at the fence
		// point and no start sound plays. Otherwise a sleeping worker walks from its hut door.
		// Worker huts stop after registration.
		if(!GLVar.buildUnits.Contains(this)){
			GLVar.buildUnits.Add(this);
		}
		if (this is SWorker_Building) {
			return;
		}
		GameObject fab = Utl.cloneRes("ui/prefab/Fence_const");
		FenceConst fc=fab.GetComponent<FenceConst>();
		if(fc!=null){
			fc.init(this);
			STown.cloneRes(fc.gameObject,transform);
		}
		this.fc=fc;
		Transform mainSprite=mainPanel.transform.Find("mainSprite");
		if(mainSprite!=null)
		{
			Vector3 xy=Vector3.one;
			fc.transform.localPosition=xy;
			if(this is STesla_Tower)
			{
				fc.transform.localScale=new Vector3(0.7f,0.7f,1);
			}
			fc.name="Fence_const";
			NGUITools.SetActive(fc.upSprite.gameObject,false);
			// The main panel is hidden only when it has a mainSprite child.
			NGUITools.SetActive(mainPanel.gameObject,false);
		}
		// Walls get no builder and no start sound.
		if (!(this is Wall)) {
			if (load) {
				STown.getSFWorker(fc.fenceConstPoint,this);
			} else {
				SWorker_Building worker=SWorker_Building.getSleepWorKer(true);
				if(worker!=null)
				{
					STown.getSFWorker(worker.door.transform,this,worker.sfWorker);
					worker.sleep=false;
					worker._Idle=false;
				}
			}
			
			Database.Effect effect=data.DEffects.getByName("Start Building");
			if(effect!=null&&!load){
				FPublic.playSound2(effect.Sound);
			}
		}
	}
	
	//更新建造状态，工程图，工人动作
	public void updateBuildingState(bool load=false)
	{
		// Starts the display for an upgrade. Barrack, laboratory and spell forge timers stop
		// first, collectors stop their icon timers, and the main panel stays visible behind the
		// fence.
		if(!GLVar.buildUnits.Contains(this)){
			GLVar.buildUnits.Add(this);
		}
		if (this is SWorker_Building) {
			return;
		}
		if(this is SBarrack){
			SBarrack barrack=(SBarrack)this;
			barrack.cancelTrainingCharateInvoke();
		}
		if (this is SLaboratory) {
			SLaboratory laboratory=(SLaboratory)this;
			laboratory.cancelLaboratoryInvoke();
		}
		if (this is SSpell_Forge) {
			SSpell_Forge spell=(SSpell_Forge)this;
			spell.cancelMakingSpellInvoke();
			
		}
		GameObject fab = Utl.cloneRes("ui/prefab/Fence_const");
		FenceConst fc=fab.GetComponent<FenceConst>();
		if(fc!=null){
			fc.init(this);
			STown.cloneRes(fc.gameObject,transform);
		}
		this.fc=fc;
		Transform mainSprite=mainPanel.transform.Find("mainSprite");
		if(mainPanel!=null)
		{
			Vector3 xy;
			if(this is STown_Hall)
			{
				// The fence sits 10 units lower for the town hall and 10 units higher for other
				// buildings.
				xy=new Vector3(0,-10,-1);
			}
			else
			{
				xy=new Vector3(0,10,-1);
			}
			fc.transform.localPosition=xy;
			if(this is STesla_Tower)
			{
				fc.transform.localScale=new Vector3(0.7f,0.7f,1);
			}
			fc.name="Fence_const";
			// restoreBuildingState turns defence dials back on only when newSprite is inactive, as
			// it is set here.
			NGUITools.SetActive(fc.newSprite.gameObject,false);
			if(sRole!=null)
			{
				if(this is SGold_Mine || this is SElixir_Pump){
					CancelCharge();
					sRole.stop();
				}
				if(this is SCannon)
				{
					SCannon cannon=(SCannon)this;
					cannon.palyDial(false,GLVar.town_Hall.transform.localPosition);
				}
				if(this is SMortar)
				{
					SMortar mortar=(SMortar)this;
					mortar.palyDial(false,GLVar.town_Hall.transform.localPosition);
				}
				if(this is SBow)
				{
					SBow bow=(SBow)this;
					bow.palyDial(false,GLVar.town_Hall.transform.localPosition);
				}
			}
			if(panelCharge!=null){
				panelCharge.hideCharge();
			}
			//5本大厅升级或者下载了烟囱的显示.
			if (this is STown_Hall) {
				STown_Hall st = (STown_Hall)this;
				st.controlSmoke();
			}
		}
		if (!(this is Wall)) {
			if (load) {
				STown.getSFWorker(fc.fenceConstPoint, this);
			} else {
				SWorker_Building worker=SWorker_Building.getSleepWorKer(true);
				if(worker!=null)
				{
					STown.getSFWorker(worker.door.transform,this,worker.sfWorker);
					worker.sleep=false;
					worker._Idle=false;
				}
			}
			
			Database.Effect effect=data.DEffects.getByName("Start Building");
			if(effect!=null&&!load){
				FPublic.playSound2(effect.Sound);
			}
		}
	}
	//更新动画状态，完成建造与取消建造
	public void restoreBuildingState(bool isPaly)
	{
		// Finds the fence by name. It plays the fence when isPaly is true (a completed build) and
		// destroys it otherwise (a cancel). The fc field is cleared either way.
		Transform trans=this.transform.Find("Fence_const");
		bool isSp=false;
		if(trans!=null)
		{
			FenceConst fc=trans.GetComponent<FenceConst>();
			if(fc!=null)
			{
				isSp=fc.newSprite.gameObject.activeSelf;
				if(isPaly)
				{
					fc.play();
				}else
				{
					GameObject.Destroy(trans.gameObject);
				}
			}
			this.fc=null;
		}
		
		if(!isSp)
		{
			if(this is SCannon)
			{
				SCannon cannon=(SCannon)this;
				cannon.palyDial(true,GLVar.town_Hall.transform.localPosition);
			}
			if(this is SMortar)
			{
				SMortar mortar=(SMortar)this;
				mortar.palyDial(true,GLVar.town_Hall.transform.localPosition);
			}
			if(this is SBow)
			{
				SBow bow=(SBow)this;
				bow.palyDial(true,GLVar.town_Hall.transform.localPosition);
			}
		}
	}
	
	public void addExp()
	{
		// Exp is twice the build time in minutes. Example: 1 day, 2 hours and 30 minutes is 1590
		// minutes, giving 3180.
		Database.Building data=stBuilding.building ();
		int d=data.BuildTimeD;
		int h=data.BuildTimeH;
		int m=data.BuildTimeM;
		int miniute=d*24*60+h*60+m;
		int exp=miniute*2;
		UIDataUtil.addUserExp(exp);
	}
}
