/*
 * Loads the "newbie_guide" table once and indexes it by ID. Clear resets the cache so the next
 * access re-reads it.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DNewbieGuides:SystemDataEntity
	{
		private static NewbieGuides _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static NewbieGuides data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("newbie_guide");
				_data = NewbieGuides.readInstance (new B2Input (value));
				foreach (Database.NewbieGuide ng in _data.datas) {
						_map [ng.ID] = ng;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		/// <summary>
		/// Ensures the table is loaded before the lookup; a missing ID gives null.
		/// </summary>
		public static Database.NewbieGuide getById (int key)
	{
				data ();
				return (Database.NewbieGuide)_map [key];
		}
	}
}
