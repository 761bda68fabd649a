/*
 * Decodes the "credits" blob into rows indexed by ID on first use; both getters trigger the load,
 * and Clear() makes the next call decode it again.
 */
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DCredits : SystemDataEntity
	{

		private static Database.Credits _data;
		private static Hashtable _map = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		private static Database.Credits data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("credits");
			_data = Database.Credits.readInstance(new Toolkit.B2Input(d));
			foreach (Database.Credit one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		/// <summary>
		/// Unknown IDs give null.
		/// </summary>
		public static Database.Credit getById(int key)
		{
			data();
			return (Database.Credit)_map[key];
		}

	}
}
