/*
 * Loads alliance portal rows from the "alliance_portal" blob on first use and keeps them, plus an
 * ID table, until Clear() resets both.
 */
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DAlliancePortals : SystemDataEntity
	{

		private static Database.AlliancePortals _data;
		private static Hashtable _map = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		private static Database.AlliancePortals data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("alliance_portal");
			_data = Database.AlliancePortals.readInstance(new Toolkit.B2Input(d));
			foreach (Database.AlliancePortal one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		/// <summary>
		/// data() runs first so the ID table is filled before the lookup; an unknown ID gives null.
		/// </summary>
		public static Database.AlliancePortal getById(int key)
		{
			data();
			return (Database.AlliancePortal)_map[key];
		}

	}
}
