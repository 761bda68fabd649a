/*
 * Lazily loads "missions" into _data and maps each row by ID in _map. Clear empties both so the
 * table reloads.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DMissions:SystemDataEntity
	{
		private static Missions _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Missions data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("missions");
				_data = Missions.readInstance (new B2Input (value));
				foreach (Database.Mission g in _data.datas) {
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
		/// The data() call builds _map if needed; unknown keys give null.
		/// </summary>
		public static Database.Mission getById (int key)
	{
				data ();
				return (Database.Mission)_map [key];
		}
	}
}
