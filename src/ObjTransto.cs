/*
 * Copies server response objects from the CocService and data namespaces into the client's St
 * structures, mostly as ArrayLists of per-item conversions. The toUser overloads all feed the
 * widest one, which fills a StUser the caller passes in: scalar fields first through toStUser,
 * then one list or object per collection. Each single-item converter returns null, or skips the
 * item, for null input or a zero count, and its list builder drops those results. The
 * join-request, clan-event, troop-request and chat converters also raise shared highest-id
 * counters in GLVar. The chat converter also adds chats and banner text to StorageStruct.my.
 */
using UnityEngine;
using System.Collections;
using CocService;
using data;

/// <summary>
/// 数据结构转换
/// </summary>
public class ObjTransto
{
	/// <summary>
	/// Fills r2 from the base, alliance and hero data without attack-report inputs, so
	/// r2.stAttackReport ends up null.
	/// </summary>
	public static StUser toUser (NUser nUser, NBuildings buildings, NResourceFactorys resourceFactorys, NTraps traps, NObstacles obstacles, NDecos decos, NHeros heros, NAlliance alliance, NAllianceCharacters allianceCharacters, StUser r2)
	{
		// Passes null for both offerClanCharacters and report. With no report, the first
		// toStAttackReport returns null, and the second one returns that null unchanged.
		toUser (nUser, buildings, resourceFactorys, traps, obstacles, decos, heros, alliance, allianceCharacters, null, null, r2);
		return r2;
	}

	/// <summary>
	/// Used when an attack report and the clan troops offered with it arrive together with the
	/// user's base.
	/// </summary>
	public static StUser toUser (NUser	nUser, NBuildings buildings, NResourceFactorys resourceFactorys, NTraps traps,
			NObstacles obstacles, NDecos decos, NHeros heros, NAlliance alliance, NAllianceCharacters allianceCharacters,
	                             NAllianceCharacters offerClanCharacters, NAttackReport report, StUser r2)
	{
		// Every argument given as null here still overwrites its field in r2. Character factories,
		// characters, spells, character levels and spell levels become empty lists, as do shields,
		// npcs and tasks. Spell factories and the laboratory become null.
		toUser (nUser, buildings, resourceFactorys, null, traps, obstacles, decos, null, heros, null, null, alliance, allianceCharacters,
		        null, null, null, null, null, report, null, null, r2);
		// Must run after the full conversion, because it adds clanCharacters to the report that
		// call just built. If nReport was null there is nothing to add to, and the field stays
		// null.
		r2.stAttackReport = toStAttackReport (r2.stAttackReport, offerClanCharacters);
		return r2;
	}

	/// <summary>
	/// Fills r2 with the base layout plus character counts and character levels. Every other
	/// collection is cleared in the same way as in the overload above.
	/// </summary>
	public static StUser toUser (NUser	nUser, NBuildings nBuildings, NObstacles nObstacles, NDecos decos, NCharacters characters,
	                             NCharacterLvls characterLvls, NAlliance alliance, NAllianceCharacters allianceCharacters, StUser r2)
	{
		toUser (nUser, nBuildings, null, null, null, nObstacles, decos, characters, null, null, null, alliance, allianceCharacters, characterLvls,
		        null, null, null, null, null, null, null, r2);
		return r2;
	}

	/// <summary>
	/// The widest overload, which all other toUser overloads call. Each collection field of r2 is
	/// replaced on every call, so data passed earlier is lost if it is not passed again.
	/// </summary>
	public static StUser toUser (NUser	nUser, NBuildings buildings, NResourceFactorys resourceFactorys,
	                             NCharacterFactorys characterFactorys, NTraps traps, NObstacles obstacles, NDecos decos,
	                             NCharacters characters, NHeros heros, NSpells spells, NAttackMails attackMails,
	                             NAlliance alliance, NAllianceCharacters allianceCharacters, NCharacterLvls characterLvls,
	                             NSpellLvls spllLvls, NSpellfactorys spellfactorys, NLaboratoryfactory laboratoryfactory, NShields shields,
	                             NAttackReport nReport, NNpcs npcs, NTasks tasks, StUser r2)
	{
		// The null this returns is ignored. When nUser is null, r2 keeps its old scalar values,
		// but the list assignments below still run.
		toStUser (nUser, r2);
		r2.buildings = toStBuildings (buildings);
		r2.resourceFactorys = toStResourceFactorys (resourceFactorys);
		r2.traps = toStTraps (traps);
		r2.characterFactorys = toStCharacterFactorys (characterFactorys);
		r2.obstacles = toStObstacles (obstacles);
		r2.decos = toStDecos (decos);
		r2.characters = toStCharacters (characters);
		r2.heros = toStHeroes (heros);
		r2.spells = toStSpells (spells);
		r2.alliance = toStAlliance (alliance);
		// The existing list is passed in, but toStAllianceCharacters returns a new list, so
		// earlier alliance characters are discarded.
		r2.allianceCharacters = toStAllianceCharacters (r2.allianceCharacters, allianceCharacters);
		r2.characterLvls = toStCharacterLvls (characterLvls);
		r2.spellLvls = toStSpellLvls (spllLvls);
		// Unlike most converters here, this can yield null rather than an empty list, so code that
		// reads spellfactorys has to allow for null.
		r2.spellfactorys = toStSpellFactorys (spellfactorys);
		r2.laboratoryfactory = toStLaboratoryfactory (laboratoryfactory);
		r2.stAttackReport = toStAttackReport (nReport);
		r2.shields = toStShields (shields);
		r2.npcs = toNPCs (npcs);
		r2.tasks = toTasks (tasks);
		return r2;
	}

