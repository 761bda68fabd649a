/*
 * Lazily decodes the "huodong" table from fread bytes through B2Input, keeps it in _data and
 * indexes rows by ID in _map. Clear drops both, so the next lookup reloads.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DActivitys:SystemDataEntity
	{
		private static Huodongs _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Huodongs data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("huodong");
				_data = Huodongs.readInstance (new B2Input (value));
				foreach (Database.Huodong ng in _data.datas) {
						_map [ng.ID] = ng;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		public static Database.Huodong getById (int key)
	{
				// Called for its side effect: _map is filled only by data(), and a missing key
				// yields null from the Hashtable.
				data ();
				return (Database.Huodong)_map [key];
		}
	}
}
