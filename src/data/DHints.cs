/*
 * Loads the "hints" table on first use and indexes it by ID. getByName searches the loaded list
 * directly, without a name cache.
 */
using System;
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DHints:SystemDataEntity
	{
		private static Hints _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Hints data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("hints");
				_data = Hints.readInstance (new B2Input (value));
				foreach (Database.Hint h in _data.datas) {
						_map [h.ID] = h;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		public static Database.Hint getById (int key)
	{
				data ();
				return (Database.Hint)_map [key];
		}

	/// <summary>
	/// Linear scan returning the first hint whose Name matches exactly. name must be non-null,
	/// since Equals is called on it.
	/// </summary>
	public static Database.Hint getByName (string  name)
	{
		ArrayList infos = data ().datas;
		foreach (Database.Hint hint in infos) {
			if (name.Equals(hint.Name)) {
						return hint;
				}
		}
		return null;
	}
	}
}