	/// <summary>
	/// Returns null and writes nothing when either argument is null; otherwise it returns the same
	/// r2 it was given. Several fields are renamed on the way, for example guide goes to newbie and
	/// previousLoginDate to lastLoadingTime.
	/// </summary>
	public static StUser toStUser (NUser nUser, StUser r2)
	{
		if (nUser == null || r2 == null) {
			return(null);
		}
		r2.id = nUser.id;
		r2.uuid = nUser.uuid;
		r2.name = nUser.name;
		r2.lvl = nUser.lvl;
		r2.exp = nUser.exp;
		r2.gold = nUser.gold;
		r2.elixir = nUser.elixir;
		r2.darkElixir = nUser.darkElixir;
		r2.diamond = nUser.diamond;
		r2.points = nUser.points;
		r2.language = nUser.language;
		r2.music = nUser.music;
		r2.soundEffect = nUser.soundEffect;
		r2.newbie = nUser.guide;
		r2.shield = nUser.shield;
		r2.maxBuildId = nUser.maxBuildId;
		r2.sysTime = nUser.systemTime;
		r2.lastAttackReportId = nUser.lastAttackReportId;
		r2.lastBuildSpellDate = nUser.lastBuildSpellDate;
		r2.lastNpc = nUser.lastNpcId;
		r2.lastLoadingTime = nUser.previousLoginDate;
		r2.speedBegin = nUser.spellQuickenBeginDate;
		r2.speedEnd = nUser.spellQuickenEndDate;
		r2.randomName = nUser.randomName;
		r2.obsTime = nUser.lastBuildObstaclesDate;
		r2.lastClanRequetTroopTime = nUser.lastNeedHelpDate;
		r2.topClanCountdown = nUser.topAllianceTime;
		return r2;
	}

	/// <summary>
	/// Always returns a list, never null. Buildings that convert to null are left out.
	/// </summary>
	public static ArrayList toStBuildings (NBuildings buildings)
	{
		ArrayList result = new ArrayList ();
		if (buildings == null || buildings.buildings == null || buildings.buildings.Count <= 0) {
			return result;
		}
		foreach (NBuilding nb in buildings.buildings) {
			StBuilding stu = toStBuilding (nb);
			if (stu == null) {
				continue;
			}
			result.Add (stu);
		}
		return result;
	}
	
	/// <summary>
	/// Sets isNew only for a level-1 building that still has a positive upgrade timer. For example,
	/// lvl 1 with upgradeTm 30 gives isNew true, lvl 2 with upgradeTm 30 gives false, and lvl 1
	/// with upgradeTm 0 gives false.
	/// </summary>
	public static StBuilding toStBuilding (NBuilding b)
	{
		if (b == null) {
			return(null);
		}
		StBuilding r = new StBuilding ();
		r.id = b.id;
		r.buildingId = b.bid;
		r.userId = b.uid;
		r.lvl = b.lvl;
		r.x = b.x;
		r.y = b.y;
		r.cooldown = b.upgradeTm;
		r.isNew = false;
		r.broken = b.broken;
		
		if (r.cooldown > 0 && r.lvl == 1) {
			r.isNew = true;
		}
		return r;
	}

	/// <summary>
	/// Converts each resource factory and drops null entries. The result is empty, not null, for
	/// missing input.
	/// </summary>
	public static ArrayList toStResourceFactorys (NResourceFactorys factorys)
	{
		ArrayList r = new ArrayList ();
		if (factorys == null || factorys.resourceFactorys == null || factorys.resourceFactorys.Count <= 0) {
			return r;
		}
		foreach (NResourceFactory nrb in factorys.resourceFactorys) {
			StResourceFactory strb = toStResourceFactory (nrb);
			if (strb == null) {
				continue;
			}
			r.Add (strb);
		}
		return r;
	}
	
	public static StResourceFactory toStResourceFactory (NResourceFactory v)
	{
		if (v == null) {
			return(null);
		}
		StResourceFactory r = new StResourceFactory ();
		r.clientId = v.clientId;
		r.lastHarvestDate = v.lastHarvestDate;
		r.lastUpgradeDate = v.lastUpgradeDate;
		r.upgradeCompleteDate = v.upgradeCompleteDate;
		r.speedBegin = v.quickenBeginDate;
		r.speedEnd = v.quickenEndDate;
		return r;
	}

