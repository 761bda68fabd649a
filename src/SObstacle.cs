/*
 * Handles an obstacle on the town map: loading it, clearing it over time with a worker, and paying
 * out rewards when clearing ends. initObstacle registers the obstacle and, if a clear is already
 * in progress, calls updateObstacleState to add the fence and a worker. setSchedule then ticks
 * once a second off stObstacle.cooldown in milliseconds until it reaches zero, then tells the
 * server, grants experience and loot, frees the map tiles and hides the visuals. fastObstacle
 * jumps straight to that finish, and cancel stops the timer and sends the worker home through
 * goHome and workerHome. Tombstones share GLVar.tombStones, which lootObstacle clears all
 * together.
 */
using UnityEngine;
using System.Collections.Generic;
using UICamera = UICameraEx;
using pumpkin.display;

/// <summary>
/// 障碍物.
/// </summary>
public class SObstacle : SMapUnit {
	public StObstacle stObstacle;
	/// <summary>
	/// Static handle set to the most recently constructed instance.
	/// </summary>
	public static new SObstacle self;
	public SObstacle(){
		self = this;
	}
	public void initObstacle (STown.State state,StObstacle stObstacle) {
		this.stObstacle=stObstacle;
		id=stObstacle.obstacle().ID;
		// Tombstones are collected at load time so that lootObstacle can clear all of them at
		// once.
		if(this is STombStone)
		{
			GLVar.tombStones.Add(this);
		}
		init(stObstacle.x,stObstacle.y,stObstacle.name(),1,state);
		// A positive cooldown means clearing was already under way, so the fence and worker are
		// restored with load set to true.
		if (this.stObstacle.cooldown>0) {
			updateObstacleState(true);
		}
	}

	public void addObstacle() {
		StorageStruct.my.obstacles.Add(stObstacle);
	}
	/// <summary>
	///设置进度条
	/// </summary>
	public void setSchedule ()
	{
		Database.Obstacle ob = stObstacle.obstacle();
		// Progress is the share of clear time already used; for example ClearTimeSeconds 10 with
		// cooldown 4000 gives 1 - 4000/10000 = 0.6.
		float f = ob.ClearTimeSeconds * 1000;
		float fff = 1- stObstacle.cooldown/f;
		_setSchedule( fff);

		if (stObstacle.cooldown > 0) {
			lvlLabel.transform.localPosition = lvlXY ;
			nameLabel.transform.localPosition = nameXY;
			slider.gameObject.SetActive(true);
			NGUITools.SetActive(timeLabel.gameObject, true);
			timeLabel.text=UIDataUtil.getTimeStrMS(stObstacle.cooldown,false);
			// The remaining time is shown before 1000 ms is taken off, and the method schedules
			// itself again one second later.
			stObstacle.cooldown-=1000;
			Invoke("setSchedule",1f);
		} else {
			// Clearing is done: the cooldown is clamped to zero, the server is told, experience
			// and loot are paid, and the obstacle is taken out of storage, defense and its lattice
			// cells.
			stObstacle.cooldown=0;
			UIMainBotAnchor.self.hideBotWhenRemoveFinish(this);
			if(GLVar.buildUnits.Contains(this))GLVar.buildUnits.Remove(this);

			Net.Client().removeObstacleFinish(stObstacle.id);
			int exp = addExp();
			lootObstacle(exp);
			lvlLabel.transform.localPosition = lvlXY - new Vector3(0, 30, 0);
			nameLabel.transform.localPosition = nameXY - new Vector3(0, 30, 0);
			slider.gameObject.SetActive(false);
			NGUITools.SetActive(timeLabel.gameObject, false);
			isBuildState=false;
			
			StorageStruct.my.obstacles.Remove(stObstacle);
			defense.obstacles.Remove(this);
			STown.emptyLattice(poor(nowXY,initXY),tiled._num,this );
			// id 0 and isClick false leave the object as an inert shell; workerHome destroys it
			// once mainPanel is hidden.
			id=0;

			isClick=false;
			if(GLVar.selectedUnit != null && GLVar.selectedUnit == this){
				GLVar.selectedUnit=null;
			}
			NGUITools.SetActive(mainPanel.gameObject, false);
			NGUITools.SetActive(shadowSprite.gameObject, false);
			NGUITools.SetActive(turfSprite.gameObject, false);
			NGUITools.SetActive(nameLabel.gameObject, false);
			StorageStruct.my.setLoadCurBuilder();
			UIPMyAnchor.self.initVisitSelfView();
		}
	}
	/// <summary>
	///工人回家
	/// </summary>
	public void goHome(){
		if(sfWorker!=null){
			// The worker is handed to a sleeping worker building and walks there, and workerHome
			// runs on arrival.
			SWorker_Building workerBuilding=SWorker_Building.getSleepWorKer(false);
			workerBuilding._Idle=true;
			workerBuilding.sfWorker=sfWorker;
			sfWorker.goHome(workerBuilding.transform.position,workerHome);
			sfWorker.worker_Building=workerBuilding;
			sfWorker=null;
		}
	}

	/// <summary>
	///工人到家
	/// </summary>
	private void workerHome(object obj){
		SFWorker worker=((MonoBehaviour)obj).GetComponent<SFWorker>();
		if(GLVar.characters.Contains(worker))GLVar.characters.Remove(worker);
		if(worker!=null){
			worker.worker_Building.sfWorker=null;
			worker.worker_Building.sleep=true;
			worker.finishWork();
			Destroy(worker.gameObject);
		}
		// A hidden main panel means the obstacle was cleared, so the leftover object is destroyed
		// once its worker has gone home.
		if(!mainPanel.gameObject.activeSelf){
			Destroy(gameObject);
		}
	}
	
