/*
 * Plain data holders for one player's game state: buildings, traps, obstacles, decorations,
 * troops, spells, heroes, clan data, battle reports, attack progress, tasks and activities. Most
 * classes store ids and per-instance values. They resolve their static definition through the data
 * tables, by id or by group id and level, and their display text through text-id lookups. Troop
 * and spell levels can come from the player held in UIDataUtil.currStUser or StorageStruct.my.
 * StAttack's loot, rate and star setters call UIPAttackTarget.self, so that object must exist
 * before they run.
 */
using UnityEngine;
using System.Collections;
 

public class StBuilding {
	public int id;
	public int buildingId;
	public int userId;
	public int lvl;
	public int x;
	public int y;
	public long cooldown;
	public bool isNew;
	public bool broken;

	/// <summary>
	/// Empty constructor, so the fields can be filled one by one after creation.
	/// </summary>
	public StBuilding(){

	}

	//构造一个本地玩家的建筑对象
	public StBuilding(int id,int buildingId,int userId,int lvl,int x,int y,long cooldown,bool isNew=false){
		// The broken flag is not set here and stays false.
		this.id=id;
		this.buildingId= buildingId;
		this.userId=userId;
		this.lvl=lvl;
		this.x=x;
		this.y=y;
		this.cooldown=cooldown;
		this.isNew=isNew;
	}


	public Database.Building building(){
		// A level at or below zero is clamped to 1. For example, a building stored with lvl 0
		// resolves to getByGidLvl(buildingId, 1).
		return data.DBuildings.getByGidLvl(this.buildingId,this.lvl<=0?1:this.lvl);
	}

	public string name(){
		// name and info call building() again on each call, so they repeat the table lookup and
		// follow the same level clamp.
		return data.DTexts.getStrByTid(this.building().TID);
	}
	public string info(){
		return data.DTexts.getStrByTid(this.building().InfoTID);
	}
	public Database.Building nextLvlBuilding(){
		// The next level is taken from the clamped current definition, so a lvl 0 building asks
		// for the level after 1.
		return data.DBuildings.nextLvl(this.building());
	}

}

//资源工厂
public class StResourceFactory
{
	public int clientId;
	public long lastHarvestDate;
	public long lastUpgradeDate;
	public long upgradeCompleteDate;
	public long speedBegin;
	public long speedEnd;
}


public class StCharacterFactoryItem{
	public int id;
	public int characterGid;
	public int num;
}
public class StCharacterFactory{
	public long cooldown;
	public int userBuildingId;
	public long speedBegin;
	public long speedEnd;
	/// <summary>
	/// Created empty, so it is non-null unless it is reassigned.
	/// </summary>
	public ArrayList items=new ArrayList();

	
}

public class StSpellFactory{
	public int spellId;
	public int num;

}


//研究所
public class StLaboratoryfactory{
	public int objectType;//1魔法,2兵种
	public int objectId;
	public long upgradeDate;

	//正在研究的兵种或技术
	public Database.Character getResearchCharacter(){
		// Returns null unless objectType is 2. The level comes from StorageStruct.my's current
		// level for objectId, so the definition matches that player's level.
		Database.Character character=null;
		if(this.objectType==2){
			int lvl=StorageStruct.my.getStCharacterLvlByCharacterGid(this.objectId);
			character=data.DCharacters.getByGidAndLvl(this.objectId,lvl);

		}
		return character;
	}
	public Database.Spell getResearchSpell(){
		// Returns null unless objectType is 1. The level comes from StorageStruct.my's spell level
		// for objectId.
		Database.Spell spell=null;
		if(this.objectType==1){
			int lvl=StorageStruct.my.getStSpellLvlBySpellGid(this.objectId);
			spell=data.DSpells.getByGidAndLvl(this.objectId,lvl);
			
		}
		return spell;
	}
}

