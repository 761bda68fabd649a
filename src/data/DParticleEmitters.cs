/*
 * Loads "particle_emitters" on first use into _data and indexes each emitter by ID. Clear resets
 * both.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DParticleEmitters:SystemDataEntity
	{
		private static ParticleEmitters _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static ParticleEmitters data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("particle_emitters");
				_data = ParticleEmitters.readInstance (new B2Input (value));
				foreach (Database.ParticleEmitter g in _data.datas) {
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
		/// data() populates _map before the lookup; unknown IDs give null.
		/// </summary>
		public static Database.ParticleEmitter getById (int key)
	{
				data ();
				return (Database.ParticleEmitter)_map [key];
		}
	}
}
