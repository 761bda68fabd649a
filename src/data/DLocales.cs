/*
 * Decodes the "locales" table once, caches it and builds an ID map. Clear discards both.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DLocales:SystemDataEntity
	{
		private static Locales _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Locales data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("locales");
				_data = Locales.readInstance (new B2Input (value));
				foreach (Database.Locale g in _data.datas) {
						_map [g.ID] = g;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		/// <summary>
		/// Returns null for an ID that is not in the table.
		/// </summary>
		public static Database.Locale getById (int key)
	{
				data ();
				return (Database.Locale)_map [key];
		}
	}
}
