/*
 * Loads the "spells" table lazily with an ID map. Every other query scans the full list: by group
 * ID (GID), by level within a group, by name, or by SpellForgeLevel against a forge level. Each
 * call returns a new ArrayList.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DSpells:SystemDataEntity
	{
		public const string LighningStorm="LighningStorm";

		public const string HealingWave="HealingWave";

		public const string Haste="Haste";

		public const string Jump="Jump";

		public const string xmas="xmas";

		private static Spells _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Spells data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("spells");
				_data = Spells.readInstance (new B2Input (value));
				foreach (Database.Spell s in _data.datas) {
						_map [s.ID] = s;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		public static Database.Spell getById (int key)
	{
				data ();
				return (Database.Spell)_map [key];
		}

	/// <summary>
	/// First spell in the group with the exact level, or null; example: getByGidAndLvl(5, 2)
	/// returns the GID-5 row whose Lvl is 2.
	/// </summary>
	public static Database.Spell getByGidAndLvl (int gid, int lvl)
	{
				ArrayList infos = getByGid (gid);
				foreach(Database.Spell s in infos){
						if(s.Lvl == lvl){
								return s;
						}
				}
				return null;
	}

	/// <summary>
	/// Keeps the row with the highest Lvl, and the first one on ties since the test is strict.
	/// Example: levels 1, 3, 2 return the level-3 row. Rows with Lvl 0 or below never win, so an
	/// empty group gives null.
	/// </summary>
	public static Database.Spell getMaxByGid (int gid)
	{
				ArrayList infos = getByGid (gid);
				int maxLvl = 0;
				Database.Spell spell = null;
				foreach(Database.Spell s in infos){
						if(s.Lvl > maxLvl){
								maxLvl = s.Lvl;
								spell = s;
						}
				}
				return spell;
		}

	public static ArrayList getByGid (int gid)
	{

				ArrayList infos = new ArrayList ();
				ArrayList _infos = data ().datas;
				foreach (Database.Spell m in _infos) {
						if (m.GID == gid) {
								infos.Add (m);
						}
				}

				return infos;
	}

	public static ArrayList  getByName (string name)
	{

				ArrayList infos = new ArrayList ();
				ArrayList _infos = data ().datas;
				foreach (Database.Spell m in _infos) {
						if (m.Name == name) {
								infos.Add (m);
						}
				}
				
				return infos;
	}

	public static ArrayList  getLstByMakeLvl (int lvl)
	{

				ArrayList infos = new ArrayList ();
				ArrayList _infos = data ().datas;
				foreach (Database.Spell m in _infos) {
						// Includes every level of each spell whose forge requirement is met and
						// whose production is enabled.
						if (m.SpellForgeLevel <= lvl && !m.DisableProduction) {
								infos.Add (m);
						}
				}
				
				return infos;
	}

	public static ArrayList  getLstByMakeLvlForNot (int lvl)
	{

				ArrayList infos = new ArrayList ();
				ArrayList _infos = data ().datas;
				foreach (Database.Spell m in _infos) {
						// Spells still locked at this forge level, limited to Lvl 1 rows; example:
						// at lvl 2, a Lvl 1 spell needing forge 3 is included.
						if (m.SpellForgeLevel > lvl && m.Lvl == 1 && !m.DisableProduction) {
								infos.Add (m);
						}
				}
				
				return infos;
	}
	}
}
