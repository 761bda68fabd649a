/*
 * Holds one player's state in memory: resources, buildings, troops, spells, tasks, chats, mails
 * and clan troop requests, mostly in untyped ArrayLists. Almost every query is a linear scan that
 * casts each element to the type the loop names, so an element of another type throws
 * InvalidCastException. Unit and spell levels live in characterLvls and spellLvls, where a missing
 * entry means level 1. The space and time figures combine those levels with DCharacters and
 * DSpells rows. setLoadCurBuilder with load=true expects GLVar.workers to be filled first, and
 * sysTime is only accepted while GLVar.currMode is normal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Database;
using data;
using Toolkit;
using UnityEngine;

/// <summary>
/// Lists are public and written by other code. Some start empty, while others (mails, chats, tasks,
/// npcs, clan lists) start null and are created lazily or guarded by null checks in the methods
/// that read them.
/// </summary>
public class StUser
{

    private int _id;
    private string _uuid;
    private string _name;
    private int _lvl;
    private int _exp;
    private int _gold;
    private int _elixir;
    private int _darkElixir;
    private int _diamond;
    private int _points;
    private int _language;
    private Boolean _music;
	private Boolean _soundEffect;
    /// <summary>
    /// Active builder count, changed through setLoadCurBuilder. The non-load path of that method
    /// never sets it below zero.
    /// </summary>
    public int _curBuilder;
    private int _newbie; //用于表示新手引导的步骤
	private long _shield;
	/// <summary>
	/// Highest instance id handed out so far. newMaxId increments it before returning, so ids
	/// continue from the loaded value.
	/// </summary>
	private int _maxBuildId;
	private long _sysTime;
	private long _lastBuildSpellDate;
	public int lastAttackReportId;
	
	public bool isPVE;
	public int lastNpc;
 	public long lastLoadingTime;
	public 	long speedBegin;
	public 	long speedEnd;
	public string randomName;
	public long obsTime;
	public long lastClanRequetTroopTime;
	public long topClanCountdown;
	/// <summary>
	/// Public backing field for attackMails. Reading it directly skips the sort the property
	/// applies.
	/// </summary>
	public ArrayList _attackMails;
	public ArrayList playerMails;
	public ArrayList pagePlayerMails;
	public StAlliance visitAlliance;
	public ArrayList searchAllians;
	public ArrayList allianceCharacters;
	/// <summary>
	/// Each element is a Hashtable with boxed int values under the keys "rid", "gid" and "num", one
	/// entry per request and unit pair.
	/// </summary>
	public ArrayList clanTroopCharcters;
	/// <summary>
	/// Points at the entry most recently created or grown by addTroopCharater.
	/// </summary>
	public Hashtable clanCurTroopMap;
	public StAttackReport stAttackReport;
	public ArrayList shields;
	/// <summary>
	/// Holds CocService.NChat items of every topic. getKindChatLst sorts this list in place and may
	/// trim it.
	/// </summary>
	public ArrayList chats;
	public ArrayList npcs;
	public ArrayList tasks;
	public ArrayList activitys;
	public ArrayList clanJoinRequests;
	public ArrayList clanEvents;
	public ArrayList clanRequestTroops;
	private ArrayList _playerTops;
	private ArrayList _clanTops;
	
    /// <summary>
    /// 我建筑集合
    /// </summary>
    public ArrayList buildings = new ArrayList();

    /// <summary>
    /// 我资源工厂建筑物集合
    /// </summary>
    public ArrayList resourceFactorys = new ArrayList();
    /// <summary>
    /// 我兵工厂建筑物集合
    /// </summary>
    public ArrayList characterFactorys = new ArrayList();
    /// <summary>
    /// 我的陷阱集合
    /// </summary>
    public ArrayList traps = new ArrayList();
    /// <summary>
    /// 我的障碍.物
    /// </summary>
    public ArrayList obstacles = new ArrayList();
    /// <summary>
    /// 我的装饰物
    /// </summary>
    public ArrayList decos = new ArrayList();
      
    /// <summary>
    /// 我拥有的兵precharacters
    /// </summary>
	public ArrayList characters = new ArrayList();
    /// <summary>
    /// 我拥有的英雄
    /// </summary>
    public ArrayList heros = new ArrayList();
	 /// <summary>
    /// 我拥有的法术
    /// </summary>
	public ArrayList spells = new ArrayList();
	/// <summary>
    /// 我被攻击情况
    /// </summary>
	public StUserBeFighted beFigthed = new StUserBeFighted();	
	/// <summary>
    /// 我的联盟
    /// </summary>
	public StAlliance alliance = new StAlliance();
	/// <summary>
    /// 我所有的兵等级情况
    /// </summary>
	public ArrayList characterLvls = new ArrayList();
	/// <summary>
    /// 我拥有法术的等级情况
    /// </summary>
	public ArrayList spellLvls = new ArrayList();
	/// <summary>
    /// 我的法术工厂
    /// </summary>
	public ArrayList spellfactorys = new ArrayList();
	
	public StLaboratoryfactory laboratoryfactory = new StLaboratoryfactory();
	
	public Queue<string> noteInfos = new Queue<string>();
	
	/// <summary>
	/// 获取我的攻击邮件列表.以时间排序.
	/// </summary>
	/// <value>
	/// The attack mails.
	/// </value>
	public ArrayList attackMails
	{
		// Sorts the stored list in place with SortObj on every read, so all holders of the same
		// list see the new order. A null list is returned as null.
		get{
			if(_attackMails != null){
				SortObj sort = new SortObj();
				_attackMails.Sort(sort);
			}
			return _attackMails;
		}
		set{
			_attackMails=value;
		}
	}
	
	public ArrayList playerTops
	{
		// A null list is replaced with a new empty one. Only a list that already existed gets
		// sorted in place with SortObj.
		get{
			if(this._playerTops == null){
				this._playerTops = new ArrayList();
			}
			else{
				SortObj sort = new SortObj();
				this._playerTops.Sort(sort);
			}
			
			return this._playerTops;
		}
		set{
			this._playerTops = value;
		}
	}
	
	public ArrayList clanTops
	{
		// Unlike playerTops, this getter creates the list when it is null but never sorts it.
		get{
			if(this._clanTops == null){
				this._clanTops = new ArrayList();
			}
			
			return this._clanTops;
		}
		set{
			this._clanTops = value;
		}
	}
	
	/// <summary>
	/// Page numbers start at 1. Example: page 2, size 10, 15 items gives begin 10 and end 20,
	/// clamped to 15, so items 10 to 14 are returned. A page below 1, or one starting past the end,
	/// yields an empty list. arrayList must not be null.
	/// </summary>
	public ArrayList getPagePlayerTops(int page,int size,ArrayList arrayList)
	{
		ArrayList list = new ArrayList();
		if(page<1)
		{
			return list;
		}
		page--;
		int beginIndex = page*size;
		int endIndex = beginIndex + size;
		
		if(endIndex>arrayList.Count){
			endIndex = arrayList.Count;
		}
		
		for(;beginIndex<endIndex;beginIndex++){
			list.Add(arrayList[beginIndex]);
		}
		
		return list;
	}
	
	/// <summary>
	/// The division is done in float and rounded up. Example: 15 items with size 10 gives 1.5,
	/// which becomes 2 pages. An empty list gives 0.
	/// </summary>
	public int getPagePlayerTopsCount(float size,ArrayList list){
		float listCount = list.Count;
		float pcount = listCount/size;
		return 	(int)Mathf.CeilToInt(pcount);
	}
	
    /// <summary>
    /// 服务器的ID
    /// </summary>
    public int id
    {
        get { return _id; }
        set { _id = value; }
    }
    /// <summary>
    /// 玩家唯一标志串
    /// </summary>
    public string uuid
    {
        get { return _uuid; }
        set { _uuid = value; }
    }
    /// <summary>
    /// 玩家名称
    /// </summary>
    public string name
    {
        get { return _name; }
        set { _name = value; }
    }
    /// <summary>
    /// 等级
    /// </summary>
    public int lvl
    {
        get { return _lvl; }
        set { _lvl = value; }
    }
    /// <summary>
    /// 经验值
    /// </summary>
    public int exp
    {
        get { return _exp; }
        set { _exp = value; }
    }
    /// <summary>
    /// 黄金数量
    /// </summary>
    public int gold
    {
        get { return _gold; }
        set { _gold = value; }
    }

    /// <summary>
    /// Adds the delta, then raises the result to min if it falls below it. There is no upper bound.
    /// Example: gold 100, delta -150, min 0 gives 0. The sum is taken in int first, so in the
    /// default unchecked context a sum past int.MaxValue wraps before the clamp sees it.
    /// </summary>
    public void changeGoldWithMin(int gold, int min)
    {
        int tmpGold = this._gold + gold;
        this._gold = tmpGold < min ? min : tmpGold;
    }

    /// <summary>
    /// Adds the delta and caps the result at max, with no lower bound. Example: gold 900, delta
    /// 300, max 1000 gives 1000. Negative results are kept.
    /// </summary>
    public void changeGoldWithMax(int gold, int max)
    {
        int tmpGold = this._gold + gold;
        this._gold = tmpGold > max ? max : tmpGold;
    }

    /// <summary>
    /// The cap at max is applied before the floor at min, so if min exceeds max the result is min.
    /// Example: gold 500, delta 800, max 1000, min 0 gives 1000.
    /// </summary>
    public void changeGoldWithMaxMin(int gold, int max, int min)
    {
        int tmpGold = this._gold + gold;
        tmpGold = tmpGold > max ? max : tmpGold;
        tmpGold = tmpGold < min ? min : tmpGold;
        this._gold = tmpGold;
    }

    /// <summary>
    /// 魔法药水数量
    /// </summary>
    public int elixir
    {
        get { return _elixir; }
        set { _elixir = value; }
    }

    /// <summary>
    /// Elixir counterparts of the three gold clamps, with the same order of steps and the same edge
    /// cases.
    /// </summary>
    public void changeElixirWithMin(int elixir, int min)
    {
        int tmpElixir = this._elixir + elixir;
        this._elixir = tmpElixir < min ? min : tmpElixir;
    }

    public void changeElixirWithMax(int elixir, int max)
    {
        int tmpElixir = this._elixir + elixir;
        this._elixir = tmpElixir > max ? max : tmpElixir;
    }

    public void changeElixirWithMaxMin(int elixir, int max, int min)
    {
        int tmpElixir = this._elixir + elixir;
        tmpElixir = tmpElixir > max ? max : tmpElixir;
        tmpElixir = tmpElixir < min ? min : tmpElixir;
        this._elixir = tmpElixir;
    }

    /// <summary>
    /// Gets or sets the dark elixir.
    /// </summary>
    /// <value>
    /// The dark elixir.
    /// </value>
    public int darkElixir
    {
        get { return _darkElixir; }
        set { _darkElixir = value; }
    }
	
	public long lastBuildSpellDate
	{
		get { return _lastBuildSpellDate; }
        set { _lastBuildSpellDate = value; }	
	}
	
    /// <summary>
    /// Dark elixir counterparts of the gold clamps: add first, then clamp. In the MaxMin form the
    /// floor wins when min exceeds max.
    /// </summary>
    public void changeDarkElixirWithMin(int darkElixir, int min)
    {
        int tmpDarkElixir = this._darkElixir + darkElixir;
        this._darkElixir = tmpDarkElixir < min ? min : tmpDarkElixir;
    }

    public void changeDarkElixirWithMax(int darkElixir, int max)
    {
        int tmpDarkElixir = this._darkElixir + darkElixir;
        this._darkElixir = tmpDarkElixir > max ? max : tmpDarkElixir;
    }

    public void changeDarkElixirWithMaxMin(int darkElixir, int max, int min)
    {
        int tmpDarkElixir = this._darkElixir + darkElixir;
        tmpDarkElixir = tmpDarkElixir > max ? max : tmpDarkElixir;
        tmpDarkElixir = tmpDarkElixir < min ? min : tmpDarkElixir;
        this._darkElixir = tmpDarkElixir;
    }

    /// <summary>
    /// 魔法钻石数量
    /// </summary>
    public int diamond
    {
        get { return _diamond; }
        set { _diamond = value; }
    }

    /// <summary>
    /// Diamond counterparts of the gold clamps. Example: diamond 20, delta -50, min 0 gives 0.
    /// </summary>
    public void changeDiamondWithMin(int diamond, int min)
    {
        int tmpDiamond = this._diamond + diamond;
        this._diamond = tmpDiamond < min ? min : tmpDiamond;
    }

    public void changeDiamondWithMax(int diamond, int max)
    {
        int tmpDiamond = this._diamond + diamond;
        this._diamond = tmpDiamond > max ? max : tmpDiamond;
    }

    public void changeDiamondWithMaxMin(int diamond, int max, int min)
    {
        int tmpDiamond = this._diamond + diamond;
        tmpDiamond = tmpDiamond > max ? max : tmpDiamond;
        tmpDiamond = tmpDiamond < min ? min : tmpDiamond;
        this._diamond = tmpDiamond;
    }

    /// <summary>
    /// 总积分
    /// </summary>
    public int points
    {
        get { return _points; }
        set { _points = value; }
    }
    /// <summary>
    /// 语言.0:en,1,BR
    /// </summary>
    public int language
    {
        get { return _language; }
        set { _language = value; }
    }
    /// <summary>
    /// 音乐设置
    /// </summary>
    public Boolean music
    {
        get { return _music; }
        // Assigning any value also sets STown.music to true.
        set
        {
            _music = value;
            STown.music = true;
        }
    }
	
	/// <summary>
    /// 音效设置
    /// </summary>
	public Boolean soundEffect{
		get{
			return _soundEffect;
		}
		set{
			_soundEffect = value;
		}
	}
    /// <summary>
    /// Sets the load cur builder.
    /// load=true表示为从服务端加载进来的数据
    /// </summary>
    public void setLoadCurBuilder(int curBuilder = -1, bool load = false)
    {
        if (load)
        {
            _curBuilder = curBuilder;

        }
        else
        {
            curBuilder += _curBuilder;
        }

        if (_curBuilder == 0 || _curBuilder != curBuilder)
        {
            if (curBuilder >= 0)
            {
                _curBuilder = curBuilder;
            }
        }
        if (load)
        {
            // Only on load, the first _curBuilder workers in GLVar.workers are woken and the rest
            // are put to sleep. Example: 5 workers and a count of 2 wake indices 0 and 1. Every
            // element must be an SWorker_Building.
            ArrayList workers = GLVar.workers;
            int fcount = workers.Count;
            for (int i = 0; i < fcount; i++)
            {
                SWorker_Building sworker_Building = (SWorker_Building)workers[i];
                if (i < _curBuilder)
                {
                    sworker_Building.sleep = false;
                    sworker_Building._Idle = false;
                }
                else
                {
                    sworker_Building.sleep = true;
                    sworker_Building._Idle = true;
                }
            }

        }
    }
    /// <summary>
    /// 当前建造者数量情况
    /// </summary>
    /// <returns></returns>
    public int builder()
    {
        return buildingNum(16);
    }
    /// <summary>
    /// Add for 新手引导
    /// </summary>
    public int newbie
    {
        get { return _newbie; }
        set { _newbie = value; }
    }
	/// <summary>
	/// 攻击保护盾
	/// </summary>
	public long shield
	{
		get { return _shield; }
        set { _shield = value; }
	}
	
	public int maxBuildId
	{
		get{ return this._maxBuildId; }
        set{ this._maxBuildId = value; }
	}

    public long sysTime
    {
        get { return this._sysTime; }
        set { 
            // The value is stored only in normal mode; otherwise the assignment is dropped.
            // GLVar._sysTime keeps the offset between the given time and local now, both in Java
            // milliseconds.
            if (GLVar.currMode == GLVar.Mode.normal)
            {
                this._sysTime = value;
                // Example: if the given time is 1000 ms ahead of local now, GLVar._sysTime becomes
                // 1000.
                GLVar._sysTime = this._sysTime - DateEx.toJavaDate(System.DateTime.Now); 
            }
        }
    }

	#region 基于玩家拥有的建筑
	/// <summary>
	/// Several buildings can share one buildingId (see buildingNum), so this returns the first in
	/// list order, or null when none match.
	/// </summary>
	public StBuilding getStb(int buildingId)
	{
        StBuilding stBuilding = null;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == buildingId)
			{
                stBuilding = sb;
                break;
			}
		}
	
		return stBuilding;
	}
	
	public int buildingNum(int buildingId)
	{
		int bnum = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == buildingId)
			{
				bnum++;
			}
		}
		return bnum;
	}
	/// <summary>
	/// 获取完成的建筑数量
	/// </summary>
	public int buildingCompleteNum(int buildingId)
	{
		int completed = 0;
		foreach (StBuilding sb in buildings)
		{
			if(sb.buildingId == buildingId){
				if(sb.lvl>1 || !sb.isNew ){
					completed++;
				}
				else{
					if(sb.cooldown<1)
						completed++;
				}
			}
		}
		return completed;
	}
	/// <summary>
	/// 当前建筑最大等级
	/// </summary>
	public int buildingMaxLvl(int buildingId)
	{
		int lvl = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == buildingId && sb.lvl > lvl)
			{
				lvl = sb.lvl;
			}
		}
		return lvl;
	}
	
	/// <summary>
	/// Gets the cur order number by.当剩余时间给服务器大于0时表示这个建筑被激活.
	/// </summary>
	/// <returns>
	/// The cur order number by.
	/// </returns>
	public int getCurOrderNumBy(){
		int curCount = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.cooldown > 0)
			{
				curCount++;
			}
		}
		foreach (StObstacle sb in obstacles)
		{
			if (sb.cooldown > 0)
			{
				curCount++;
			}
		}
		return curCount;
	}
	
	/// <summary>
	/// Matches objid, so each instance of the same trap type is counted.
	/// </summary>
	public int trapNum(int trapid)
	{
		int curCount = 0;
		foreach (StTrap sb in traps)
		{
			if(sb.objid == trapid){
				curCount++;
			}
		}
		return curCount;
	}
	
	public int decoNum(int decoid)
	{
		int curCount = 0;
		foreach (StDeco sb in decos)
		{
			if(sb.objid == decoid){
				curCount++;
			}
		}
		return curCount;
	}
	/// <summary>
	/// 获取玩家拥有的最大金币储存箱
	/// </summary>
	public int getMaxGold()
	{
		int max = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == 2)
			{
				max += sb.building().MaxStoredGold;
			}
            if (sb.buildingId == 6 && !sb.isNew)
			{
				max += sb.building().MaxStoredGold;
			}
		}
		return max;
	}
	
	/// <summary>
	/// 获取剩余的可存储金币空间
	/// </summary>
	public int getRemainGoldSpace()
	{
		// Floored at zero when stored gold exceeds capacity. Example: gold 1800 with max 1500
		// gives 0.
		int max = getMaxGold();
		int remain = max - this.gold;
		if(remain<0){
			remain = 0;
		}
		return remain;
	}
	
	/// <summary>
	/// 获取玩家拥有的最大药水储存箱
	/// </summary>
	public int getMaxElixir()
	{
		// Same idea as getMaxGold, but the second set is id-4 buildings that are not new.
		int max = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == 2)
			{
				max += sb.building().MaxStoredElixir;
			}
            else if (sb.buildingId == 4 && !sb.isNew)
			{
				max += sb.building().MaxStoredElixir;
			}
		   
		}
		return max;
	}
	/// <summary>
	/// 获取剩余的药水存储箱空间
	/// </summary>
	public int getRemainElixirSpace()
	{
		// Example: max 2000 with elixir 500 gives 1500. Any overflow above capacity gives 0.
		int max = getMaxElixir();
		int remain = max - this.elixir;
		if(remain<0){
			remain = 0;
		}
		return remain;
	}
	/// <summary>
	/// 获取镇政府的等级
	/// </summary>
	public int getTownHallLvl()
	{
		// Takes the level of the first id-2 building found, and 0 when there is none.
		int lvl = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == 2)
			{
				lvl = sb.lvl;
				break;
			}
		}
		return lvl;
	}
	/// <summary>
	/// 获取魔法实验室的等级
	/// </summary>
	public int getLabLvl()
	{
		// Unlike the other level lookups, this defaults to 1 when no id-8 building exists.
		int lvl = 1;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == 8)
			{
				lvl = sb.lvl;
				break;
			}
		}
		return lvl;
	}
	
	/// <summary>
	/// 获取玩家拥有兵营最高等级
	/// </summary>
	public int getBarrackMaxLvl()
	{
		// Highest level among id-7 buildings, and 0 when there are none.
		int lvl = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == 7 && sb.lvl > lvl)
			{
				lvl = sb.lvl;
			}
		}
		return lvl;
	}

    /// <summary>
    /// 获取建筑物id对应的最新等级的兵营.
    /// </summary>
    /// <returns></returns>
    public int getBarrackMaxLvlBid()
    {
        // Returns the instance id, not the building type. Because the comparison is >=, a tie goes
        // to the last barrack in the list. A level-0 barrack can still be picked. With no barracks
        // the result is 0.
        int bid = 0;
        int lvl = 0;
        foreach (StBuilding sb in buildings)
        {
            if (sb.buildingId == 7 && sb.lvl >= lvl)
            {
                bid = sb.id;
                lvl = sb.lvl;
            }
        }
        return bid;
    }

	/// <summary>
	/// 获取法术工厂级别
	/// </summary>
	public int getSpellForgeLvl()
	{
		// The loop stops at the first id-21 building whose level exceeds 0 and returns that level.
		// With no such building the result is 0.
		int lvl = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == 21 && sb.lvl > lvl)
			{
				lvl = sb.lvl;
				break;
			}
		}
		return lvl;
	}
	
	/// <summary>
	/// 获取兵营等级
	/// </summary>
	public int getBarrackLvlByBid(int bid)
	{
		// Matches both the instance id and type 7. Any other id gives level 0, which is then
		// passed into the DCharacters lookups.
		int lvl = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == 7 && bid == sb.id)
			{
				lvl = sb.lvl;
				break;
			}
		}
		return lvl;
	}
	/// <summary>
	/// 当建筑建造或升级完成后产生新的buildId
	/// </summary>
	public int newMaxId()
	{
		// Pre-increment. Example: 41 becomes 42 and 42 is returned.
		_maxBuildId++;
		return _maxBuildId;
	}
	/// <summary>
	/// 获取我的联盟建筑
	/// </summary>
	public StBuilding getClanStB()
	{
		// First building with id 15, or null.
		return getStb(15);
	}
	#endregion
	/// <summary>
	/// 获取我目前拥有的所有的军队的占用空间.部落的军队.
	/// </summary>
	public int getAllianceArmysSpace()
	{
		// allianceCharacters must be non-null, because the foreach in getArmySpaceByLst does not
		// guard against null.
		return getArmySpaceByLst(allianceCharacters);
	}
	
	#region 我拥有的兵
	
	public StCharacter getStChaByGid(int gid)
	{
        // First entry with a matching characterId, or null.
        StCharacter stChar = null;
		foreach (StCharacter sb in characters)
		{
			if (sb.characterId == gid)
			{
                stChar = sb;
                break;
			}
		}
		return stChar;
	}
	
	public int getCharacterNumBygid(int gid)
	{
		// A missing unit type gives 0 rather than null.
		StCharacter sb = getStChaByGid(gid); 
		int num = 0;
		if (sb != null)
		{
			num = sb.num;
		}	
		return num;
	}
	
	/// <summary>
	/// 获取我拥有的所有的兵总数
	/// </summary>
	public int getOwnCharacterAllNum()
	{
		// Looks each entry up again by its id. When each characterId appears once, this is simply
		// the sum of num.
		int num =0;
		foreach(StCharacter sb in characters)
		{
			num += getCharacterNumBygid(sb.characterId);
		}
		return num;
	}
	/// <summary>
	/// 我所有的兵工厂中正在训练的兵空间占用总和
	/// </summary>
	public int getTrainingCharacetersAllSpace(){
		int num = 0;
		foreach(StCharacterFactory sb in characterFactorys)
		{
			// Sums the queued housing space of every factory through getTrainingArmySpaceByStcf.
			num += getTrainingArmySpaceByStcf(sb);
		}
		return num;
	}
		
	/// <summary>
	/// 我已拥有的占用空间
	/// </summary>
	/// <returns>
	/// The characetersspace.
	/// </returns>
	public int getOwnCharacetersSpace(){
		return getArmySpaceByLst(characters);
	}
	
	/// <summary>
	/// Space per entry is HousingSpace from the entry's own character() times num. Example: 10
	/// units with space 2 gives 20. lst must not be null.
	/// </summary>
	public int getArmySpaceByLst(ArrayList lst){
		int num = 0;
		foreach (StCharacter sb in lst)
		{
			num += sb.character().HousingSpace * sb.num;
		}
		return num;
	}
	
	public int getCharaceterUsedAllSpace()
	{
		int num = 0;
		// Counts owned units plus units still queued in every factory.
		num = getOwnCharacetersSpace() + getTrainingCharacetersAllSpace();
		return num;
	}
	
	public int getTroopHouseAllSpace()
	{
		// Sums HousingSpace of id-1 buildings, skipping those still at level 1 and new. Example: a
		// level-2 building with 20 and a new level-1 building give 20.
		int num = 0;
		foreach (StBuilding sb in buildings)
		{
			if (sb.buildingId == 1)
			{
				if (sb.lvl == 1 && sb.isNew)
				{
					continue;
				}
				num += sb.building().HousingSpace;
			}
		}
		return num;
	}
	
	public int getTroopHouseRemainSpace()
	{
		int num = 0;
		// Owned units only, without queued training, and it is not floored, so the result can be
		// negative.
		num = getTroopHouseAllSpace() - getOwnCharacetersSpace();
		return num;
	}

	/// <summary>
	/// 得到某个兵所处的级别
	/// </summary>
	public int getStCharacterLvlByCharacterGid(int cid)
	{
		// An id with no entry is treated as level 1, which matches the upgrade method below
		// creating entries at level 2.
		foreach (StCharacterLvl sb in characterLvls)
		{
			if(cid == sb.characterId)
			{
				return sb.lvl;
			}
		}
		return 1;
	}
	/// <summary>
	/// 当兵升级后.把兵的等级提高.
	/// </summary>
	public void setStCharcterLvlWhenUpgradeFinished(int cid){
        StCharacterLvl stCharLvl = null;
		foreach (StCharacterLvl sb in characterLvls)
		{
			if(cid == sb.characterId)
			{
				stCharLvl = sb;
                break;
			}
		}
		if(stCharLvl == null){
			stCharLvl = new StCharacterLvl();
			stCharLvl.characterId = cid;
			stCharLvl.lvl = 2;
			characterLvls.Add(stCharLvl);
		}else{
			stCharLvl.lvl = stCharLvl.lvl+1;
		}

	}
	/// <summary>
	/// 得到玩家当前兵营可以兵的集合.lst
	/// </summary>
	public ArrayList getBarrckCanTrain(int bid)
	{
		// DCharacters can return one row per unit level. Only the row whose Lvl equals the
		// player's current level is kept, so each unit appears at most once.
		ArrayList lst = new ArrayList();
		int barrackLvl = getBarrackLvlByBid(bid);
		ArrayList canTrains = DCharacters.getCanTrainByBarrackLvl(barrackLvl);
		foreach(Character cr in canTrains){
			int userlvl = getStCharacterLvlByCharacterGid(cr.GID);
			if(userlvl == cr.Lvl){
				lst.Add(cr);
			}
		}	
		return lst;
	}
	
	/// <summary>
	/// 获取当前玩家兵营不能升级的兵的集合
	/// </summary>
	public ArrayList getBarrckCanNotTrain(int bid)
	{
		int barrackLvl = getBarrackLvlByBid(bid);
		ArrayList notList = DCharacters.getCanNotTrainByBarrackLvl(barrackLvl);
		return notList;
	}
	/// <summary>
	/// 独留下的一个级别可以兵的集合
	/// </summary>
	public ArrayList getBarrckNextLvlCanTrain(int bid)
	{
		ArrayList barrackLvlCharacterList = new ArrayList();
		ArrayList notCharacterList = getBarrckCanNotTrain(bid);
		int barrackLvl = getBarrackLvlByBid(bid)+1;
		foreach(Character cr in notCharacterList){
			if(cr.BarrackLevel <= barrackLvl){
				barrackLvlCharacterList.Add(cr);
			}
		}
		return barrackLvlCharacterList;
	}
	#endregion
	
    #region  兵工厂
	/// <summary>
	/// 根据ST_UserBuilding_Id获取对象
	/// </summary>
	public StCharacterFactory getStCFByStbId(int bid){
		foreach(StCharacterFactory sf in characterFactorys){
			if(sf.userBuildingId == bid){
				return sf;
			}
		}
		return null;
	}
	
	public StCharacterFactoryItem getStcFItemByBidGid(int bid,int gid)
	{	
		
		StCharacterFactoryItem item = null;
		// Returns null when either the factory or the queued item for gid is missing.
		StCharacterFactory sfc = getStCFByStbId(bid);
		if(sfc!=null){
			foreach(StCharacterFactoryItem sfc_item in sfc.items)
			{
				if(sfc_item.characterGid == gid)
				{
					item = sfc_item;
					break;
				}
			}
		}
		return item;
	}
	/// <summary>
	/// 获取兵工厂中正在训练的兵的占用空间总和
	/// </summary>
	/// <param name="oneStc">
	/// A <see cref="StCharacterFactory"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Int32"/>
	/// </returns>
	public int getTrainingArmySpaceByStcf(StCharacterFactory oneStc){
		// Each queued item is priced at the player's current level for that unit. A null factory
		// gives 0. getByGidAndLvl is expected to return a row for every queued gid.
		int num =0;
		if(oneStc!=null){
			foreach(StCharacterFactoryItem sf in oneStc.items){
				int lvl = getStCharacterLvlByCharacterGid(sf.characterGid);
				Database.Character cha = DCharacters.getByGidAndLvl(sf.characterGid,lvl);
				num += cha.HousingSpace * sf.num;
			}
		}
		return num;
	}
	
	public int getTrainingArmySpaceByUserBuildingId(int bid)
	{
		int num = 0;
		StCharacterFactory oneStc = getStCFByStbId(bid);
		num = getTrainingArmySpaceByStcf(oneStc);
		return num;
	}
	
	/// <summary>
	/// 获取正在训练的兵的总的时间耗费
	/// 返回 毫秒
	/// </summary>
	public long getTrainingArmyTimesByUserBuildingId(int bid)
	{
		// The result is in milliseconds. Example: TrainingTime 20 with 5 units gives 20 * 5 * 1000
		// = 100000.
		long num = 0;
		StCharacterFactory oneStc = getStCFByStbId(bid);
		if(oneStc!=null)
		{
		    foreach(StCharacterFactoryItem sf in oneStc.items)
		    {
			    int lvl = getStCharacterLvlByCharacterGid(sf.characterGid);
			    Database.Character cha = DCharacters.getByGidAndLvl(sf.characterGid,lvl);
			
			    num += cha.TrainingTime * sf.num * 1000L;
		    }
		}
        return num;
	}

    public void addStChaByGid(int gid, int num)
    {
        // Adds to an existing stack, or creates one. A new entry takes its userId from
        // StorageStruct.my rather than this instance, and its level from characterLvls.
        StCharacter stcha = getStChaByGid(gid);
        if (stcha == null)
        {
            stcha = new StCharacter();
            stcha.characterId = gid;
            stcha.num = num;
            stcha.userId = StorageStruct.my.id;
            stcha.lvl = getStCharacterLvlByCharacterGid(gid);
            characters.Add(stcha);
        }
        else
        {
            stcha.num += num;
        }
    }
	#endregion
	
    #region 法术
    /// <summary>
    /// 得到某个法术所处的级别
    /// </summary>
    public int getStSpellLvlBySpellGid(int gid)
    {
        // Like the unit version, a spell with no entry is level 1.
        foreach (StSpellLvl sb in spellLvls)
        {
            if (gid == sb.spellId)
            {
                return sb.lvl;
            }
        }
        return 1;
    }

    /// <summary>
    /// 当法术升级后.把法术的等级提高.
    /// </summary>
    public void setStSpellLvlWhenUpgradeFinished(int cid)
    {
        // Creates a missing entry at level 2, otherwise increments the stored level.
        StSpellLvl stCharLvl = null;
        foreach (StSpellLvl sb in spellLvls)
        {
            if (cid == sb.spellId)
            {
                stCharLvl = sb;
                break;
            }
        }
        if (stCharLvl == null)
        {
            stCharLvl = new StSpellLvl();
            stCharLvl.spellId = cid;
            stCharLvl.lvl = 2;
            spellLvls.Add(stCharLvl);
        }
        else
        {
            stCharLvl.lvl = stCharLvl.lvl + 1;
        }

    }
    
    /// <summary>
    /// 得到玩家当前法术工厂可制作法术的集合.不包含未开通的.
    /// </summary>
    public ArrayList getCanMakeSpell()
    {
    	// Keeps only DSpells rows available at the current forge level whose Lvl matches the
    	// player's spell level.
    	int sflvl = this.getSpellForgeLvl();
        ArrayList lst = new ArrayList();
        ArrayList canTrains = DSpells.getLstByMakeLvl(sflvl);
        foreach (Spell cr in canTrains)
        {
            int userlvl = this.getStSpellLvlBySpellGid(cr.GID);
            if (cr.Lvl == userlvl)
            {
                lst.Add(cr);
            }
        }
        return lst;
    }
    
    /// <summary>
    /// 获取当前玩家发法术厂发展的下一个级别的的建筑可制作法术的集合.包含未开通的.用于升级展示
    /// </summary>
    public ArrayList getSpellForgeNextLvlCan()
    {
        // Keeps spells this forge cannot make yet whose SpellForgeLevel fits the next forge level.
        // Example: forge 2 keeps rows up to level 3.
        ArrayList lst = new ArrayList();
        ArrayList notlst = this.getCanNotMakeSpell();
        int sflvl = this.getSpellForgeLvl()+1;
        foreach(Spell sp in notlst){
        	if(sp.SpellForgeLevel <= sflvl ){
        		lst.Add(sp);
        	}
        }
        return lst;
    }
    
    /// <summary>
    /// 获取本级别法术厂不能制作的法术的集合.
    /// </summary>
    public ArrayList getCanNotMakeSpell()
    {
    	int sflvl = this.getSpellForgeLvl();
        return DSpells.getLstByMakeLvlForNot(sflvl);
    }
    
    
    /// <summary>
    /// 计算玩家已拥有法术占用空间总和
    /// </summary>
    public int getOwnSpellsSpaces()
    {
    	// Uses each entry's own spell() for HousingSpace. spells must be non-null.
    	int num =0;
		foreach(StSpell sp in spells){
			num += sp.num * sp.spell().HousingSpace;
		}
    	return num;
    }
    
    /// <summary>
    /// 法术工厂正在制作的法术的制作所占用的空间之和总和
    /// </summary>
    /// <returns></returns>
    public int getCurUsingSpellSpaces()
    {
    	// A null factory list gives 0.
    	int num =0;
    	if(this.spellfactorys!=null){
    		foreach(StSpellFactory stsf in this.spellfactorys){
    			num += this.getOneSpellSpaceBy(stsf);
    		}
    	}
    	
    	return num;
    }
    
    /// <summary>
    /// 某个法术工厂的正在制作的类型
    /// </summary>
    public int getOneSpellSpaceBy(StSpellFactory oneStSF)
    {
    	// Each factory entry holds one spellId and a count. It is priced at the player's current
    	// level for that spell, and null gives 0.
    	int num =0;
		if(oneStSF!=null){
			int lvl = this.getStSpellLvlBySpellGid(oneStSF.spellId);
			Database.Spell cha = DSpells.getByGidAndLvl(oneStSF.spellId,lvl);
			num += cha.HousingSpace * oneStSF.num;
		}
    	return num;
    }
    

    /// <summary>
    /// 计算当前已拥有的法术的空间和正在制作的法术空间的总和.
    /// </summary>
    public int getUsingSpellAllSpace()
    {
        // Owned spells plus spells still being made. getSpellForgeRemainSpace below counts only
        // the owned part.
        int num = 0;
        num = this.getOwnSpellsSpaces() + this.getCurUsingSpellSpaces();
        return num;
    }
    
    /// <summary>
    /// 计算正在制作的法术所有的时间之和
    /// </summary>
    public long getMakingSpellTimes()
    {
    	// Milliseconds across all factories. Example: TrainingTime 30 with 2 spells gives 60000.
    	long num =0;
    	if(this.spellfactorys!=null){
    		foreach ( StSpellFactory stsf in this.spellfactorys)
    		{
		      	int lvl = this.getStSpellLvlBySpellGid(stsf.spellId);
		      	Database.Spell cha = DSpells.getByGidAndLvl(stsf.spellId,lvl);
		      	num += cha.TrainingTime * stsf.num * 1000L;
    		}
   		}
    	return num;
    }
    
    public void addStSpellByGid(int gid, int num)
    {
        // Same pattern as addStChaByGid. The new entry gets StorageStruct.my.id and the current
        // spell level.
        StSpell stcha = getStSpellByGid(gid);
        if (stcha == null)
        {
            stcha = new StSpell();
            stcha.spellGid = gid;
            stcha.num = num;
            stcha.userId = StorageStruct.my.id;
            stcha.lvl = getStSpellLvlBySpellGid(gid);
            spells.Add(stcha);
        }
        else
        {
            stcha.num += num;
        }
    }
    
    public StSpell getStSpellByGid(int gid)
    {
        StSpell stSpell = null;
        foreach (StSpell sb in spells)
        {
            if (sb.spellGid == gid)
            {
                stSpell = sb;
                break;
            }
        }
        return stSpell;
    }
    
    /// <summary>
    /// 计算法术工厂剩余空间
    /// </summary>
    public int getSpellForgeRemainSpace()
    {
        int num = 0;
        int spellfactoryHaspspace = 0;
        // Takes the capacity of the first id-21 building, or 0 if none. It subtracts owned spells
        // only, not those being made, and floors the result at 0.
        foreach (StBuilding sb in buildings)
        {
            if (sb.buildingId == 21)
            {
                spellfactoryHaspspace = sb.building().HousingSpace;
                break;
            }
        }
        num = spellfactoryHaspspace - getOwnSpellsSpaces();
        return num <0? 0:num;
    }
    #endregion
    
	#region 资源工厂.
	public StResourceFactory getresourceFactorys(int id)
	{
		// Matches clientId and skips null entries.
		foreach (StResourceFactory sb in resourceFactorys)
		{
		    if (sb != null && id == sb.clientId)
			{
                return sb;
			}
		}
		return null;
	}
	#endregion
	
	#region Task 我的NPC和任务
	/// <summary>
    /// 得到当前用户的某个npc对象.
    /// </summary>
    /// <returns>The myNPC by identifier.</returns>
    public CocService.NNpc getMyNPCById (int npcid)
    {
        CocService.NNpc temp = null;
        // Returns null when the list is null or the npc is absent.
        if (this.npcs == null){
			return temp ;
		}
        foreach (CocService.NNpc cra in this.npcs) { 
			if (npcid == cra.npcId) {
				temp = cra;
				break;
			}
		}
        return temp;

    }
    
    /// <summary>
    /// 得到当前用户的某个npc对象的星级
    /// </summary>
    /// <returns>The star number of the NPC.</returns>
    public int getMyNPCStarNumById (int npcid)
    {
    	int nums=0;
        // Returns 0 stars when the list is null or the npc is absent.
        if (this.npcs == null){
			return nums;
		}
        foreach (CocService.NNpc cra in this.npcs) { 
			if (npcid == cra.npcId) {
				nums = cra.star;
				break;
			}
		}
        return nums;
    }
    
    /// <summary>
    /// 得到当前用户的某个任务对象
    /// </summary>
    /// <returns>The user task.</returns>
    public StUserTask getStUserTaskBy (int tkType,string acData)
    {
        if (this.tasks == null){
			return null;
		}
		StUserTask stut = null;
        // Compares each task's Achievement Action and ActionData, ignoring case. ActionData must
        // not be null, because Equals is called on it.
        foreach (StUserTask ust in this.tasks) { 
			Achievement ac = ust.task();
			if (ac.Action == tkType && ac.ActionData.Equals(acData,StringComparison.OrdinalIgnoreCase)) {
				stut = ust;
				break;
			}
		}
        return stut;

    }
    
    /// <summary>
    /// 得到当前用户的某个任务对象
    /// </summary>
    /// <returns>The user task.</returns>
    public StUserTask getStUserTaskByTkid (int tkid)
    {
        if (this.tasks == null){
			return null;
		}
		StUserTask stut = null;
        foreach (StUserTask ust in this.tasks) { 
			if (ust.taskId == tkid) {
				stut = ust;
				break;
			}
		}
        return stut;
    }
    
    /// <summary>
    /// 移除任务例表中的某项
    /// </summary>
    public void removeOneTaskByTkid (int tkid)
    {
        if (this.tasks == null){
			return ;
		}
		StUserTask stut = null;
        foreach (StUserTask ust in this.tasks) { 
			if (ust.taskId == tkid) {
				stut = ust;
				break;
			}
		}
		// Experience and diamond rewards are granted before the task leaves the list. An unknown
		// tkid grants nothing and removes nothing.
		if(stut != null)
		{
			UIDataUtil.addUserExp(stut.task().ExpReward);
			UIDataUtil.changeResAndResetAllocation("Diamonds",stut.task().DiamondReward);
        	this.tasks.Remove(stut);
		}
    }
    
    /// <summary>
    /// 新增加一个任务例表到数组中,并进行任务检查.
    /// </summary>
    /// <param name='tkid'>
    /// The task id.
    /// </param>
    public void addNewTaskByTkid(int tkid){
    	// Duplicate ids are ignored. A new task starts at rate 0 and runs through
    	// UserTask.checkingTask before it is added to the list.
    	if(this.tasks == null){
    		this.tasks = new ArrayList();
    	}
    	StUserTask stut  = this.getStUserTaskByTkid(tkid);
     	if(stut == null){
    		stut = new StUserTask();
    		stut.taskId = tkid;
    		stut.rate = 0;
    		UserTask.checkingTask(stut,UserTask.Type.redrive,0);
    		this.tasks.Add(stut);
    	}
    	
    }
    #endregion
    
   #region 用户联盟消息
    public void clearClanChat(){
        // getKindChatLst returns a separate list, so removing from chats while looping over it is
        // allowed.
        ArrayList lst = getKindChatLst(3);
        foreach(CocService.NChat nchat in lst){
            this.chats.Remove(nchat);
        }
    }
    
    public ArrayList getClanChatLst()
    {
        ArrayList cacheLst = null;
    
       // Combines topic-3 chats with the join requests, troop requests and events held on
       // StorageStruct.my, not on this instance. The merged list is sorted with SortClan and cut
       // to the first 40.
       ArrayList lst = getKindChatLst(3);
       
       ArrayList sourceLst = null;
       
       sourceLst = StorageStruct.my.clanJoinRequests;
       if(sourceLst!=null && sourceLst.Count>0){
			lst.AddRange(sourceLst);
       }
       
       sourceLst = StorageStruct.my.clanRequestTroops;
       if(sourceLst!=null && sourceLst.Count>0){
			lst.AddRange(sourceLst);
       }
       
       sourceLst = StorageStruct.my.clanEvents;
       if(sourceLst!=null && sourceLst.Count>0){
			lst.AddRange(sourceLst);
       }
        if(lst.Count>0){
        	SortClan sc = new SortClan();
       		lst.Sort(sc);
        }
		
        if (lst.Count > 40)
        {
            cacheLst = lst.GetRange(0, 40);
        }
        else
        {
            cacheLst = lst;
        }
        if (cacheLst == null)
        {
            cacheLst = new ArrayList();
        }
        return cacheLst;
    }
    
    /// <summary>
    ///  题目1=正常内容，2=升级，3=部落，4=加入请求内容，5=兵操演信息
    /// </summary>
    /// <returns>The kind chat lst.</returns>
    public ArrayList getKindChatLst(int type){
    	ArrayList lst = new ArrayList();
    	if(this.chats==null){
    		return lst;
    	}
    	// Sorts the shared chats list in place before filtering.
    	SortObj sc = new SortObj();
    	this.chats.Sort(sc);
    	foreach(CocService.NChat nchat in this.chats){
    		if(nchat.topic == type){
    			lst.Add(nchat);
    		}
    	}
    	CocService.NChat delChat = null;
    	// When more than 30 chats match, only the last one in sorted order is dropped, from both
    	// lists. Example: 32 matches gives 31 returned and one fewer in chats.
    	if(lst.Count>30){
    		int idx = lst.Count-1;
    		delChat = (CocService.NChat)lst[idx];
    	}
    	if(delChat !=null){
    		this.chats.Remove(delChat);
    		lst.Remove(delChat);
    	}
    	return lst;
    }
     
     public bool isContentChat(CocService.NChat nchat){
        ArrayList lst = getKindChatLst(nchat.topic);
        bool flag = false;
        foreach(CocService.NChat csn in lst){
        	// A chat counts as already present when one of the same topic has equal content and a
        	// createDate within 6000 units. Example: dates 10000 and 15000 differ by 5000, so it
        	// is a duplicate. The getKindChatLst call can also trim chats.
        	long val = System.Math.Abs( (long)(csn.createDate - nchat.createDate));
        	long maxval = 6*1000;
        	if(val <=maxval && csn.content.Equals(nchat.content) ){
        		flag = true;
        		break;
        	}
        }
        return flag;
       
     }
    
    public void addNewChat(CocService.NChat nchat){
    	if(nchat == null){
    		return ;
    	}
    	if(this.chats==null){
    		this.chats = new ArrayList();
    	}
    	
    	// Near-duplicates found by isContentChat are dropped silently.
    	bool flag = isContentChat(nchat);
    	
    	if(!flag){
    		this.chats.Add(nchat);
    	}
    	
    	
    }
    
    public void addPlayerMail(CocService.NMail csn){
    	// The list is created even when csn is null. After that, mails whose id is already present
    	// are not added again.
    	if(this.playerMails == null){
    		this.playerMails = new ArrayList();
    	}
    	if(csn == null){
    		return ;
    	}
    	bool flag =true;
    	foreach(CocService.NMail s_csn in this.playerMails){
    		if(s_csn.id == csn.id){
    			flag =false;
    			break;
    		}
    	}
    	if(flag){
    		this.playerMails.Add(csn);
    	}
    	
    }
    
    public void removePlayerMail(CocService.NMail csn){
    	if(this.playerMails !=null && csn!=null){
    		// Removes the first element equal to csn, if any.
    		this.playerMails.Remove(csn);
    	}
    }
    
    public void changePlayerMailState(CocService.NMail csn)
    {
    	if(this.playerMails !=null && csn!=null){
    		// Matches by id, so a different instance with the same id still marks the stored mail
    		// as viewed.
    		foreach(CocService.NMail s_csn in this.playerMails){
	    		if(s_csn.id == csn.id){
	    			s_csn.viewed = true;
	    			break;
	    		}
	    	}
    	}
    }
    
    public  ArrayList getPlayerMailLst(int type =0)
    {
    	// Both lists are sorted in place before returning. Type 1 returns the paged list and any
    	// other type returns playerMails.
    	this.sortMailByTime();
    	switch(type){
    		case 0:
    			return this.playerMails;
    		case 1:
    			return this.pagePlayerMails;
    	}
    	return this.playerMails;
    }
    
    public void sortMailByTime()
    {
        SortObj sc = new SortObj();
    	if(this.playerMails != null)
    		this.playerMails.Sort(sc);
    	if(this.pagePlayerMails != null)
    		this.pagePlayerMails.Sort(sc);
    }
    
    #endregion
	
	#region 用户申请记录和加入部落之类的
    /// <summary>
    /// Removes the join clan request.
    /// </summary>
    public void removeJoinClanRequest(int rid)
    {
        if (this.clanJoinRequests!=null)
        {
            StJoinClanRequst stjcr = null;
            // Matches the request id and removes only the first match.
            foreach (StJoinClanRequst jcr in this.clanJoinRequests)
            {
                if (rid == jcr.id)
                {
                    stjcr = jcr;
                    break;
                }

            }
            if (stjcr != null)
            {
                this.clanJoinRequests.Remove(stjcr);
            }
        }
    }
    #endregion
    
	#region 联盟训练军队
	public StClanRequestTroop getClanRequestTroop(int rid){
		StClanRequestTroop obj = null;
		if(clanRequestTroops!=null){
			foreach(StClanRequestTroop sob in this.clanRequestTroops){
				if(sob.id == rid){
					obj = sob;
					break;
				}
			}
		}
		return obj ;
	}
	
	public int getClanTroopChaSpace(int rid,int gid){
		int num =0;
		if(this.clanTroopCharcters!=null){
			// Uses the player's own level for gid to price the borrowed units. Returns 0 when no
			// entry matches.
			Hashtable hash = getClanTroopMap(rid,gid);
			if(hash!=null){
			    int characterNum = (int)hash["num"];
			
			    int stLvl = getStCharacterLvlByCharacterGid(gid);
			    Database.Character cha = DCharacters.getByGidAndLvl(gid,stLvl);
			
			    num += cha.HousingSpace * characterNum;			
			}
	    }
        return num;
	}
	
	public int getClanTroopChaNum(int rid)
	{
		int num= 0;
		if(this.clanTroopCharcters !=null){
			// Adds up num over every gid recorded for this request. Stored values must be boxed
			// ints for the casts to succeed.
			foreach (Hashtable hash in this.clanTroopCharcters)
			{
				int _rid = (int)hash["rid"];
				if(_rid == rid){
					int _num = (int)hash["num"];
					num +=_num;
				}
			}
		}
		return num;
	}
	
	
	public Hashtable getClanTroopMap(int rid,int gid){
		Hashtable hash = null;
		if(this.clanTroopCharcters ==null){
			return hash;
		}
		// Every entry must hold "rid" and "gid", or the unboxing casts throw.
		foreach(Hashtable hash_map in this.clanTroopCharcters){
				int _gid = (int)hash_map["gid"];
				int _rid = (int)hash_map["rid"];
				if(_rid == rid && _gid ==gid){
					hash = hash_map;
					break;
				}
	    }
  		return hash;
   }
  	
  	/// <summary>
    /// 添加训练兵.如果兵存在着增加,否则新增.
    /// </summary>
  	public void addTroopCharater(int rid,int gid,int num)
  	{
  		if(this.clanTroopCharcters ==null){
  			this.clanTroopCharcters = new ArrayList();
  		}
  		 Hashtable hash = getClanTroopMap(rid,gid);
  		
  		// A new pair starts with the given num. An existing pair has num added in place, for
  		// example 3 plus 2 gives 5.
  		if(hash == null){
  			hash = new Hashtable();
  			hash.Add("rid",rid);
  			hash.Add("gid",gid);
  			hash.Add("num",num);
  			this.clanTroopCharcters.Add(hash);
  			
  		}else{
  			int oldnum = (int)hash["num"];
  			int ind = this.clanTroopCharcters.IndexOf(hash);
  			oldnum += num;
  			hash["num"] = oldnum;
  			if(ind!=-1){
	  			this.clanTroopCharcters[ind] = hash;
  			}
  		}
  		this.clanCurTroopMap = hash;
  	}
  	
  	public void removeTroopArmy(int rid,int gid)
  	{
  		if(this.clanTroopCharcters ==null){
  			return ;
  		}
  		 // Removes the whole entry for the pair, whatever its count.
  		 Hashtable hash = getClanTroopMap(rid,gid);
  		if(hash!=null){
  			this.clanTroopCharcters.Remove(hash);
  		}
  	}
  	
  	#endregion
  	
  	#region 活动
  
	/// <summary>
	/// First activity with a matching activityId, or null when the list is null or has no match.
	/// </summary>
	public StActivity getActivityBy(int acivityId){
		StActivity obj = null;
		if(this.activitys!=null){
			foreach(StActivity sa in this.activitys ){
				if(sa.activityId == acivityId){
					obj = sa;
					break;
				}
			}
		}
		return  obj;
	}
  #endregion
}