	/// <summary>
	/// Builds the character factory list, leaving out factories that convert to null.
	/// </summary>
	public static ArrayList toStCharacterFactorys (NCharacterFactorys factorys)
	{
		ArrayList r = new ArrayList ();
		if (factorys == null || factorys.characterFactorys == null || factorys.characterFactorys.Count <= 0) {
			return r;
		}
		foreach (NCharacterFactory nrb in factorys.characterFactorys) {
			StCharacterFactory strb = toStCharacterFactory (nrb);
			if (strb == null) {
				continue;
			}
			r.Add (strb);
		}
		return r;
	}

	/// <summary>
	/// Copies the timer and speed-up window of a factory. The items list is replaced only when the
	/// server sent at least one item. Items with num 0 or less are dropped, so a queue whose items
	/// all have zero count becomes an empty list.
	/// </summary>
	public static StCharacterFactory toStCharacterFactory (NCharacterFactory v)
	{
		if (v == null) {
			return(null);
		}
		StCharacterFactory r = new StCharacterFactory ();
		r.cooldown = v.cooldown;
		r.userBuildingId = v.userBuildingId;
		r.speedBegin = v.quickenBeginDate;
		r.speedEnd = v.quickenEndDate;
		if (v.items != null) {
			if (v.items.Count > 0) {
				ArrayList items = new ArrayList ();
				foreach (NCharacterFactoryItem item in v.items) {
					StCharacterFactoryItem stItem = toStCharacterFactoryItem (item);
					if (stItem == null) {
						continue;
					}
					if (stItem.num > 0) {
						items.Add (stItem);
					}
				}
				r.items = items;
			}
		}
		return r;
	}

	/// <summary>
	/// Maps the server characterId onto characterGid. A null item gives null, which the factory
	/// converter skips.
	/// </summary>
	public static StCharacterFactoryItem toStCharacterFactoryItem (NCharacterFactoryItem item)
	{
		if (item == null) {
			return null;
		}
		StCharacterFactoryItem r = new StCharacterFactoryItem ();
		r.characterGid = item.characterId;
		r.id = item.id;
		r.num = item.num;
		return r;
	}

	/// <summary>
	/// Returns null, not an empty list, when there are no spell factories. Otherwise it keeps only
	/// the entries that toStSpellFactory accepts.
	/// </summary>
	public static ArrayList toStSpellFactorys (NSpellfactorys factorys)
	{
		if (factorys == null || factorys.spellfactorys == null || factorys.spellfactorys.Count == 0) {
			return null;
		}
		ArrayList r = new ArrayList ();
		foreach (NSpellfactory item in factorys.spellfactorys) {
			StSpellFactory st = toStSpellFactory (item);
			if (st != null) {
				r.Add (st);	
			}
		}
		return r;
	}

	/// <summary>
	/// Rejects a null factory or one with num below 1, so queued spells with a count of 0 never
	/// reach the list.
	/// </summary>
	public static StSpellFactory toStSpellFactory (NSpellfactory factory)
	{
		if (factory == null || 
			factory.num < 1) {
			return null;
		}
		StSpellFactory r = new StSpellFactory ();
		r.spellId = factory.spellId;
		r.num = factory.num;
		return r;
	}

	/// <summary>
	/// Copies the single laboratory entry. A null input gives null, which toUser stores as is.
	/// </summary>
	public static StLaboratoryfactory toStLaboratoryfactory (NLaboratoryfactory factory)
	{
		if (factory == null) {
			return null;
		}
		StLaboratoryfactory r = new StLaboratoryfactory ();
		r.objectId = factory.objectId;
		r.objectType = factory.objectType;
		r.upgradeDate = factory.upgradeDate;
		return r;
	}
	
	/// <summary>
	/// Converts the traps and drops nulls. isNew is always false for traps that come from the
	/// server.
	/// </summary>
	public static ArrayList toStTraps (NTraps traps)
	{
		ArrayList result = new ArrayList ();
		if (traps == null || traps.traps == null || traps.traps.Count <= 0) {
			return result;
		}
		foreach (NTrap v in traps.traps) {
			StTrap stu = toStTrap (v);
			if (stu == null) {
				continue;
			}
			result.Add (stu);
		}
		return result;
	}
	
	/// <summary>
	/// Maps trapId to objid; isNew is always false for traps built from server data.
	/// </summary>
	public static StTrap toStTrap (NTrap v)
	{
		if (v == null) {
			return(null);
		}
		StTrap r = new StTrap ();
		r.id = v.id;
		r.objid = v.trapId;
		r.userId = v.uid;
		r.x = v.x;
		r.y = v.y;
		r.isNew = false;
		return r;
	}
	
	/// <summary>
	/// Converts the obstacles and drops nulls; the result is empty, not null, for missing input.
	/// </summary>
	public static ArrayList toStObstacles (NObstacles obstacles)
	{
		ArrayList result = new ArrayList ();
		if (obstacles == null || obstacles.obstacles == null || obstacles.obstacles.Count <= 0) {
			return result;
		}
		foreach (NObstacle v in obstacles.obstacles) {
			StObstacle stu = toStObstacle (v);
			if (stu == null) {
				continue;
			}
			result.Add (stu);
		}
		return result;
	}
	
