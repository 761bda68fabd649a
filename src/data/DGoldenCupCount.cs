/*
 * Loads "golden_cup_count" rows on first use and indexes them by ID in _map. getByWin fills a
 * second cache, _wins, only as it finds matches. Clear resets all three.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DGoldenCupCount:SystemDataEntity
	{
		private static GoldenCupCounts _data;

		private static Hashtable _map = new Hashtable ();
		private static Hashtable _wins = new Hashtable ();



		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
				_wins.Clear ();
		}

	private static GoldenCupCounts data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("golden_cup_count");
				_data = GoldenCupCounts.readInstance (new B2Input (value));
				foreach (Database.GoldenCupCount g in _data.counts) {
						_map [g.ID] = g;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().counts;
				return infos;
		}

		public static Database.GoldenCupCount getById (int key)
	{
				data ();
				return (Database.GoldenCupCount)_map [key];
		}

	

		/// <summary>
		/// Scans for the first row whose Win equals win and caches it. A miss is not cached, so an
		/// absent win value rescans every call.
		/// </summary>
		public static Database.GoldenCupCount getByWin (int win)
	{

				if(_wins.ContainsKey(win)){
					return (Database.GoldenCupCount)_wins [win];
				}

				// data() runs here, so a cold cache loads the table before the scan.
				foreach (Database.GoldenCupCount g in data().counts) {
					if(g.Win == win){
						_wins[win] = g;
						return g;
					}
				}
				return null;
		}
	}
}
