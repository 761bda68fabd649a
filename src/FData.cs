/*
 * Buffers attack events during a fight and sends them to the server in batches keyed by the last
 * attack report id. Each add method appends under one shared lock to a lazily created list. If no
 * send is pending, it arms a timer that calls the matching send method after 10000. Each send
 * method posts its list and clears it inside the same lock. init() resets counters, timers and
 * lists before an attack. endAttacking() flushes the pending batches at once, settles the points,
 * reports the end, and sets stopAttacking so later sends are dropped.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Threading;

public class FData  {

	public static CocService.RobResource _robResource;
	public static CocService.DestroyBuildings _destroyBuildings;
	public static CocService.DestroyTraps _destroyTraps;
	public static CocService.NAttackPoints _nAttackPoints;
	public static CocService.Deads _deads;
	public static Timer sendHarvestTimeer;
	public static Timer sendDestroyBuildingTimeer;
	public static Timer sendDestroyTrapTimeer;
	public static Timer sendDropCharacterTimeer;
	public static Timer sendDeadTimeer;
	/// <summary>
	/// True while a batch timer is armed, so adds within one window join the same send instead of
	/// arming another timer.
	/// </summary>
	private static bool isSendHarvest;
	private static bool isSendDestroyBuilding;
	private static bool isSendDestroyTrap;
	private static bool isSendDropCharacter;
	private static bool isSendDead;
	/// <summary>
	/// Guards all five lists and the pending flags between the timer threads and callers.
	/// </summary>
	private static readonly object dataLock = new object();

	public FData(){
		self = this;
	}

	public static FData self = null;

	/// <summary>
	/// Setting stopAttacking here means every send outside fight mode is silently skipped.
	/// </summary>
	public static void init(){
		try
		{
			_point = 0;
			_exp = 0;
			_star = 0;
			bool40 = false;
			bool90 = false;
			if(sendHarvestTimeer != null)
			{
				sendHarvestTimeer.Dispose();
			}
			if(sendDeadTimeer != null)
			{
				sendDeadTimeer.Dispose();
			}
			if(sendDestroyBuildingTimeer != null)
			{
				sendDestroyBuildingTimeer.Dispose();
			}
			if(sendDestroyTrapTimeer != null)
			{
				sendDestroyTrapTimeer.Dispose();
			}
			if(sendDropCharacterTimeer != null)
			{
				sendDropCharacterTimeer.Dispose();
			}
			if(robResource != null)
			{
				robResource.items.Clear();
			}
			if(destroyBuildings != null)
			{
				destroyBuildings.ids.Clear();
			}
			if(destroyTraps != null)
			{
				destroyTraps.ids.Clear();
			}
			if(nAttackPoints != null)
			{
				nAttackPoints.attackPoints.Clear();
			}
			if(deads != null)
			{
				deads.deads.Clear();
			}
			if(GLVar.currMode == GLVar.Mode.fight)
			{
				stopAttacking = false;
			}
			else
			{
				stopAttacking = true;
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// The five getters create their payload and an empty ArrayList on first use, so callers never
	/// see a null list.
	/// </summary>
	public static CocService.DestroyBuildings destroyBuildings
	{
		get
		{
			if(_destroyBuildings == null)
			{
				_destroyBuildings = new CocService.DestroyBuildings();
				_destroyBuildings.ids = new System.Collections.ArrayList();
			}
			return _destroyBuildings;
		}
		set
		{
			_destroyBuildings = value;
		}
	}

	public static CocService.DestroyTraps destroyTraps
	{
		get
		{
			if(_destroyTraps == null)
			{
				_destroyTraps = new CocService.DestroyTraps();
				_destroyTraps.ids = new System.Collections.ArrayList();
			}
			return _destroyTraps;
		}
		set
		{
			_destroyTraps = value;
		}
	}

	public static CocService.NAttackPoints nAttackPoints
	{
		get
		{
			if(_nAttackPoints == null)
			{
				_nAttackPoints = new CocService.NAttackPoints();
				_nAttackPoints.attackPoints = new System.Collections.ArrayList();
			}
			return _nAttackPoints;
		}
		set
		{
			_nAttackPoints = value;
		}
	}

	public static CocService.Deads deads
	{
		get
		{
			if(_deads == null)
			{
				_deads = new CocService.Deads();
				_deads.deads = new System.Collections.ArrayList();
			}
			return _deads;
		}
		set
		{
			_deads = value;
		}
	}


	public static CocService.RobResource robResource
	{
		get
		{
			if(_robResource == null)
			{
				_robResource = new CocService.RobResource();
				_robResource.items = new System.Collections.ArrayList();
			}
			return _robResource;
		}
		set
		{
			_robResource = value;
		}
	}

	public static void addRobResourceitem(SBuilding sBuilding, int num, string type){
		try
		{
			lock(dataLock)
			{
				System.Collections.ArrayList list = FData.robResource.items;
				int spawner_id = 0;
				// Only gold mines and elixir pumps are reported by building id; loot from any
				// other building is pooled under id 0.
				if(sBuilding is SGold_Mine || sBuilding is SElixir_Pump)
				{
					spawner_id = sBuilding.stBuilding.id;
				}
				// Items merge by building id and resource type. For example, 50 then 30 of the
				// same type from two non-pump buildings become one item with num 80.
				foreach(CocService.RobResourceItem item in list)
				{
					if(item.userBuildingId == spawner_id && type == item.resourceType)
					{
						item.num += num;
						return;
					}
				}
				CocService.RobResourceItem robItem = new CocService.RobResourceItem();
				robItem.num = num;
				robItem.userBuildingId = spawner_id;
				robItem.resourceType = type;
				list.Add(robItem);
				
				if(!isSendHarvest)
				{
					isSendHarvest = true;
					sendHarvestTimeer = Toolkit.TimerEx.schedule(sendHarvest, null, 10000);
				}
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	public static void sendHarvest(object obj){
		try
		{
			if(stopAttacking)
			{
				return;
			}
			// The report id is read before taking the lock, so a batch goes out under whatever id
			// is current when the timer fires.
			int reportId = StorageStruct.my.lastAttackReportId;
			lock(dataLock)
			{
				Net.Client().harvest(reportId, robResource);
				// Cleared right after the call; adds wait on the same lock, so nothing lands
				// between the call and Clear.
				robResource.items.Clear();
				isSendHarvest = false;
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	public static void addDestroyBuilding(SBuilding sBuilding){
		try
		{
			lock(dataLock)
			{
				System.Collections.ArrayList list = FData.destroyBuildings.ids;
				int id = sBuilding.stBuilding.id;

				// A building id already in the batch is ignored, so it is reported once per batch.
				foreach(int number in list)
				{
					if(number == id)
					{
						return;
					}
				}
				list.Add(id);
			
				if(!isSendDestroyBuilding)
				{
					isSendDestroyBuilding = true;
					sendDestroyBuildingTimeer = Toolkit.TimerEx.schedule(sendDestroyBuilding, null, 10000);
				}
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}
	
	public static void sendDestroyBuilding(object obj){
		try
		{
			if(stopAttacking)
			{
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			lock(dataLock)
			{
				Net.Client().destroyBuilding(reportId, destroyBuildings);
				destroyBuildings.ids.Clear();
				isSendDestroyBuilding = false;
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	public static void addDestroyTrap(STrap sTrap){
		try
		{
			lock(dataLock)
			{
				System.Collections.ArrayList list = FData.destroyTraps.ids;
				// Trap ids are deduplicated per batch in the same way as buildings.
				int id = sTrap.stTrap.id;
			
				foreach(int number in list)
				{
					if(number == id)
					{
						return;
					}
				}
				list.Add(id);
			
				if(!isSendDestroyTrap)
				{
					isSendDestroyTrap = true;
					sendDestroyTrapTimeer = Toolkit.TimerEx.schedule(sendDestroyTrap, null, 10000);
				}
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}
	
	public static void sendDestroyTrap(object obj){
		try
		{
			if(stopAttacking)
			{
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			lock(dataLock)
			{
				Net.Client().destroyTrap(reportId, destroyTraps);
				destroyTraps.ids.Clear();
				isSendDestroyTrap = false;
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	public static void addDropCharacter(StAttackArmy attackArmy){
		try
		{
			if(attackArmy == null)
			{
				return;
			}
			// The point is built outside the lock; drops are never merged or deduplicated, so each
			// call adds one entry.
			CocService.NAttackPoint nAttackPoint = new CocService.NAttackPoint();
			nAttackPoint.lazyTimeMs = attackArmy.lazyTimeMs;
			nAttackPoint.x = attackArmy.x;
			nAttackPoint.y = attackArmy.y;
			nAttackPoint.objId = attackArmy.gid;

			lock(dataLock)
			{
				nAttackPoints.attackPoints.Add(nAttackPoint);

				if(!isSendDropCharacter)
				{
					isSendDropCharacter = true;
					sendDropCharacterTimeer = Toolkit.TimerEx.schedule(sendDropCharacter, null, 10000);
				}
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}
	
	public static void sendDropCharacter(object obj){
		try
		{
			// Drops are also not sent while StorageStruct.my.newbie equals 11.
			if(stopAttacking || StorageStruct.my.newbie == 11)
			{
				return;
			}

			int reportId = StorageStruct.my.lastAttackReportId;
			lock(dataLock)
			{
				Net.Client().dropCharacter(reportId, nAttackPoints);
				nAttackPoints.attackPoints.Clear();
				isSendDropCharacter = false;
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	public static void addDead(int x, int y){
		try
		{
			CocService.Dead dead = new CocService.Dead();
			dead.x = x;
			dead.y = y;
			lock(dataLock)
			{
				FData.deads.deads.Add(dead);

				if(!isSendDead)
				{
					isSendDead = true;
					sendDeadTimeer = Toolkit.TimerEx.schedule(sendDead, null, 10000);
				}
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}
	
	public static void sendDead(object obj){
		try
		{
			if(stopAttacking)
			{
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			lock(dataLock)
			{
				Net.Client().dead(reportId, deads);
				deads.deads.Clear();
				isSendDead = false;
			}
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// Spells and clan troops are sent immediately rather than batched; this one takes its report
	/// id from the caller.
	/// </summary>
	public static void sendFireSpell(int reportId, int spellId, int lazyTimeMs, float x, float y){
		try
		{
			if(stopAttacking)
			{
				return;
			}
			Net.Client().fireSpell(reportId, spellId, lazyTimeMs, x, y);
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	public static void sendClanCharacter(int lazyTimeMs, float x, float y){
		try
		{
			if(stopAttacking)
			{
				return;
			}
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().dropAlliance(reportId, lazyTimeMs, x, y);
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	public static void sendAllianceCharacter(){
		try
		{
			if(stopAttacking)
			{
				return;
			}
			
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().destroyAllianceCharacter(reportId);
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

	/// <summary>
	/// Checked by every send; endAttacking sets it, and init clears it only in fight mode.
	/// </summary>
	public static bool stopAttacking = false;


	public static int _point;
	public static int _exp;
	public static int _star;
	public static bool bool40 = false;	//探测是否发送过当前破坏率是否大于40
	public static bool bool90 = false;	//探测是否发送过当前破坏率是否大于90

	public static void beginAttacking(){
	}

	static public int point{
		get{
			return _point;
		}
		set{
			_point = value;
		}
	}

	/// <summary>
	/// In fight mode, the exp and star setters also copy the value into the attack loot record.
	/// </summary>
	static public int exp{
		get{
			return _exp;
		}
		
		set{
			_exp = value;
			if(GLVar.currMode == GLVar.Mode.fight)
			{
				StorageStruct.attLoot.addExp = _exp;
			}
		}
	}

	static public int star{
		get{
			return _star;
		}
		
		set{
			_star = value;
			if(GLVar.currMode == GLVar.Mode.fight)
			{
				StorageStruct.attLoot.attStarNum = _star;
			}
		}
	}

	/// <summary>
	/// Unlike the other senders, this one has no try/catch, so a network exception reaches the
	/// caller.
	/// </summary>
	public static void attackGetPoint(int star, int point, int exp = 0){
		if(stopAttacking)
		{
			return;
		}
		int reportId = StorageStruct.my.lastAttackReportId;
		Debug.Log("attackGetPoint :  star = " + star + " point = " + point + " exp = " + exp);
		Net.Client().attackGetPoint(reportId, star, point, exp);
	}

	/// <summary>
	/// Reports destruction at most twice. For example, 0.5 sends and sets bool40, a later 0.6 is
	/// dropped, 0.95 sends and sets bool90, and anything after that is dropped. A first value of
	/// 0.95 sends once and never sets bool40.
	/// </summary>
	public static void attackSchedule(double d){
		if(stopAttacking || d < 0.4)
		{
			return;
		}
		if(d < 0.9 && !bool40){
			bool40 = true;
		}
		else if(d < 0.9){
			return;
		}
		else if(!bool90){
			bool90 = true;
		}
		else{
			return;
		}

		Debug.Log("attackSchedule : " + d);
		int reportId = StorageStruct.my.lastAttackReportId;
		Net.Client().attackSchedule(reportId, d);
	}

	public static void endAttacking(){
		try
		{
			if(stopAttacking)
			{
				return;
			}
			UIPGuide.self.submitGuide();
			// Each armed timer is disposed and its batch sent right away, before the end report
			// goes out.
			if(sendHarvestTimeer != null)
			{
				sendHarvestTimeer.Dispose();
				sendHarvest(null);
			}
			if(sendDeadTimeer != null)
			{
				sendDeadTimeer.Dispose();
				sendDead(null);
			}
			if(sendDestroyBuildingTimeer != null)
			{
				sendDestroyBuildingTimeer.Dispose();
				sendDestroyBuilding(null);
			}
			if(sendDestroyTrapTimeer != null)
			{
				sendDestroyTrapTimeer.Dispose();
				sendDestroyTrap(null);
			}
			if(sendDropCharacterTimeer != null)
			{
				sendDropCharacterTimeer.Dispose();
				sendDropCharacter(null);
			}
			if(star > 0)
			{
				// With stars, points are a thirds share of lootPoint rounded up, for example
				// lootPoint 10 and 2 stars gives ceil(6.67) = 7. With no stars, lostPoint is used.
				point = Mathf.CeilToInt(StorageStruct.attLoot.lootPoint / 3f * star);
			}
			else
			{
				point = StorageStruct.attLoot.lostPoint;
			}
			StorageStruct.attLoot.attPoint = point;
			int reportId = StorageStruct.my.lastAttackReportId;
			Net.Client().attackEnd(reportId);
			// Set last, so the flushes and attackEnd above still pass their stopAttacking checks.
			stopAttacking = true;
		}
		catch(Exception e)
		{
			Debug.LogError(e);
		}
	}

}