	/// <summary>
	/// Keeps the obstacle's cooldown, unlike decos and traps, which have no timer field here.
	/// </summary>
	public static StObstacle toStObstacle (NObstacle v)
	{
		if (v == null) {
			return(null);
		}
		StObstacle r = new StObstacle ();
		r.id = v.id;
		r.objid = v.obstacleId;
		r.userId = v.uid;
		r.x = v.x;
		r.y = v.y;
		r.cooldown = v.cooldown;
		return r;
	}
	
	/// <summary>
	/// Converts the decos and drops nulls. The result is empty for missing input.
	/// </summary>
	public static ArrayList toStDecos (NDecos decos)
	{
		ArrayList result = new ArrayList ();
		if (decos == null || decos.decos == null || decos.decos.Count <= 0) {
			return result;
		}
		foreach (NDeco v in decos.decos) {
			StDeco stu = toStDeco (v);
			if (stu == null) {
				continue;
			}
			result.Add (stu);
		}
		return result;
	}
	
	/// <summary>
	/// Maps decoId to objid, and isNew is always false.
	/// </summary>
	public static StDeco toStDeco (NDeco v)
	{
		if (v == null) {
			return(null);
		}
		StDeco r = new StDeco ();
		r.id = v.id;
		r.objid = v.decoId;
		r.userId = v.uid;
		r.x = v.x;
		r.y = v.y;
		r.isNew = false;
		return r;
	}
	
	/// <summary>
	/// Drops characters whose count is below 1, because toStCharacter returns null for them.
	/// </summary>
	public static ArrayList toStCharacters (NCharacters characters)
	{
		ArrayList result = new ArrayList ();
		if (characters == null || characters.characters == null || characters.characters.Count <= 0) {
			return result;
		}
		foreach (NCharacter nc in characters.characters) {
			StCharacter stu = toStCharacter (nc);
			if (stu == null) {
				continue;
			}
			result.Add (stu);
		}
		return result;
	}
	
	/// <summary>
	/// A count below 1 gives null, so characters with num 0 are filtered out of every list built
	/// from this.
	/// </summary>
	public static StCharacter toStCharacter (NCharacter v)
	{
		if (v == null || v.num < 1) {
			return(null);
		}
		StCharacter r = new StCharacter ();
		r.characterId = v.id;
		r.userId = v.uid;
		r.num = v.num;
		r.lvl = v.lvl;
		return r;
	}

	/// <summary>
	/// Alliance troops carry no owner in this structure, so userId is fixed at 0. They share the
	/// num-below-1 filter of the overload above.
	/// </summary>
	public static StCharacter toStCharacter (NAllianceCharacter v)
	{
		if (v == null || v.num < 1) {
			return(null);
		}
		StCharacter r = new StCharacter ();
		r.characterId = v.characterId;
		r.userId = 0;
		r.num = v.num;
		r.lvl = v.lvl;
		return r;
	}
	
	/// <summary>
	/// Converts the heroes and drops nulls. The result is empty for missing input.
	/// </summary>
	public static ArrayList toStHeroes (NHeros heros)
	{
		ArrayList result = new ArrayList ();
		if (heros == null || heros.heros == null || heros.heros.Count <= 0) {
			return result;
		}
		foreach (NHero nc in heros.heros) {
			StHero stu = toStHero (nc);
			if (stu == null) {
				continue;
			}
			result.Add (stu);
		}
		return result;
	}
	
	public static StHero toStHero (NHero v)
	{
		if (v == null) {
			return(null);
		}
		StHero r = new StHero ();
		r.id = v.id;
		r.userId = v.uid;
		r.lvl = v.lvl;
		return r;
	}
	
	/// <summary>
	/// Drops spells whose count is below 1, by way of toStSpell returning null.
	/// </summary>
	public static ArrayList toStSpells (NSpells spells)
	{
		ArrayList result = new ArrayList ();
		if (spells == null || spells.spells == null || spells.spells.Count <= 0) {
			return result;
		}
		foreach (NSpell s in spells.spells) {
			StSpell ss = toStSpell (s);
			if (ss == null) {
				continue;
			}
			result.Add (ss);
		}
		return result;
	}
	
	/// <summary>
	/// Maps the server id to spellGid. Spells with num below 1 give null.
	/// </summary>
	public static StSpell toStSpell (NSpell v)
	{
		if (v == null || v.num < 1) {
			return(null);
		}
		StSpell r = new StSpell ();
		r.spellGid = v.id;
		r.userId = v.uid;
		r.num = v.num;
		r.lvl = v.lvl;
		return r;
	}

	/// <summary>
	/// Copies one unit line of an attack mail, including objType, so both troops and other object
	/// kinds keep their type.
	/// </summary>
	public static StAttackMailCharacter toStAttackMailCharacter (NAttackMailObject v)
	{
		if (v == null) {
			return(null);
		}
		StAttackMailCharacter r = new StAttackMailCharacter ();
		r.gid = v.objId;
		r.num = v.num;
		r.lvl = v.lvl;
		r.objType = v.objType;
		return r;
	}
	