//陷阱
public class StTrap{
	public int id;
	public int objid;//静态表的陷阱id
	public int userId;
	public int x;
	public int y;
	public bool isNew;//是不是新的陷阱
	public StTrap(){}
	public StTrap(int id,int objid,int userId,int x,int y,bool isNew){
		this.id=id;
		this.objid=objid;
		this.userId=userId;
		this.x=x;
		this.y=y;
		this.isNew=isNew;
	}
	public Database.Trap trap(){
		// Traps have no level here and are looked up by static id only.
		return data.DTraps.getById(this.objid);
	}
	public string name(){
		return data.DTexts.getStrByTid(this.trap().TID);
	}
	public string info(){
		return data.DTexts.getStrByTid(this.trap().InfoTID);
	}

}

//障碍物
public class StObstacle{
	public int id;
	public int objid;//静态表
	public int userId;
	public int x;
	public int y;
	public long cooldown;
	public StObstacle(){}
	public StObstacle(int id,int objid,int userId,int x,int y){
		this.id=id;
		this.objid=objid;
		this.userId=userId;
		this.x=x;
		this.y=y;
	}
	
	public Database.Obstacle obstacle(){
		// Obstacles are looked up by static id only, without a level.
		return data.DObstacles.getById(this.objid);
	}
	public string name(){
		return data.DTexts.getStrByTid(this.obstacle().TID);
	}

}


//装饰物
public class StDeco{
	public int id;
	public int objid;//静态表
	public int userId;
	public int x;
	public int y;
	public bool isNew;//是不是新的物体
	public StDeco(){}
	public StDeco(int id,int objid,int userId,int x,int y,bool isNew){
		this.id=id;
		this.objid=objid;
		this.userId=userId;
		this.x=x;
		this.y=y;
		this.isNew=isNew;

	}
	
	public Database.Deco deco(){
		// Decorations are looked up by static id only.
		return data.DDecos.getById(this.objid);
	}
	public string name(){
		return data.DTexts.getStrByTid(this.deco().TID);
	}
	public string info(){
		return data.DTexts.getStrByTid(this.deco().InfoTID);
	}

}

//我的兵种
public class StCharacter{
	public int characterId;
	public int userId;
	public int num;
	public int lvl;
	public int getLvl(){
		// A positive stored lvl wins. Otherwise the level comes from the current user, and with no
		// current user it is 1. For example, lvl 0 and a null currStUser give 1.
		if(this.lvl>0){
			return this.lvl;
		}else{
			if(UIDataUtil.currStUser!=null){
				return 	UIDataUtil.currStUser.getStCharacterLvlByCharacterGid(this.characterId);	 
			}else{
				return 1;
			}
		}
	}
	public Database.Character character(){
		int lvl=this.getLvl();
		// The lookup uses the level chosen by getLvl, so the same troop can resolve differently
		// depending on which user is current.
		return data.DCharacters.getByGidAndLvl(this.characterId,lvl);

	}
	public string name(){
		return data.DTexts.getStrByTid(this.character().TID);
	}
}


//英雄
public class StHero{
	public int id;
	public int userId;
	public int lvl;

	public Database.Heroe hero(){
		// Heroes are resolved by id alone, and lvl is not used for the lookup.
		return data.DHeroes.getById(this.id);
	}
	public string name(){
		return data.DTexts.getStrByTid(this.hero().TID);
	}
	public string info(){
		return data.DTexts.getStrByTid(this.hero().InfoTID);
	}
}

//我的魔法
public class StSpell{
	public int spellGid;
	public int userId;
	public int num;
	public int lvl;
	public int getLvl(){
		// Unlike StCharacter, this level comes only from the current user, falling back to 1 when
		// there is none. The lvl field is not read here.
		if(UIDataUtil.currStUser!=null){
			return 	UIDataUtil.currStUser.getStSpellLvlBySpellGid(this.spellGid);	 
		}else{
			return 1;
		}
	}

	public Database.Spell spell(){
		int lvl=this.getLvl();
		return data.DSpells.getByGidAndLvl(this.spellGid,lvl);

	}
	public string name(){
		return data.DTexts.getStrByTid(this.spell().TID);
	}
	public string info(){
		return data.DTexts.getStrByTid(this.spell().InfoTID);
	}
}


