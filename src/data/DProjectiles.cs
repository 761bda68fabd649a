/*
 * Decodes the "projectiles" table lazily and keeps an ID-to-row Hashtable for getById. Clear
 * resets it.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DProjectiles:SystemDataEntity
	{
		private static Projectiles _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Projectiles data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("projectiles");
				_data = Projectiles.readInstance (new B2Input (value));
				foreach (Database.Projectile g in _data.datas) {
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
		/// Calls data() so _map exists; returns null for IDs not present.
		/// </summary>
		public static Database.Projectile getById (int key)
	{
				data ();
				return (Database.Projectile)_map [key];
		}
	}
}