	/// <summary>
	/// Converts all attack mails with no time filter, unlike toBeFightedData.
	/// </summary>
	public static ArrayList toStAttackMails (NAttackMails v)
	{
		ArrayList result = new ArrayList ();
		if (v == null || v.attackMails == null || v.attackMails.Count <= 0) {
			return result;
		}
		foreach (NAttackMail na in v.attackMails) {
			StAttackMail s = toStAttackMail (na);
			if (s == null) {
				continue;
			}
			result.Add (s);
		}
		return result;
	}
	
	/// <summary>
	/// Returns null when there are no mails. Otherwise it returns an object holding only mails with
	/// createTime at or after lastLoadTime, plus the sum of their robPoint. For example, mails at
	/// 100 (robPoint 5) and 200 (robPoint 8) with lastLoadTime 150 give a list of one mail and an
	/// allPoint of 8.
	/// </summary>
	public static StUserBeFighted toBeFightedData (NAttackMails v, long lastLoadTime)
	{
		StUserBeFighted result = null;
		if (v == null || v.attackMails == null || v.attackMails.Count <= 0) {
			return result;
		}
		result = new StUserBeFighted ();
		result.allPoint = 0;
		ArrayList lst = new ArrayList ();
		foreach (NAttackMail na in v.attackMails) {
			StAttackMail s = toStAttackMail (na);
			if (s == null) {
				continue;
			}
			if (s.createTime >= lastLoadTime) {
				lst.Add (s);
				//消息总积分
				int point = s.robPoint;
				result.allPoint = result.allPoint + point;
			}
		}
		result.lst = lst;
		return result;
	}

	/// <summary>
	/// attackMailCharacters is always a new list, empty when the mail lists no units, so callers
	/// can iterate it without a null check.
	/// </summary>
	public static StAttackMail toStAttackMail (NAttackMail v)
	{
		if (v == null) {
			return(null);
		}
		StAttackMail r = new StAttackMail ();
		r.emid = v.id;
		r.attackReportId = v.attackReportId;
		r.enemyUserId = v.enemyUserId;
		r.enemyLvl = v.enemyUserLvl;
		r.enemyUserName = v.enemyUserName;
		r.robGold = v.robGold;
		r.robElixir = v.robElixir;
		r.robDarkElixir = v.robDarkElixir;
		r.robPoint = v.robPoint;
		r.createTime = v.createTime;
		r.starNum = v.star;
		r.enemyPoint = v.point;
		r.clanId = v.allianceId;
		r.clanIcon = v.allianceIcon;
		r.clanName = v.allianceName;
		r.isShowRevenge = v.canRevenge;
		r.attackMailCharacters = new ArrayList ();
		if (v.attackMailCharacters != null && v.attackMailCharacters.Count > 0) {
			foreach (NAttackMailObject item in v.attackMailCharacters) {
				StAttackMailCharacter it = toStAttackMailCharacter (item);
				if (it == null) {
					continue;
				}
				r.attackMailCharacters.Add (it);
			}
		}
		return r;
	}

	/// <summary>
	/// toStAlliance never returns null, so entries are kept or skipped by id instead: any result
	/// with an id of zero or less is left out.
	/// </summary>
	public static ArrayList toStAlliances (NAlliances ns)
	{
		ArrayList r = new ArrayList ();
		if (ns != null && ns.alliances != null && ns.alliances.Count > 0) {
			foreach (NAlliance n in ns.alliances) {
				StAlliance z = toStAlliance (n);
				if (z.id <= 0) {
					continue;
				}
				r.Add (z);
			}
		}
		return r;
	}

	/// <summary>
	/// A null input gives a blank StAlliance rather than null. Members are converted in server
	/// order and then sorted in place with the SortObj comparer.
	/// </summary>
	public static StAlliance toStAlliance (NAlliance v)
	{
		if (v == null) {
			return new StAlliance ();
		}
		StAlliance r = new StAlliance ();
		r.id = v.id;
		r.name = v.name;
		r.icon = v.icon;
		r.desc = v.summary;
		r.createUserId = v.createUserId;
		r.allPoints = v.point;
		r.curMemberNum = v.memberCount;
		r.allianceMembers = new ArrayList ();
		if (v.allianceMembers != null && v.allianceMembers.Count > 0) {
			foreach (NAllianceMember user in v.allianceMembers) {
				StAllianceMember member = toStAllianceMember (user);
				r.allianceMembers.Add (member);
			}
		}
		if (r.allianceMembers.Count > 0) {
			SortObj sort = new SortObj ();
			r.allianceMembers.Sort (sort);
		}
		return r;
	}

	/// <summary>
	/// Copies one member's stats, including yesterdayPoint and the current and previous top ranks.
	/// </summary>
	public static StAllianceMember toStAllianceMember (NAllianceMember m)
	{
		StAllianceMember r = new StAllianceMember ();
		r.userId = m.userId;
		r.createDate = m.createDate;
		r.donate = m.donate;
		r.point = m.point;
		r.receive = m.receive;
		r.userLvl = m.userLvl;
		r.userName = m.userName;
		r.yesterdayPoint = m.yesterdayPoint;
		r.post = m.post;
		r.top = m.top;
		r.previousTop = m.previousTop;
		return r;
	}

