/*
 * Lazily loads the "resource_packs" table with an ID map. It also offers a filtered view without
 * dark-elixir packs, and pack name constants.
 */
using System;
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DResourcePacks:SystemDataEntity
	{
		/**
	 * 资源包|Min Gold
	 * @define
	 */
	public const string MinGold="Min Gold";
	/**
	 * 资源包|Medium Gold
	 * @define
	 */
	public const string MedGold="Med Gold";
	/**
	 * 资源包|Max Gold
	 * @define
	 */
	public const string MaxGold="Max Gold";
	/**
	 * 资源包|Min Elixir
	 * @define
	 */
	public const string MinElixir="Min Elixir";
	/**
	 * 资源包|Medium Elixir
	 * @define
	 */
	public const string MedElixir="Med Elixir";
	/**
	 * 资源包|Max Elixir
	 * @define
	 */
	public const string MaxElixir="Max Elixir";

	public const string MinDarkElixir="Min Dark Elixir";

	public const string MedDarkElixir="Med Dark Elixir";

	public const string MaxDarkElixir="Max Dark Elixir";

	private static ResourcePacks _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static ResourcePacks data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("resource_packs");
				_data = ResourcePacks.readInstance (new B2Input (value));
				foreach (Database.ResourcePack rp in _data.datas) {
						_map [rp.ID] = rp;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

	/// <summary>
	/// Builds a new list on every call, keeping each pack whose Resource is not exactly
	/// "DarkElixir", the same spelling as DResources.DarkElixir. Example: packs for Gold, Elixir
	/// and DarkElixir give a two-item list. Order follows the loaded table.
	/// </summary>
	public static ArrayList getAllExceptDarkElixir()
	{
				ArrayList infos = new ArrayList();
				foreach(Database.ResourcePack rp in data().datas){
						if(!rp.Resource.Equals("DarkElixir")){
								infos.Add (rp);
						}
				}
				return infos;
	}

		/// <summary>
		/// data() fills _map first; a missing ID yields null.
		/// </summary>
		public static Database.ResourcePack getById (int key)
	{
				data ();
				return (Database.ResourcePack)_map [key];
		}
	}
}