//战报兵种

public class StAttackMailCharacter{
	public int gid;
	public int num;
	public int lvl;
	public int objType;//1角色2魔法

	//魔法
	public Database.Spell spell(){
		// Returns null unless objType is 2. It uses the lvl stored on the report entry, not the
		// current user's level.
		if(this.objType !=2)
			return null;
		return data.DSpells.getByGidAndLvl(this.gid,this.lvl);
	}
	//角色
	public Database.Character character(){
		// Returns null unless objType is 1. It also uses the stored lvl.
		if(this.objType !=1)
			return null;
		return data.DCharacters.getByGidAndLvl(this.gid,this.lvl);
	}
}

//战报
public class  StAttackMail{
	public int emid;
	public int attackReportId;
	public int enemyLvl;
	public int enemyUserId;
	public string enemyUserName;
	public int enemyPoint;//对手原始奖牌数
	public int robGold;
	public int robElixir;
	public int robDarkElixir;

	public int robPoint;
	public long createTime;
	public int starNum;
	public int clanId;
	public int clanIcon;
	/// <summary>
	/// Defaults to an empty string, so the name is non-null when no clan is set.
	/// </summary>
	public string clanName =string.Empty;

	/// <summary>
	/// Not initialised, so it stays null until assigned.
	/// </summary>
	public ArrayList attackMailCharacters;

	public bool isShowRevenge;

}
//联盟

public class StAlliance{
	public int id;
	public string name;
	public int icon;
	public int allPoints;
	public string desc;
	public int createUserId;
	public int curMemberNum;
	
	public ArrayList allianceMembers;
	
	public int maxMemberNum(){
		// The member cap is read from the global entry with id 86. If that entry is missing, the
		// cap falls back to 1.
		Database.Global g =data.DGlobals.getById(86);
		if(g!=null){
			return g.NumberValue;
		}else{
			return 1 ;
		}
	}
	public StAllianceMember getMemberByUid(int uid){
		StAllianceMember rst=null;
		// A linear scan that returns the first member with a matching userId. It returns null when
		// the list is null or has no match.
		if(this.allianceMembers!=null){
			foreach (StAllianceMember sm in this.allianceMembers) {
				if(sm.userId==uid){
					rst=sm;
					break;
				}		
			}	
		}
		return rst;
	}
}
 

public class StAllianceMember{
	public int userId;
	public string userName;
	public int userLvl;
	public int donate;
	public int receive;
	public long createDate;
	public int point;
	public int yesterdayPoint;
	public int top;
	public int previousTop;
	public int post;
}


public class StJoinClanRequst{
	public int id;
	public int userId;
	public string userName=string.Empty;
	public int userLvl;
	public long createDate;
}
public class StClanEvent{
	public int id;
	public int eventType;//1会长,2联盟
	public long createDate;
	public string  fromName =string.Empty;
	public string  toName=string.Empty ;
}

public class StClanRequestTroop{
	public int id;
	public int maxSpace;
	public int usedSpace;
	public long createDate;
	public int userId;
	public string userName=string.Empty;
	public int lvl;
}


//角色加成后的等级
class StCharacterLvl{
	public int characterId;
	public int lvl;

}
class StSpellLvl{
	public int spellId;
	public int lvl;

}


//联盟战报 attackclan
public class  StAttackReport{
	public int id;
	public int attackSumTime;
	public ArrayList attackPoints;
	public ArrayList clanCharacters;
}

//攻击时用到的兵种
public class StAttackArmy{
	public UIDataUtil.DataType dataType;
	public int gid;
	public int num;
	public float x;
	public float y;
	public float deadX;
	public float deadY;

	//攻击时特有的，用作战斗计算
	public int lvl;
	public int uid;
	public int lazyTimeMs;//释放魔法后的等待时间
	public Database.Character dc;
	public Database.Spell  ds;
}

//攻击时用到的
public class StAttack{
	public int lootGold;//战利品
	public int lootElixir;
	public int lootDarkElixir;