	/// <summary>
	/// 为玩家的联盟兵种赋值
	/// </summary>
	public static ArrayList toStAllianceCharacters (ArrayList result, NAllianceCharacters v)
	{
		// The incoming list is replaced, not appended to, so the result holds only this response's
		// troops with num of 1 or more.
		result = new ArrayList ();
		if (v != null && v.characters != null && v.characters.Count > 0) {
			foreach (NAllianceCharacter n in v.characters) {
				StCharacter stc = toStCharacter (n);
				if (stc == null) {
					continue;
				}
				result.Add (stc);
			}
		}
		return result;
	}
	/// <summary>
	/// 联盟申请集合
	/// </summary>
	public static ArrayList toStJoinClanRequests (ArrayList r2, NJoinAllianceRequests njcr)
	{
		// Also replaces the passed list. It raises GLVar.maxJoinClanRequestId to the highest
		// request id seen, and never lowers it.
		r2 = new ArrayList ();
		if (njcr != null && njcr.requests != null) {
			foreach (NJoinAllianceRequest item in njcr.requests) {
				StJoinClanRequst st = toJoinClanRequst (item);
				if (st == null) {
					continue;
				}
				if (st.id > GLVar.maxJoinClanRequestId) {
					GLVar.maxJoinClanRequestId = st.id;
				}
				r2.Add (st);
			}
		}
		return r2;
	}

	/// <summary>
	/// Returns null for null input, which the list builder skips.
	/// </summary>
	public static StJoinClanRequst toJoinClanRequst (NJoinAllianceRequest nj)
	{
		StJoinClanRequst r = null;
		if (nj != null) {
			r = new StJoinClanRequst ();
			r.id = nj.id;
			r.userId = nj.userId;
			r.userLvl = nj.lvl;
			r.userName = nj.userName;
			r.createDate = nj.createDate;
		}
		return r;
	}

	/// <summary>
	/// Unlike the join-request converter, this appends to an existing list when one is passed,
	/// creating one only if r2 is null. It also raises GLVar.maxClanEventId to the highest event id
	/// it meets.
	/// </summary>
	public static ArrayList toStClanEvents (ArrayList r2, NAllianceEvents nevs)
	{
		if (r2 == null) {
			r2 = new ArrayList ();
		}
		if (nevs != null && nevs.events != null) {
			foreach (NAllianceEvent item in nevs.events) {
				StClanEvent st = toStClanEvent (item);
				if (st == null) {
					continue;
				}
				if (st.id > GLVar.maxClanEventId) {
					GLVar.maxClanEventId = st.id;
				}
				r2.Add (st);
			}
		}
		return r2;
	}

	public static StClanEvent toStClanEvent (NAllianceEvent ne)
	{
		StClanEvent r = null;
		if (ne != null) {
			r = new StClanEvent ();
			r.createDate = ne.createDate;
			r.eventType = ne.eventType;
			r.fromName = ne.fromName;
			r.toName = ne.toName;
			r.id = ne.id;
		}
		return r;
	}

	/// <summary>
	/// Appends to r2, skipping requests that are already full or already in the list. Only accepted
	/// requests raise GLVar.maxClanRequestTroopId, so a full request with a higher id does not move
	/// it.
	/// </summary>
	public static ArrayList toStClanRequestTroops (ArrayList r2, NeedHelpRequests nevs)
	{
		if (r2 == null) {
			r2 = new ArrayList ();
		}
		if (nevs != null && nevs.requests != null) {
			foreach (NeedHelpRequest item in nevs.requests) {
				StClanRequestTroop st = toStClanRequestTroop (item);
				if (st == null) {
					continue;
				}
				bool isContain = isContainStClanRequestTroop (r2, st);
				if (isContain) {
					continue;
				}
				if (st.id > GLVar.maxClanRequestTroopId) {
					GLVar.maxClanRequestTroopId = st.id;
				}
				r2.Add (st);
			}
		}
		return r2;
	}
	
	/// <summary>
	/// existingCharacter becomes usedSpace and needCharacter becomes maxSpace.
	/// isContainStClanRequestTroop compares these two fields.
	/// </summary>
	public static StClanRequestTroop toStClanRequestTroop (NeedHelpRequest ne)
	{
		StClanRequestTroop r = null;
		if (ne != null) {
			r = new StClanRequestTroop ();
			r.createDate = ne.createDate;
			r.usedSpace = ne.existingCharacter;
			r.id = ne.id;
			r.maxSpace = ne.needCharacter;
			r.lvl = ne.lvl;
			r.userId = ne.userId;
			r.userName = ne.userName;
		}
		return r;
	}

	/// <summary>
	/// 是否包含该对象
	/// </summary>
	public static bool isContainStClanRequestTroop (ArrayList list, StClanRequestTroop stcrt)
	{
		bool r = false;
		if (list != null && stcrt != null) {
			if (stcrt.usedSpace >= stcrt.maxSpace) {
				r = true;
			} else {
				foreach (StClanRequestTroop obj in list) {
					if (obj.id == stcrt.id) {
						r = true;//有
						break;
					}
				}
			}
		}
		return r;
	}

