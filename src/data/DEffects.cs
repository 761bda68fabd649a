/*
 * Loads effect rows from the "effects" blob on first use. It indexes them by ID up front, and by
 * Name only as names are looked up.
 */
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DEffects : SystemDataEntity
	{

		private static Database.Effects _data;
		private static Hashtable _map = new Hashtable();
		private static Hashtable _mapName = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
			_mapName.Clear();
		}

		private static Database.Effects data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("effects");
			_data = Database.Effects.readInstance(new Toolkit.B2Input(d));
			foreach (Database.Effect one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		public static Database.Effect getById(int key)
		{
			data();
			return (Database.Effect)_map[key];
		}

		/// <summary>
		/// Checks the name cache before data(), and that cache holds only hits. An unknown name
		/// scans the full list on every call and returns null, and duplicate names resolve to the
		/// first row.
		/// </summary>
		public static Database.Effect getByName(string name)
		{
			if(_mapName.ContainsKey(name)) {
				return (Database.Effect)_mapName[name];
			}
			foreach(Database.Effect one in data().datas)
			{
				if (one.Name == name)
				{
					_mapName[name] = one;
					return one;
				}
			}
			return null;
		}
	}
}
