/*
 * Keeps decoration rows from the "decos" blob, decoded on the first getter call and indexed by ID
 * until Clear() drops them.
 */
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DDecos : SystemDataEntity
	{

		private static Database.Decos _data;
		private static Hashtable _map = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		private static Database.Decos data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("decos");
			_data = Database.Decos.readInstance(new Toolkit.B2Input(d));
			foreach (Database.Deco one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		/// <summary>
		/// Returns null when no decoration has this ID.
		/// </summary>
		public static Database.Deco getById(int key)
		{
			data();
			return (Database.Deco)_map[key];
		}
	}
}