	/// <summary>
	/// Copies each character's level pair directly. There is no per-item null filter, unlike the
	/// other list builders.
	/// </summary>
	public static ArrayList toStCharacterLvls (NCharacterLvls v)
	{
		ArrayList result = new ArrayList ();
		if (v == null || v.characterLvls == null || v.characterLvls.Count <= 0) {
			return result;
		}
		foreach (NCharacterLvl n in v.characterLvls) {
			StCharacterLvl r = new StCharacterLvl ();
			r.characterId = n.characterId;
			r.lvl = n.lvl;
			result.Add (r);
		}
		return result;
	}

	/// <summary>
	/// Copies each spell's level pair into a new StSpellLvl, one for one.
	/// </summary>
	public static ArrayList toStSpellLvls (NSpellLvls v)
	{
		ArrayList result = new ArrayList ();
		if (v == null || v.spellLvls == null || v.spellLvls.Count <= 0) {
			return result;
		}
		foreach (NSpellLvl n in v.spellLvls) {
			StSpellLvl r = new StSpellLvl ();
			r.spellId = n.spellId;
			r.lvl = n.lvl;
			result.Add (r);
		}
		return result;
	}
	/// <summary>
	/// 牌局战斗信息
	/// </summary>
	public static StAttackReport toStAttackReport (NAttackReport report)
	{
		if (report == null) {
			return null;
		}
		StAttackReport r = new StAttackReport ();
		r.id = report.id;
		r.attackSumTime = report.sumMs;
		r.attackPoints = new ArrayList ();
		if (report.attackPoints != null && report.attackPoints.Count > 0) {
			foreach (NAttackPoint item in report.attackPoints) {
				StAttackArmy attackPoint = toStAttackArmy (item);
				if (attackPoint == null) {
					continue;
				}
				r.attackPoints.Add (attackPoint);
			}
		}
		return r;
	}
	/// <summary>
	/// 炮播放记录
	/// </summary>
	public static StAttackArmy toStAttackArmy (NAttackPoint nap)
	{
		if (nap == null) {
			return null;
		}
		StAttackArmy r = new StAttackArmy ();
		r.gid = nap.objId;
		r.lazyTimeMs = nap.lazyTimeMs;
		r.num = 1;
		r.lvl = nap.lvl;
		r.x = (float)nap.x;
		r.y = (float)nap.y;
		switch (nap.objType) {
		case 1://兵种
			r.dataType = UIDataUtil.DataType.Army;
			r.dc = DCharacters.getByGidAndLvl (nap.objId, nap.lvl);
			break;
		case 2://法术
			r.dataType = UIDataUtil.DataType.Magic;
			r.ds = DSpells.getByGidAndLvl (nap.objId, nap.lvl);
			break;
		}
		return r;
	}

	/// <summary>
	/// 赋值加载联盟兵种
	/// </summary>
	public static StAttackReport toStAttackReport (StAttackReport r2, NAllianceCharacters clanChas)
	{
		if (r2 == null) {
			return null;
		}
		if (clanChas != null && clanChas.characters != null && clanChas.characters.Count > 0) {
			r2.clanCharacters = new ArrayList ();
			foreach (NAllianceCharacter item in clanChas.characters) {
				if (item.num > 0) {
					StAttackArmy a = new StAttackArmy ();
					a.dataType = UIDataUtil.DataType.Army;
					a.gid = item.characterId;
					a.lvl = item.lvl;
					a.num = item.num;
					a.dc = DCharacters.getByGidAndLvl (item.characterId, item.lvl);
					a.lazyTimeMs = 0;
					r2.clanCharacters.Add (a);	
				}
			}
		}
		return r2;
	}


	/// <summary>
	/// Returns the server's own list object, not a copy, so changes made by the caller also affect
	/// the message. Missing data gives a new empty list.
	/// </summary>
	public static ArrayList toStShields (NShields nShields)
	{
		if (nShields != null && nShields.shields != null) {
			return nShields.shields;		
		}
		return new ArrayList ();
	}

	/// <summary>
	/// Passes the server's topUsers list through unchanged, or an empty list when it is absent.
	/// </summary>
	public static ArrayList toClanTops (NTopAlliances nTClan)
	{
		if (nTClan != null && nTClan.topUsers != null) {
			return nTClan.topUsers;		
		}
		return new ArrayList ();
	}

	/// <summary>
	/// Passes the player ranking list through the same way as toClanTops.
	/// </summary>
	public static ArrayList toPlayerTops (NTopUsers nTUsers)
	{
		if (nTUsers != null && nTUsers.topUsers != null) {
			return nTUsers.topUsers;		
		}
		return new ArrayList ();
	}

	/// <summary>
	/// Returns the raw chat list without touching the stored chats or the GLVar counters.
	/// </summary>
	public static ArrayList toChats (NChats chats)
	{
		if (chats != null && chats.chats != null) {
			return chats.chats;		
		}
		return new ArrayList ();
	}

