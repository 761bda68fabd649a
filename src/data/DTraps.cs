/*
 * Loads the "traps" table on first use with an ID map; Clear resets both.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DTraps:SystemDataEntity
	{
		/// <summary>
		/// These trap names use the same spelling as the matching keys in
		/// DTownhallLevels.getNumByLvlAndName.
		/// </summary>
		public const string Mine="Mine";

		public const string Ejector="Ejector";

		public const string Superbomb="Superbomb";

		public const string Halloweenbomb="Halloweenbomb";

		public const string Slowbomb="Slowbomb";

		public const string AirTrap="AirTrap";

		public const string MegaAirTrap="MegaAirTrap";

		private static Traps _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Traps data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("traps");
				_data = Traps.readInstance (new B2Input (value));
				foreach (Database.Trap t in _data.datas) {
						_map [t.ID] = t;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		/// <summary>
		/// data() fills _map before the lookup; an absent ID yields null.
		/// </summary>
		public static Database.Trap getById (int key)
	{
				data ();
				return (Database.Trap)_map [key];
		}
	}
}
