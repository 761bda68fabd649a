/*
 * Loads the "resources" table on first use with an ID map. It adds a name cache that getByName
 * fills lazily, and resource name constants.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DResources:SystemDataEntity
	{
		/**
	 * 资源|敌方钻石
	 * @define
	 */
	public const string Diamonds="Diamonds";
	/**
	 * 资源|黄金
	 * @define
	 */
	public const string Gold="Gold";
	/**
	 * 资源|圣榴灵
	 * @define
	 */
	public const string Elixir="Elixir";

	/// <summary>
	/// Same string that DResourcePacks.getAllExceptDarkElixir filters out.
	/// </summary>
	public const string DarkElixir="DarkElixir";

	private static Database.Resources _data;
		private static Hashtable _map = new Hashtable ();
		private static Hashtable _mapName = new Hashtable ();
		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
			_mapName.Clear ();
		}

	private static Database.Resources data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("resources");
				_data = Database.Resources.readInstance (new B2Input (value));
				foreach (Database.Resource r in _data.datas) {
						_map [r.ID] = r;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		public static Database.Resource getById (int key)
	{
				data ();
				return (Database.Resource)_map [key];
		}

		/// <summary>
		/// Exact, case-sensitive match; the first hit is cached in _mapName and returned directly
		/// afterwards. A miss is rescanned each call. A null name throws from ContainsKey.
		/// </summary>
		public static Database.Resource getByName (string name)
	{
				if(_mapName.ContainsKey(name)){
						return (Database.Resource)_mapName [name];
				}

				foreach(Database.Resource r in data().datas){
						if(r.Name == name){
								_mapName[name] = r;
								return r;
						}
				}
				return null;
	}
	}
}