	//负责联盟聊天里塞人最新的聊天
	public static ArrayList toNewChats (NChats chats)
	{
		if (chats != null && chats.chats != null) {
			int old = GLVar.maxClanChatId;
			for (int i = 0; i < chats.chats.Count; i++) {
				NChat chat = (NChat)chats.chats [i];
				bool IsDisplayMarqueeNoteBox = false;
				// Checked before storing, so a chat that is already stored is neither shown in the
				// banner nor added again.
				bool isContain = StorageStruct.my.isContentChat (chat);
				switch (chat.topic) {
				case 3://联盟
					if (chat.id > GLVar.maxClanChatId) {
						GLVar.maxClanChatId = chat.id;	
					}
					// A clan chat (topic 3) shows in the banner only when an earlier id existed
					// and this batch has raised the maximum. For example, with old 10 and new ids
					// 11 and 12 both are shown, while with old 0, on the first load, none are.
					// Chats of any other topic are always shown.
					IsDisplayMarqueeNoteBox = old != 0 && old < GLVar.maxClanChatId ? true : false;
					break;
				default:
					IsDisplayMarqueeNoteBox = true;
					break;
				}
				if (!isContain) {
					if (IsDisplayMarqueeNoteBox) {
						string chatInfo = string.Empty;
						// Builds the banner line as the sender name inside the markup prefix and
						// suffix shown, then the content, and queues it on
						// StorageStruct.my.noteInfos.
						chatInfo = "[FFFD00]" + chat.fromUserName + ":[-] " + chat.content;
						StorageStruct.my.noteInfos.Enqueue (chatInfo);
					}
					StorageStruct.my.addNewChat (chat);	
				}
			}
		}
		// Returns the full stored chat list, not just the chats added by this call.
		return StorageStruct.my.chats;
	}

	/// <summary>
	/// Passes the NPC list through without conversion. Missing data gives an empty list.
	/// </summary>
	public static ArrayList toNPCs (NNpcs npcs)
	{
		if (npcs != null && npcs.npcs != null) {
			return npcs.npcs;		
		}
		return new ArrayList ();
	}

	/// <summary>
	/// 成就
	/// </summary>
	public static ArrayList toTasks (NTasks nTasks)
	{
		ArrayList r = new ArrayList ();
		if (nTasks != null && nTasks.tasks != null && nTasks.tasks.Count > 0) {
			foreach (NTask n in nTasks.tasks) {
				StUserTask z = toStUserTask (n);
				if (z == null) {
					continue;
				}
				r.Add (z);
			}
		}
		return r;
	}

	/// <summary>
	/// schedule becomes rate, achievementId becomes taskId, and complate becomes isFinish.
	/// </summary>
	public static StUserTask toStUserTask (NTask nt)
	{
		StUserTask r = null;
		if (nt != null) {
			r = new StUserTask ();
			r.rate = nt.schedule;
			r.taskId = nt.achievementId;
			r.isFinish = nt.complate;
		}
		return r;
	}

	/// <summary>
	/// playerMails builds up across calls through addPlayerMail. pagePlayerMails holds only the
	/// current page: the server's list itself, or null when the response has no mails.
	/// </summary>
	public static ArrayList toUserMails (StUser tUser, NMails mails)
	{
		if (tUser.playerMails == null) {
			tUser.playerMails = new ArrayList ();			
		}
		//当前消息页面信息
		if (mails != null && mails.mails != null) {
			foreach (NMail item in mails.mails) {
				tUser.addPlayerMail (item);
			}	
			tUser.pagePlayerMails = mails.mails;
		} else {
			//如果为空
			tUser.pagePlayerMails = null;
		}
		return tUser.playerMails;
	}

	/// <summary>
	/// Converts each activity and drops nulls. The result is empty when no activities were sent.
	/// </summary>
	public static ArrayList toStActivitys (NActivitys activitys)
	{
		ArrayList r = new ArrayList ();
		if (activitys != null && activitys.activities != null) {
			foreach (NActivity n in activitys.activities) {
				StActivity z = toStActivity (n);
				if (z == null) {
					continue;
				}
				r.Add (z);
			}
		}
		return r;
	}

	/// <summary>
	/// remainCount is worked out here rather than sent by the server. For example, canCompleteCount
	/// 5 and completeCount 2 give 3.
	/// </summary>
	public static StActivity toStActivity (NActivity activity)
	{
		StActivity r = null;
		if (activity != null) {
			r = new StActivity ();
			r.id = activity.id;
			r.activityId = activity.activityId;
			r.canComplete = activity.canComplete;
			r.complete = activity.complete;
			r.maxCount = activity.canCompleteCount;
			r.curCount = activity.completeCount;
			r.remainCount = r.maxCount - r.curCount;
			r.day = activity.day;
			r.sub = activity.sub;
		}
		return r;
	}

	/// <summary>
	/// Each notification becomes its own Hashtable with the keys orderId, diamond and id, so
	/// duplicate-key failures cannot occur across items.
	/// </summary>
	public static ArrayList toOrderNotifys (NOrderNotifys notifys)
	{
		ArrayList r = new ArrayList ();
		if (notifys != null && notifys.notifys != null) {
			foreach (NOrderNotify item in notifys.notifys) {
				Hashtable data = new Hashtable ();
				data.Add ("orderId", item.orderId);
				data.Add ("diamond", item.diamond);
				data.Add ("id", item.id);
				r.Add (data);                                 
			}
		}
		return r;
	}
}
