/*
 * Loads the "globals" table on first use, caches it in _data and maps each row's ID to it in _map.
 * Clear empties both to force a reload.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DGlobals:SystemDataEntity
	{
		private static Globals _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Globals data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("globals");
				_data = Globals.readInstance (new B2Input (value));
				foreach (Database.Global g in _data.datas) {
						// With duplicate IDs the later row overwrites the earlier one, so getById
						// returns the last.
						_map [g.ID] = g;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		public static Database.Global getById (int key)
	{
				data ();
				return (Database.Global)_map [key];
		}
	}
}
