/*
 * Loads the "townhall_levels" table lazily, keyed by ID, where the ID doubles as the town hall
 * level. maxLvl scans for the highest ID. getNumByLvlAndName maps a level and a building name
 * string to one column of that row.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DTownhallLevels:SystemDataEntity
	{
		private static TownhallLevels _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static TownhallLevels data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("townhall_levels");
				_data = TownhallLevels.readInstance (new B2Input (value));
				foreach (Database.TownhallLevel t in _data.datas) {
						_map [t.ID] = t;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		public static Database.TownhallLevel getById (int key)
	{
				data ();
				return (Database.TownhallLevel)_map [key];
		}

		/// <summary>
		/// Tracks the row with the largest ID above the starting value 1. Example: IDs 1, 2, 3
		/// return the row with ID 3.
		/// </summary>
		public static Database.TownhallLevel maxLvl ()
	{
				int num = 1;
				Database.TownhallLevel thl = null;
				ArrayList infos = data ().datas;
				foreach (Database.TownhallLevel t in infos) {
						if (t.ID > num) {
								num = t.ID;
								thl = t;
						}
				}
				return thl;
	}

		private static Dictionary<string,int> cd;

		/// <summary>
		/// Looks up the row whose ID equals lvl, then reads the column chosen by name. A missing
		/// level or an unlisted name returns 0. Example: getNumByLvlAndName(3, "Cannon") returns
		/// the Cannon value of row 3.
		/// </summary>
		public static int getNumByLvlAndName (int lvl, string name)
	{
				int num = 0;
				Database.TownhallLevel level = getById (lvl);
				if (level != null) {
						// Keys are exact, case-sensitive strings and mix styles: underscores
						// ("Gold_Mine"), spaces ("Dark Elixir Pump") and single words ("AirTrap"),
						// so callers must match each spelling. Some keys equal the DTraps
						// constants, such as "Mine", "Slowbomb" and "MegaAirTrap".
						switch (name) {
						case "AttackCost":
								num = level.AttackCost;
								break;
						case "Troop_Housing":
								num = level.TroopHousing;
								break;
						case "Elixir_Storage":
								num = level.ElixirStorage;
								break;
						case "Gold_Storage":
								num = level.GoldStorage;
								break;
						case "Elixir_Pump":
								num = level.ElixirPump;
								break;
						case "Gold_Mine":
								num = level.GoldMine;
								break;
						case "Barrack":
								num = level.Barrack;
								break;
						case "Cannon":	
								num = level.Cannon;
								break;
						case "Wall":	
								num = level.Wall;
								break;
						case "Archer_Tower":	
								num = level.ArcherTower;
								break;
						case "Wizard_Tower":	
								num = level.WizardTower;
								break;
						case "Air_Defense":	
								num = level.AirDefense;
								break;
						case "Mortar":	
								num = level.Mortar;
								break;
						case "Alliance_Castle":	
								num = level.AllianceCastle;
								break;
						case "Ejector":	
								num = level.Ejector;
								break;
						case "Superbomb":	
								num = level.Superbomb;
								break;
						case "Mine":	
								num = level.Mine;
								break;
						case "Worker_Building":	
								num = level.WorkerBuilding;
								break;
						case "Laboratory":	
								num = level.Laboratory;
								break;
						case "Tesla_Tower":	
								num = level.TeslaTower;
								break;
						case "Communications_mast":	
								num = level.Communicationsmast;
								break;
						case "Spell_Forge":	
								num = level.SpellForge;
								break;
						case "Bow":	
								num = level.Bow;
								break;
						case "Halloweenbomb":	
								num = level.Halloweenbomb;
								break;
						case "Slowbomb":	
								num = level.Slowbomb;
								break;
						case "Dark Elixir Pump" :
								num = level.DarkElixirPump;
								break;
						case "Dark Elixir Storage" :
								num = level.DarkElixirStorage;
								break;
						case "AirTrap":	
								num = level.AirTrap;
								break;		
						case "MegaAirTrap":	
								num = level.MegaAirTrap;
								break;
						case "Hero Altar Barbarian King" :
								num = level.HeroAltarBarbarianKing;
								break;
						case "Hero Altar Archer Queen" :
								num = level.HeroAltarArcherQueen;
								break;
						// Unknown names fall through with num left at 0.
						default:
							break;
						}
				}
				return num;
		}
	}
}
