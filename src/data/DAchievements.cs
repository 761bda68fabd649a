/*
 * Serves achievement rows read once from the "achievements" blob held by SystemDataEntity. data()
 * decodes the blob on first use and indexes every row by ID and by TID. Each getter calls it
 * first, so Clear() followed by any getter reloads the table. The list helpers filter by Action
 * and ActionData or resolve ids and NextID lists.
 */
using System;
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DAchievements : SystemDataEntity
	{
		public const int NTraningArmy = 1;
		public const int NBuyTrap = 2;
		public const int NDonateArmy = 3;
		public const int NPoint = 4;
		public const int NAttackNPC = 5;
		public const int NUpgradeBuild = 6;
		public const int NBuyBuild = 7;
		public const int NJoinAC = 8;
		public const int NStorageResource = 9;
		public const int NAttackPlayer = 10;

		private static Database.Achievements _data;
		private static Hashtable _map = new Hashtable();
		private static Hashtable _mapTID = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
			_mapTID.Clear();
		}

		private static Database.Achievements data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("achievements");
			_data = Database.Achievements.readInstance(new Toolkit.B2Input(d));
			// A later row with the same ID or TID overwrites the earlier one in the lookup tables,
			// while datas keeps both.
			foreach (Database.Achievement one in _data.datas){
				_map[one.ID] = one;
				_mapTID[one.TID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		public static Database.Achievement getById(int key)
		{
			data();
			return (Database.Achievement)_map[key];
		}

		public static Database.Achievement getByTID(String key)
		{
			data();
			return (Database.Achievement)_mapTID[key];
		}

		public static ArrayList getLstByTypeId(int typeId)
		{
			ArrayList arr = new ArrayList();
			Database.Achievements ds = data();
			foreach (Database.Achievement one in ds.datas)
			{
				if (one.Action == typeId)
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		public static ArrayList getLstByTpidAndaData(int typeId, String actionData)
		{
			ArrayList arr = new ArrayList();
			Database.Achievements ds = data();
			foreach (Database.Achievement one in ds.datas)
			{
				if (one.Action == typeId && one.ActionData.Equals(actionData))
				{
					arr.Add(one);
				}
			}
			return arr;
		}

		/// <summary>
		/// Each id is resolved in the given order; unknown ids are skipped and a repeated id is
		/// added again.
		/// </summary>
		public static ArrayList getLstByIds(int[] ids)
		{
			ArrayList arr = new ArrayList();
			if(ids == null || ids.Length == 0) {
				return arr;
			}
			for(int i=0;i<ids.Length;i++)
			{
				int one = ids[i];
				getLstByIds(arr, one);
			}
			return arr;
		}

		/// <summary>
		/// With isNext true the result gets the rows named in the key row's NextID, not the key row
		/// itself: NextID "4,7" appends rows 4 and 7 when they exist. An unknown key returns r2
		/// unchanged either way.
		/// </summary>
		public static ArrayList getLstByIds(ArrayList r2, int key, bool isNext=false)
		{
			if(r2 == null) {
				r2 = new ArrayList();
			}
			Database.Achievement one = getById(key);
			if(one == null) {
				return r2;
			}
			if (isNext) {
				String nextIds = one.NextID;
				// A token int.Parse rejects, such as the single empty token from an empty NextID,
				// jumps to the catch and ends the loop; rows already appended stay in r2.
				try {
					string[] arrr = nextIds.Split(',');
					foreach (string one2 in arrr) {
						int key2 = int.Parse(one2);
						Database.Achievement one3 = getById(key2);
						if (one3 != null) {
							r2.Add(one3);
						}
					}
				
				} catch {
					
				}
			}else{
				r2.Add(one);
			}
			return r2;
		}

	}
}
