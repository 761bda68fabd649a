using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	/// <summary>
	/// Loads the "shields" table lazily with an ID map. getByName scans the loaded list, and the
	/// constants hold shield name strings.
	/// </summary>
	public class DShields:SystemDataEntity
	{
		public const string Shield1D="Shield 1D";

		public const string Shield2D="Shield 2D";

		public const string Shield7D="Shield 7D";

		private static Shields _data;

		private static Hashtable _map = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
		}

	private static Shields data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("shields");
				_data = Shields.readInstance (new B2Input (value));
				foreach (Database.Shield s in _data.datas) {
						_map [s.ID] = s;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		public static Database.Shield getById (int key)
	{
				data ();
				return (Database.Shield)_map [key];
		}

	/// <summary>
	/// Uncached linear scan returning the first shield whose Name equals name exactly, or null.
	/// Because == is used, a null name just finds no match.
	/// </summary>
	public static Database.Shield getByName (string name)
	{
				foreach(Database.Shield s in data().datas){
						if(s.Name == name){
								return s;
						}
				}
				return null;
		}
	}
}
