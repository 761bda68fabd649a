/*
 * Loads the "obstacles" table lazily with an ID map. It adds a by-name cache that getByName fills
 * one hit at a time, and constant name strings that callers can pass to it.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DObstacles:SystemDataEntity
	{
		/**
	* 障碍物｜松针树
	* @define
	*/
	public const string PineTree="Pine Tree";
	/**
	 * 障碍物|大石头
	 * @define
	 */
	public const string LargeStone="Large Stone";
	/**
	 * 障碍物｜小石头1
	 * @define
	 */
	public const string SmallStone1="Small Stone 1";
	/**
	 * 障碍物｜小石头2
	 * @define
	 */
	public const string SmallStone2="Small Stone 2";
	/**
	 * 障碍物｜矮方形灌木
	 * @define
	 */
	public const string SquareBush="Square Bush";
	/**
	 * 障碍物｜矮方形树
	 * @define
	 */
	public const string SquareTree="Square Tree";
	/**
	 * 障碍物｜树权1
	 * @define
	 */
	public const string TreeTrunk1="Tree Trunk 1";
	/**
	 * 障碍物｜树权2
	 * @define
	 */
	public const string TreeTrunk2="Tree Trunk 2";
	/**
	 * 障碍物｜蘑菇
	 * @define
	 */
	public const string Mushrooms="Mushrooms";
	/**
	 * 障碍物｜墓碑1
	 * @define
	 */
	public const string TombStone="TombStone";
	/**
	 * 障碍物｜吊树
	 * @define
	 */
	public const string FallenTree="Fallen Tree";
	/**
	 * 障碍物｜小石头3
	 * @define
	 */
	public const string SmallStone3="Small Stone 3";
	/**
	 * 障碍物｜小石头4
	 * @define
	 */
	public const string SmallStone4="Small Stone 4";
	/**
	 * 障碍物｜矮方形树 2
	 * @define
	 */
	public const string SquareTree2="Square Tree 2";
	/**
	 * 障碍物｜石头柱子
	 * @define
	 */
	public const string StonePillar1="Stone Pillar 1";
	/**
	 * 障碍物｜尖石头 6
	 * @define
	 */
	public const string SharpStone1="Sharp Stone 1";
	/**
	 * 障碍物｜尖石头 7
	 * @define
	 */
	public const string SharpStone2="Sharp Stone 2";
	/**
	 * 障碍物｜尖石头 8
	 * @define
	 */
	public const string SharpStone3="Sharp Stone 3";
	/**
	 * 障碍物｜尖石头 9
	 * @define
	 */
	public const string SharpStone4="Sharp Stone 4";
	/**
	 * 障碍物｜尖石头 10
	 * @define
	 */
	public const string SharpStone5="Sharp Stone 5";
	/**
	 * 障碍物｜圣诞树
	 * @define
	 */
	public const string XmasTree="Xmas tree";

	public const string HeroTombStone="Hero TombStone";

	private static Obstacles _data;
		private static Hashtable _map = new Hashtable ();
	/// <summary>
	/// Filled only by getByName, not by data(); Clear empties it together with the table so stale
	/// rows are not returned.
	/// </summary>
	private static Hashtable _mapName = new Hashtable ();
		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		_mapName.Clear ();
		}

	private static Obstacles data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("obstacles");
				_data = Obstacles.readInstance (new B2Input (value));
				foreach (Database.Obstacle o in _data.datas) {
						_map [o.ID] = o;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		public static Database.Obstacle getById (int key)
	{
				data ();
				return (Database.Obstacle)_map [key];
		}

	/// <summary>
	/// Name matching uses == on strings, so it is exact and case-sensitive. Example:
	/// getByName(LargeStone) scans until a row's Name is "Large Stone", caches it, and later calls
	/// return it from _mapName without scanning. Misses are not cached.
	/// </summary>
	public static Database.Obstacle getByName (string name)
	{
				// Hashtable.ContainsKey throws ArgumentNullException on a null key, so name must
				// not be null.
				if(_mapName.ContainsKey(name)){
						return (Database.Obstacle)_mapName[name];
				}

				foreach(Database.Obstacle o in data().datas){
						if(o.Name == name){
								_mapName[name] = o;
								return o;
						}
				}
				return null;
	}
	}
}
