/*
 * Serves troop character rows decoded once from the "characters" blob; rows sharing a GID are the
 * levels of one troop. data() indexes rows by ID and TID, and the GID-plus-level and
 * name-plus-level lookups cache only their hits. Clear() resets all four tables so the next call
 * reloads. The other helpers filter by Lvl and BarrackLevel to tell which troops a barrack level
 * allows.
 */
using System;
using System.Collections;

namespace data
{
	using Database = global::Database;



	public class DCharacters : SystemDataEntity
	{
		public const string Barbarian = "Barbarian";
		public const string Archer = "Archer";
		public const string Goblin = "Goblin";
		public const string Giant = "Giant";
		public const string WallBreaker = "WallBreaker";
		public const string Balloon = "Balloon";
		public const string Wizard = "Wizard";
		public const string Healer = "Healer";
		public const string Dragon = "Dragon";
		public const string PEKKA = "PEKKA";
		public const int NBarbarian = 1;
		public const int NArcher = 2;
		public const int NGoblin = 3;
		public const int NGiant = 4;
		public const int NWallBreaker = 5;
		public const int NBalloon = 6;
		public const int NWizard = 7;
		public const int NHealer = 8;
		public const int NDragon = 9;
		public const int NPEKKA = 10;

		private static Database.Characters _data;
		private static Hashtable _map = new Hashtable();
		private static Hashtable _mapTid = new Hashtable();
		private static Hashtable _mapGIDLvl = new Hashtable();
		private static Hashtable _mapNameLvl = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
			_mapTid.Clear();
			_mapGIDLvl.Clear();
			_mapNameLvl.Clear();
		}

		private static Database.Characters data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("characters");
			_data = Database.Characters.readInstance(new Toolkit.B2Input(d));
			foreach (Database.Character one in _data.datas){
				_map[one.ID] = one;
				_mapTid[one.TID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		public static Database.Character getById(int key)
		{
			data();
			return (Database.Character)_map[key];
		}

		public static Database.Character getByTid(String key)
		{
			data();
			return (Database.Character)_mapTid[key];
		}

		public static ArrayList getByGid(int gid)
		{
			ArrayList arr = new ArrayList();
			foreach(Database.Character one in data().datas)
			{
				if (one.GID == gid)
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		/// <summary>
		/// The cache key is gid and lvl joined by a hyphen, so gid 4 level 2 is stored as "4-2"; a
		/// miss is not cached and scans again next time.
		/// </summary>
		public static Database.Character getByGidAndLvl(int gid, int lvl)
		{
			String k = gid + "-" + lvl;
			if (_mapGIDLvl.ContainsKey(k)) {
				return (Database.Character)_mapGIDLvl[k];
			}
			ArrayList arr = getByGid(gid);
			foreach (Database.Character one in arr)
			{
				if (one.Lvl == lvl)
				{
					_mapGIDLvl[k]=one;
					return one;
				}
			}
			return null;
		}

		public static ArrayList getByName(string name)
		{
			ArrayList arr = new ArrayList();
			foreach (Database.Character one in data().datas)
			{
				if (one.Name == name)
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		public static Database.Character getByNameAndLvl(string name, int lvl)
		{
			string k = name + "-" + lvl;
			if (_mapNameLvl.ContainsKey(k)) {
				return (Database.Character)_mapNameLvl[k];
			}
			ArrayList arr = getByName(name);
			foreach (Database.Character one in arr)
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
		/// Only level-1 rows are considered, so each troop kind appears once: with lvl 3, a kind
		/// whose BarrackLevel is 5 is listed and one at 3 is not.
		/// </summary>
		public static ArrayList getCanNotTrainByBarrackLvl(int lvl){
			ArrayList arr = new ArrayList();
			foreach (Database.Character one in data().datas)
			{
				if (one.BarrackLevel > lvl && one.Lvl == 1)
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		/// <summary>
		/// Unlike the not-trainable list this keeps rows of every level, so a kind can appear once
		/// for each of its levels whose BarrackLevel is at most lvl.
		/// </summary>
		public static ArrayList getCanTrainByBarrackLvl(int lvl)
		{
			ArrayList arr = new ArrayList();
			foreach (Database.Character one in data().datas)
			{
				if (one.BarrackLevel <= lvl)
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		/// <summary>
		/// Picks the first row with the highest Lvl above 0; an unknown GID, or rows with Lvl 0 or
		/// below, give null.
		/// </summary>
		public static  Database.Character getMaxByGid(int gid)
		{
			Database.Character max = null;
			ArrayList arr = getByGid(gid);
			int maxInt = 0;
			foreach (Database.Character one in arr)
			{
				if (one.Lvl > maxInt)
				{
					maxInt = one.Lvl;
					max = one;
				}
			}
			return max;
		}

		/// <summary>
		/// Counts level-1 rows but never returns less than 1, so an empty table still reports one
		/// kind.
		/// </summary>
		public static  int getKindNum()
		{
			int kn = 1;
			kn = getKindLsts().Count;
			kn = kn > 0 ? kn : 1;
			return kn;
		}

		public static  ArrayList getKindLsts()
		{
			ArrayList arr = new ArrayList();
			foreach (Database.Character one in data().datas)
			{
				if (one.Lvl == 1)
				{
					arr.Add(one);
				}
			}
			return arr;
		}
	}
}