	public int lootPoint;
	public int lostPoint;
	public int maxGold;//金容量
	public int gold;//攻击时的量
	public int maxElixir;//圣水容量
	public int elixir;//攻击时的圣水量
	public int diam;
	public bool isHasClan;//有联盟城堡
	public bool isUsedClan;//用了联盟城堡
	public float clanX;
	public float clanY;

	/// <summary>
	/// Backing fields for the properties below. Most of their setters also refresh the attack
	/// screen.
	/// </summary>
	private int _attGetGold;
	private int _attGetElixir;
	private int _attGetDarkElixir;
	private int _attPoint;
	private int _attRate;
	private int _attStarNum;

	public int addExp;

	public ArrayList ownArmys=new ArrayList();
	//己方兵
	public int clanIcon=-1;
	public ArrayList clanArmys=new ArrayList();
	public ArrayList lostAryms=new ArrayList();
	public ArrayList lostKindArmys=new ArrayList();


	public int attGetGold {
		get {
			return this._attGetGold;
		}
		set {
			_attGetGold = value;
			// Each assignment refreshes the resource view, even when the value has not changed.
			UIPAttackTarget.self.resouseView ();
		}
	}


	public int attGetElixir {
		get {
			return this._attGetElixir;
		}
		set {
			_attGetElixir = value;
			UIPAttackTarget.self.resouseView ();
		}
	}
	public int sendGetExlixir;
	public int sendGetGold;		
	public int allArmyNum;
	/// <summary>
	/// Starts at 14 unless it is reassigned.
	/// </summary>
	public int allArmySpellKind=14;
	
	public int sendGetDarkElixir;
	public int attGetDarkElixir {
		get {
			return this._attGetDarkElixir;
		}
		set {
			_attGetDarkElixir = value;
			UIPAttackTarget.self.resouseView ();
		}
	}
	public int attPoint {
		get {
			return this._attPoint;
		}
		set {
			// Unlike the other setters, this one does not refresh any view.
			this._attPoint = value;
		}
	}

	public int attRate {
		get {
			return this._attRate;
		}
		set {
			this._attRate = value;
			// Rate and star changes both refresh the bottom-left view.
			UIPAttackTarget.self.refreshBotLeftView ();
		}
	}

	public int attStarNum {
		get {
			return this._attStarNum;
		}
		set {
			this._attStarNum = value;
			UIPAttackTarget.self.refreshBotLeftView ();
		}
	}
}


//  日常和成就任务
public class StUserTask{
	public int taskId;
	public int rate;
	public bool isFinish;
	
	public string rateStr(){
		// Builds a progress string, for example rate 3 and ActionCount 10 give "3/10".
		return this.rate+"/"+this.task().ActionCount;
	}
	public float  rateFl(){
		// Uses float division, so 3 of 10 gives 0.3. An ActionCount of 0 yields infinity or NaN
		// rather than an exception.
		return (float)this.rate/(float)this.task().ActionCount;
	}
	public bool isComplate(){
		// Counts as complete once rate reaches ActionCount or goes past it, so 12 of 10 is
		// complete.
		return rate>=this.task().ActionCount;
	}
	public Database.Achievement task(){
		return data.DAchievements.getById(this.taskId);
	}
}


//战斗战力
public class StUserBeFighted{
	public int allPoint=0;
	private ArrayList _lst;
	public ArrayList lst {
		get {
			// Each read sorts the stored list in place with SortObj. The list passed to the setter
			// is therefore reordered, and a null list is returned as null.
			if(this._lst!=null){
				SortObj sortObj =new SortObj();
				this._lst.Sort(sortObj);	
			}
			return this._lst;
		}
		set {
			_lst = value;
		}
	}

}
//任务
public class  StActivity{
	public int id;
	public int activityId;
	public bool complete;
	public bool canComplete;
	public int  maxCount;
	public int  curCount;
	public int remainCount;
	public int day;
	public int sub;
	public Database.Huodong getHD(){
		// Resolves the static activity definition by activityId on each call.
		return data.DActivitys.getById(this.activityId);
	}
}
