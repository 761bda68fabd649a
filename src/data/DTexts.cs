/*
 * Loads the "texts" table once and indexes each row twice: by numeric ID in _map and by string TID
 * in _mapTid. getStrByTid then picks the language column.
 */
using System.Collections;
using UnityEngine;
using data;
using Database;
using Toolkit;

namespace data
{
	public class DTexts:SystemDataEntity
	{
		private static Texts _data;

		private static Hashtable _map = new Hashtable ();
		private static Hashtable _mapTid = new Hashtable ();

		public static void Clear ()
	{
				_data = null;
				_map.Clear ();
				_mapTid.Clear ();
		}

	private static Texts data ()
	{
				if (_data != null) {
						return _data;
				}
				byte[] value = fread ("texts");
				_data = Texts.readInstance (new B2Input (value));
				foreach (Database.Text t in _data.datas) {
						_map [t.ID] = t;
						// Duplicate TIDs keep the last row read.
						_mapTid [t.TID] = t;
				}
				return _data;
		}

		public static ArrayList getAll ()
	{
				ArrayList infos = data ().datas;
				return infos;
		}

		public static Database.Text getById (int key)
	{
				data ();
				return (Database.Text)_map [key];
		}

	public static Database.Text getByTID (string  key)
	{
				data ();
				return (Database.Text)_mapTid [key];
	}


		/// <summary>
		/// Returns key + " not found" for an unknown TID. StorageStruct.my.language picks the text:
		/// 1 gives CN, 0 gives EN, and any other value gives a fallback message. Example: an
		/// unknown "X" returns "X not found".
		/// </summary>
		public static  string  getStrByTid(string key){

				Database.Text text = getByTID(key);
				if(text == null){
						return key + " not found";
				}
		
				switch (StorageStruct.my.language) {
				case 1:
						return text.CN;
				case 0:
						return text.EN;
				default:
						return key + " language not found.";
				}

		}

		
	}
}
