/*
 * Caches alliance badge rows: the first getter call decodes the "alliance_badges" blob from
 * SystemDataEntity and fills a table keyed by ID. Later calls reuse both until Clear() drops them.
 */
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DAllianceBadges : SystemDataEntity
	{

		private static Database.AllianceBadges _data;
		private static Hashtable _map = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		private static Database.AllianceBadges data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("alliance_badges");
			_data = Database.AllianceBadges.readInstance(new Toolkit.B2Input(d));
			foreach (Database.AllianceBadge one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		/// <summary>
		/// Returns null for an ID that is not in the table.
		/// </summary>
		public static Database.AllianceBadge getById(int key)
		{
			data();
			return (Database.AllianceBadge)_map[key];
		}

	}
}