	public void fastObstacle() {
		// The pending tick is cancelled before setSchedule is called directly, so the finish
		// branch runs only once.
		CancelInvoke("setSchedule");
		stObstacle.cooldown = 0;
		setSchedule();
	}

	public void cancel() {
		// Stops clearing without reward: the timer stops, the worker leaves and the fence and
		// progress display are removed.
		CancelInvoke("setSchedule");
		goHome();
		isBuildState=false;
		stObstacle.cooldown=0;
		if(GLVar.buildUnits.Contains(this))GLVar.buildUnits.Remove(this);
		slider.gameObject.SetActive(false);
		NGUITools.SetActive(timeLabel.gameObject, false);
		lvlLabel.transform.localPosition = lvlXY - new Vector3(0, 30, 0);
		nameLabel.transform.localPosition = nameXY - new Vector3(0, 30, 0);
		Transform fence_const=transform.Find("Fence_const");
		if(fence_const!=null){
			GameObject.Destroy(fence_const.gameObject);
		}
	}
	public override void doAttack(){}
	
	public override void doSearchTargert(){
		_doSearchTargert();
	}
	
	public override void onBeTarget(SFUnit unit){
		_onBeTarget(unit);
	}
	
	public override void onDead(){
		_onDead();
	}
	
	public override void onHurt(int hurt, bool isSpell = false){
	}
	public override void onNear(){
		_onNear();
	}
	public override void onSight(){
		_onSight();
	}
	public override void onTick(){
		_onTick();
	}
	
	public override void onRelieve(){
		_onRelieve();
	}

	/// <summary>
	///更新障碍物状态
	/// </summary>
	public void updateObstacleState(bool load=false){
		if(!GLVar.buildUnits.Contains(this))GLVar.buildUnits.Add(this);
		// The fence prefab is named "Fence_const" so that cancel and initLocalPosition can find it
		// with transform.Find.
		GameObject obj1 = Utl.cloneRes("ui/prefab/Fence_const");
		FenceConst script1=obj1.GetComponent<FenceConst>();
		if(script1!=null)
		{
			script1.init(this);
			STown.cloneRes(script1.gameObject, transform);
			Vector3 position=new Vector3(0,10,-12);
			script1.transform.localPosition=position;
			script1.name="Fence_const";
			fc= script1;
			NGUITools.SetActive(script1.newSprite.gameObject, false);
			NGUITools.SetActive(script1.upSprite.gameObject, false);
			// On load the worker is made at the fence point; otherwise a sleeping worker building
			// gives its worker and is marked busy.
			if(load){
			 	STown.getSFWorker(fc.fenceConstPoint,this);
			}else{
				SWorker_Building worker= SWorker_Building.getSleepWorKer(true);
				if(worker!=null){
					STown.getSFWorker(worker.transform,this,worker.sfWorker);					
					worker.sleep=false;
					worker._Idle=false;
				}
			}
		}
	}

	public int addExp() {
		Database.Obstacle ob = stObstacle.obstacle();
		int clearCost = ob.ClearCost;
		int exp = 0;
		// Experience follows clear cost in bands: up to 1000 gives 3, up to 10000 gives 5, above
		// that 7; for example cost 5000 gives 5.
		if (clearCost <= 1000) exp = 3;
		else if (clearCost <= 10000) exp = 5;
		else if (clearCost > 10000) exp = 7;
		UIDataUtil.addUserExp(exp);
		return exp;
	}
	/// <summary>
	/// Lootings the obstacle.
	/// </summary>
	public void lootObstacle(int exp) {
		// Loot is paid only in the player's own town mode.
		if (GLVar.currMode != GLVar.Mode.own) return;
		
		//获得物资数量
		int lootCount = stObstacle.obstacle().LootCount;
		//获得资源类型
		string resource = stObstacle.obstacle().LootResource;
		//墓碑的物资增加判断
		//判断当前是否为墓碑，若为墓碑，处理墓碑相关的物资
		if (this is STombStone) {
			//获得所有墓碑数量
			int count = GLVar.tombStones.Count;
			
			// Each tombstone shows an Elixir drift and has its lattice cell freed, whatever the
			// LootResource is.
			foreach (STombStone o in GLVar.tombStones) {
				//生成飘字效果
				GameObject res = Utl.cloneRes("ui/prefab/Drift");
				Drift drift = STown.cloneRes(res, o.transform).GetComponent<Drift>();
				drift.showDrift(Drift.Type.Elixir, lootCount);
				//释放格子
				Vector2 xy = o.mapXY;
				GLVar.lattices[(int)xy.x, (int)xy.y] = null;
			}
			if (count > 0) {
				Database.Effect effect = data.DEffects.getByName("Clear Tombstone");
				if (effect != null) FPublic.playSound2(effect.Sound);
				Net.Client().destoryTombStone(count);
				GLVar.tombStones.Clear();
				
				// Tombstones pay once per stone; for example 3 stones with LootCount 10 give 30 of
				// the resource.
				UIDataUtil.changeResAndResetAllocation(resource, lootCount * count);
				UIPMyAnchor.self.initVisitSelfView();
			}
		} else {
			if (lootCount > 0) {
				UIDataUtil.changeResAndResetAllocation(resource, lootCount);
				// Only diamond loot shows a drift, and it carries both the experience and the
				// amount.
				if (resource == "Diamonds") {
					GameObject res = Utl.cloneRes("ui/prefab/Drift");
					Drift drift = STown.cloneRes(res, transform).GetComponent<Drift>();
					drift.showDrift(Drift.Type.Diamonds_Exp, exp, lootCount);
				}
			}
		}
	}
}
