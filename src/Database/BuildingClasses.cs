/*
 * Wraps an ArrayList named datas and writes or reads it as one B2 list, reading each element with
 * BuildingClasse._G passed to readList.
 */
using UnityEngine;
using System.Collections;
using Toolkit;

namespace Database
{
	public class BuildingClasses : B2Serial {
		public const int   _CID = -366099790;
		public ArrayList datas;
		
	    public BuildingClasses() {}

	    public static BuildingClasses _G = new Database.BuildingClasses();
		public override void writeObject(B2Output _out){
			B2Serial.writeList(_out, datas);
		}

		public override void readObject(B2Input _in){
			// Replaces datas with whatever list readList returns. Any earlier list on this
			// instance is dropped.
			datas = B2Serial.readList(_in, BuildingClasse._G);		
		}


		public static BuildingClasses readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}

		public static BuildingClasses readInstance (System.IO.Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static BuildingClasses readInstance (B2Input _in) {
			BuildingClasses _temp_ret = new BuildingClasses ();
			_temp_ret.readObject (_in);
			return _temp_ret;
		}

		override public string ToString () {
			// Concatenating an ArrayList yields its type name rather than its elements, and a null
			// datas adds nothing.
			return "BuildingClasses[" + "datas=" + datas + "]";
		}
	}
}
