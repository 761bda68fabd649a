/*
 * Caches FAQ rows read from the "faq" blob: the first call decodes the blob and maps each row by
 * ID, and later calls reuse that until Clear().
 */
using System.Collections;

namespace data
{
	using Database = global::Database;


	public class DFaqs : SystemDataEntity
	{

		private static Database.Faqs _data;
		private static Hashtable _map = new Hashtable();

		public static void Clear()
		{
			_data = null;
			_map.Clear();
		}

		private static Database.Faqs data()
		{
			if (_data != null) {
				return _data;
			}
			byte[] d = fread("faq");
			_data = Database.Faqs.readInstance(new Toolkit.B2Input(d));
			foreach (Database.Faq one in _data.datas){
				_map[one.ID] = one;
			}
			return _data;
		}

		public static ArrayList getAll()
		{
			return data().datas;
		}

		/// <summary>
		/// Yields null for an ID not present in the blob.
		/// </summary>
		public static Database.Faq getById(int key)
		{
			data();
			return (Database.Faq)_map[key];
		}
	}
}
