/*
 * Decodes the "animations" blob into rows on the first getter call and indexes them by ID; Clear()
 * makes the next call decode it again.
 */
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DAnimations : SystemDataEntity
	{

		private static Database.Animations _data;
		private static Hashtable _map = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		private static Database.Animations data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("animations");
			_data = Database.Animations.readInstance(new Toolkit.B2Input(d));
			foreach (Database.Animation one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		/// <summary>
		/// Unknown IDs yield null rather than an exception.
		/// </summary>
		public static Database.Animation getById(int key)
		{
			data();
			return (Database.Animation)_map[key];
		}

	}
}
