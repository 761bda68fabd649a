/*
 * Holds one record of seven fields (an id, two strings and four flags) and writes or reads them in
 * a fixed order through B2Serial. The readInstance overloads create a fresh instance and fill it
 * from a byte array, a Stream or a B2Input. The static _G instance is the one BuildingClasses
 * passes to readList.
 */
using UnityEngine;
using Toolkit;

namespace Database
{
	public class BuildingClasse : B2Serial {
		public const int   _CID = -704546335;
		public int 		   ID = 0;
		public string 	   Name = string.Empty;
		public string 	   TID = string.Empty;
		public bool 	   CanBuy = false;
		public bool 	   ShopCategoryResource = false;
		public bool 	   ShopCategoryArmy = false;
		public bool 	   ShopCategoryDefense = false;
		
	    public BuildingClasse() {}

	    public static BuildingClasse _G = new Database.BuildingClasse();

		/// <summary>
		/// The stream layout is one int, two strings, then four bools. Name comes before TID here,
		/// the reverse of Building, so the two record types cannot share a reader.
		/// </summary>
		public override void writeObject(B2Output _out){
			B2Serial.writeInt(_out, ID);
			B2Serial.writeString(_out, Name);
			B2Serial.writeString(_out, TID);
			B2Serial.writeBool(_out, CanBuy);
			B2Serial.writeBool(_out, ShopCategoryResource);
			B2Serial.writeBool(_out, ShopCategoryArmy);
			B2Serial.writeBool(_out, ShopCategoryDefense);
		}

		/// <summary>
		/// Mirrors writeObject field for field. Any change to one method's order or types has to be
		/// made in the other.
		/// </summary>
		public override void readObject(B2Input _in){
			ID = B2Serial.readInt(_in);
			Name = B2Serial.readString(_in);
			TID = B2Serial.readString(_in);
			CanBuy = B2Serial.readBool(_in);
			ShopCategoryResource = B2Serial.readBool(_in);
			ShopCategoryArmy = B2Serial.readBool(_in);
			ShopCategoryDefense = B2Serial.readBool(_in);		
		}


		public static BuildingClasse readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}

		public static BuildingClasse readInstance (System.IO.Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new instance, so the shared _G is never filled by a read.
		/// </summary>
		public static BuildingClasse readInstance (B2Input _in) {
			BuildingClasse _temp_ret = new BuildingClasse ();
			_temp_ret.readObject (_in);
			return _temp_ret;
		}

		override public string ToString () {
			return "BuildingClasse[" + "ID=" + ID + ", Name=" + Name + ", TID=" + TID + ", CanBuy=" + CanBuy + ", ShopCategoryResource=" + ShopCategoryResource + ", ShopCategoryArmy=" + ShopCategoryArmy + ", ShopCategoryDefense=" + ShopCategoryDefense + "]";
		}
	}
}
