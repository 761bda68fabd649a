/*
 * Caches the "npcs" table in _data on first use and maps rows by ID. Clear forces a reload.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DNpcs:SystemDataEntity
	{
		private static Npcs _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Npcs data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("npcs");
				_data = Npcs.readInstance (new B2Input (value));
				foreach (Database.Npc g in _data.datas) {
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
		/// Loads first, then looks up; a missing ID returns null.
		/// </summary>
		public static Database.Npc getById (int key)
	{
				data ();
				return (Database.Npc)_map [key];
		}
	}
}
