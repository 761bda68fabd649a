/*
 * Reads the "heroes" table lazily into _data and keys rows by ID in _map for getById. Clear resets
 * both.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DHeroes:SystemDataEntity
	{
		private static Heroes _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Heroes data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("heroes");
				_data = Heroes.readInstance (new B2Input (value));
				foreach (Database.Heroe g in _data.datas) {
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
		/// data() must run first because _map is empty until the table loads.
		/// </summary>
		public static Database.Heroe getById (int key)
	{
				data ();
				return (Database.Heroe)_map [key];
		}
	}
}
