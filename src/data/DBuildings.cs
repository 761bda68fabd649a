/*
 * Answers building lookups over rows decoded once from the "buildings" blob; a building kind is a
 * GID shared by rows that differ by Lvl. data() indexes rows by ID. getByGidLvl and getByNameLvl
 * add the rows they find to their own string-keyed caches, and Clear() empties every cache so the
 * next call rereads the blob. The buildingFeatures overloads turn a placed building, obstacle,
 * decoration or trap into the FEATURE_ codes allowed for it in the current mode.
 */
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DBuildings : SystemDataEntity
	{
		public const string TroopHousing = "Troop_Housing";
		public const string TownHall = "Town_Hall";
		public const string ElixirPump = "Elixir_Pump";
		public const string ElixirStorage = "Elixir_Storage";
		public const string GoldMine = "Gold_Mine";
		public const string GoldStorage = "Gold_Storage";
		public const string Barrack = "Barrack";
		public const string Laboratory = "Laboratory";
		public const string Cannon = "Cannon";
		public const string ArcherTower = "Archer_Tower";
		public const string Wall = "Wall";
		public const string WizardTower = "Wizard_Tower";
		public const string AirDefense = "Air_Defense";
		public const string Mortar = "Mortar";
		public const string AllianceCastle = "Alliance_Castle";
		public const string WorkerBuilding = "Worker_Building";
		public const string CommunicationsMast = "Communications_mast";
		public const string GoblinMainBuilding = "Goblin_main_building";
		public const string GoblinHut = "Goblin_hut";
		public const string TeslaTower = "Tesla_Tower";
		public const string SpellForge = "Spell_Forge";
		public const string Bow = "Bow";
		public const string HeroAltarBarbarianKing = "Hero Altar Barbarian King";
		public const string DarkElixirPump = "Dark Elixir Pump";
		public const string DarkElixirStorage = "Dark Elixir Storage";
		public const string HeroAltarArcherQueen = "Hero Altar Archer Queen";
		
		/// <summary>
		/// Numeric counterparts compared with StBuilding.buildingId in buildingFeatures, which also
		/// passes buildingId to nextLvl as a GID.
		/// </summary>
		public const int NTroopHousing = 1;
		public const int NTownHall = 2;
		public const int NElixirPump = 3;
		public const int NElixirStorage = 4;
		public const int NGoldMine = 5;
		public const int NGoldStorage = 6;
		public const int NBarrack = 7;
		public const int NLaboratory = 8;
		public const int NCannon = 9;
		public const int NArcherTower = 10;
		public const int NWall = 11;
		public const int NWizardTower = 12;
		public const int NAirDefense = 13;
		public const int NMortar = 14;
		public const int NAllianceCastle = 15;
		public const int NWorkerBuilding = 16;
		public const int NCommunicationsMast = 17;
		public const int NGoblinMainBuilding = 18;
		public const int NGoblinHut = 19;
		public const int NTeslaTower = 20;
		public const int NSpellForge = 21;
		public const int NBow = 22;
		public const int NHeroAltarBarbarianKing = 23;
		public const int NDarkElixirPump = 24;
		public const int NDarkElixirStorage = 25;
		public const int NHeroAltarArcherQueen = 26;
		
		public const int FEATURE_INFO = 0;
		public const int FEATURE_CANCEL = 1;
		public const int FEATURE_UPGRADE = 2;
		public const int FEATURE_BOOST = 3;
		public const int FEATURE_TRAIN_TROOPS = 4;
		public const int FEATURE_RESEARCH = 5;
		public const int FEATURE_COLLECT = 6;
		public const int FEATURE_SELL = 7;
		public const int FEATURE_FINISH_NOW = 8;
		public const int FEATURE_REQUEST_TROOPS = 9;
		public const int FEATURE_CLAW = 10;
		public const int FEATURE_REMOVE = 11;
		public const int FEATURE_WALLSELECT = 12;
		public const int FEATURE_WALLROTATE = 13;
		public const int FEATURE_CLANMAIN = 14;

		private static Database.Buildings _data;
		private static Hashtable _map = new Hashtable();
		/// <summary>
		/// Hold only successful lookups, under keys such as "5-3" for GID 5 level 3 or
		/// "Gold_Mine-3" for a name. A miss is not stored and rescans on the next call.
		/// </summary>
		private static Hashtable _mapGIDLvl = new Hashtable();
		private static Hashtable _mapNameLvl = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
			_mapGIDLvl.Clear();
			_mapNameLvl.Clear();
		}

		private static Database.Buildings data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("buildings");
			_data = Database.Buildings.readInstance(new Toolkit.B2Input(d));
			foreach (Database.Building one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		public static Database.Building getById(int key)
		{
			data();
			return (Database.Building)_map[key];
		}

		/// <summary>
		/// Scans every row on each call; the result keeps datas order, which nextLvl and maxLvl
		/// walk through.
		/// </summary>
		public static ArrayList getByGid(int gid)
		{
			ArrayList arr = new ArrayList();
			foreach(Database.Building one in data().datas)
			{
				if (one.GID == gid)
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		public static Database.Building getByGidLvl(int gid, int lvl)
		{
			string k = gid + "-" + lvl;
			// A cache hit returns without calling data(); entries only exist after a load, and
			// Clear() removes them along with the data.
			if (_mapGIDLvl.ContainsKey(k)) {
				return (Database.Building)_mapGIDLvl[k];
			}
			ArrayList arr = getByGid(gid);
			foreach (Database.Building one in arr)
			{
				if (one.Lvl == lvl)
				{
					_mapGIDLvl[k]=one;
					return one;
				}
			}
			return null;
		}

		public static Database.Building nextLvl(Database.Building v)
		{
			if (v == null){
				return null;
			}
			return nextLvl(v.GID, v.Lvl);
		}

		/// <summary>
		/// Returns the first row of the GID, in datas order, whose Lvl is above lvl: with levels 1,
		/// 2, 3 stored in order and lvl 1 it gives level 2. A GID of 0 or less returns null without
		/// scanning.
		/// </summary>
		public static Database.Building nextLvl(int gid, int lvl)
		{
			if (gid <= 0){
				return null;
			}
			ArrayList arr = getByGid(gid);
			foreach (Database.Building one in arr)
			{
				if (one.Lvl > lvl)
				{
					return one;
				}
			}
			return null;
		}

		/// <summary>
		/// Keeps the first row with the highest Lvl, starting from a floor of 1, so only rows above
		/// level 1 can be chosen and a GID whose rows are all level 1 yields null.
		/// </summary>
		public static Database.Building maxLvl(int gid)
		{
			if (gid <= 0) {
				return null;
			}
			ArrayList arr = getByGid(gid);
			Database.Building max = null;
			int maxInt = 1;
			foreach (Database.Building one in arr)
			{
				if (one.Lvl > maxInt)
				{
					max = one;
					maxInt = one.Lvl;
				}
			}
			return max;
		}

		public static ArrayList getByName(string name)
		{
			ArrayList arr = new ArrayList();
			foreach (Database.Building one in data().datas)
			{
				if (one.Name == name)
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		/// <summary>
		/// Matches Name exactly and case-sensitively, then caches the hit under a name-lvl key, the
		/// same way getByGidLvl does with GIDs.
		/// </summary>
		public static Database.Building getByNameLvl(string name, int lvl)
		{
			string k = name + "-" + lvl;
			if (_mapNameLvl.ContainsKey(k)) {
				return (Database.Building)_mapNameLvl[k];
			}
			ArrayList arr = getByName(name);
			foreach (Database.Building one in arr)
			{
				if (one.Lvl == lvl)
				{
					_mapNameLvl[k]=one;
					return one;
				}
			}
			return null;
		}

		/// <summary>
		/// Both tests are exact, so buildingClass must be spelled as in the data and lvl must equal
		/// the row level.
		/// </summary>
		public static ArrayList getByBuildingClass(string buildingClass, int lvl)
		{
			ArrayList arr = new ArrayList();
			foreach (Database.Building one in data().datas)
			{
				if (one.BuildingClass == buildingClass && one.Lvl == lvl)
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		public static ArrayList getKindList()
		{
			ArrayList arr = new ArrayList();
			foreach (Database.Building one in data().datas)
			{
				if (one.Lvl == 1)
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		/// <summary>
		/// Starts with FEATURE_INFO, and outside GLVar.Mode.normal returns only that. While
		/// cooldown is positive it adds FEATURE_CANCEL and FEATURE_FINISH_NOW and nothing else.
		/// Otherwise it adds FEATURE_UPGRADE when a higher level exists, then the codes for the
		/// building type: a gold mine (buildingId 5) at its top level with BoostCost 0 yields INFO
		/// then COLLECT.
		/// </summary>
		public static  ArrayList buildingFeatures(StBuilding b, StUser user)
		{
			ArrayList arr = new ArrayList();
			arr.Add(FEATURE_INFO);
			if (GLVar.currMode != GLVar.Mode.normal)
			{
				return arr;
			}
			if (b.cooldown > 0)
			{
				arr.Add(FEATURE_CANCEL);
				arr.Add(FEATURE_FINISH_NOW);
			}else{
				Database.Building next = nextLvl(b.buildingId, b.lvl);
				if (next != null)
				{
					arr.Add(FEATURE_UPGRADE);
				}
				// Boost is offered only when the row from b.building() has a positive BoostCost,
				// and it is added before the collect or train code.
				if (b.buildingId == NGoldMine || b.buildingId == NElixirPump)
				{
					if (b.building().BoostCost > 0)
					{
						arr.Add(FEATURE_BOOST);
					}
					arr.Add(FEATURE_COLLECT);
				}
				if (b.buildingId == NBarrack || b.buildingId == NSpellForge)
				{
					if (b.building().BoostCost > 0)
					{
						arr.Add(FEATURE_BOOST);
					}
					arr.Add(FEATURE_TRAIN_TROOPS);
				}
				// The alliance castle gets the troop request code and then FEATURE_CLAW.
				if (b.buildingId == NAllianceCastle)
				{
					arr.Add(FEATURE_REQUEST_TROOPS);
					arr.Add(FEATURE_CLAW);
				}
				if (b.buildingId == NLaboratory)
				{
					arr.Add(FEATURE_RESEARCH);
				}
			}
			return arr;
		}
		/// <summary>
		/// Unlike the building overload this adds no FEATURE_INFO. A null obstacle, or any mode
		/// other than normal, gives an empty list, and a positive cooldown offers cancel instead of
		/// remove.
		/// </summary>
		public static  ArrayList buildingFeatures(StObstacle b, StUser user)
		{
			ArrayList arr = new ArrayList();
			if (GLVar.currMode != GLVar.Mode.normal)
			{
				return arr;
			}
			if (b != null)
			{
				if(b.cooldown > 0) {
					arr.Add(FEATURE_CANCEL);
				}else{
					arr.Add(FEATURE_REMOVE);
				}
			}
			return arr;
		}
		
		/// <summary>
		/// Decorations, like traps below, only ever get FEATURE_SELL, and only in normal mode.
		/// </summary>
		public static  ArrayList buildingFeatures(StDeco b, StUser user)
		{
			ArrayList arr = new ArrayList();
			if (GLVar.currMode != GLVar.Mode.normal)
			{
				return arr;
			}
			arr.Add(FEATURE_SELL);
			return arr;
		}
		
		public static  ArrayList buildingFeatures(StTrap b, StUser user)
		{
			ArrayList arr = new ArrayList();
			if (GLVar.currMode != GLVar.Mode.normal)
			{
				return arr;
			}
			arr.Add(FEATURE_SELL);
			return arr;
		}
	}
}
