/*
 * Caches building class rows decoded from the "building_classes" blob on first access. Rows are
 * looked up by ID through a hash table, and by name or the CanBuy flag through scans over datas.
 */
using System.Collections;

namespace data
{
	using Database = global::Database;




	public class DBuildingClasses : SystemDataEntity
	{
		public const string Resource = "Resource";
		public const string Army = "Army";
		public const string Defense = "Defense";
		public const string TownHall = "Town Hall";
		public const string Wall = "Wall";
		public const string Worker = "Worker";
		public const string Npc = "Npc";

		private static Database.BuildingClasses _data;
		private static Hashtable _map = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		private static Database.BuildingClasses data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("building_classes");
			_data = Database.BuildingClasses.readInstance(new Toolkit.B2Input(d));
			foreach (Database.BuildingClasse one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static  ArrayList getAll()
		{
			return data().datas;
		}

		public static  Database.BuildingClasse getById(int key)
		{
			data();
			return (Database.BuildingClasse)_map[key];
		}

		/// <summary>
		/// Returns the first row whose Name matches exactly, or null. Unlike getById it has no
		/// index, so each call scans the whole list.
		/// </summary>
		public static Database.BuildingClasse getByName(string name)
		{
			foreach (Database.BuildingClasse one in data().datas)
			{
				if (one.Name == name)
				{
					return one;
				}
			}
			return null;
		}

		
		/// <summary>
		/// Returns a new list in datas order; the rows in it are the cached row objects themselves.
		/// </summary>
		public static  ArrayList getCanBuyBuildingClass()
		{
			ArrayList arr = new ArrayList();
			Database.BuildingClasses ds = data();
			foreach (Database.BuildingClasse one in ds.datas)
			{
				if (one.CanBuy)
				{
					arr.Add(one);
				}
			}
			return arr;
		}
	}
}
