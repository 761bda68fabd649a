/*
 * Holds a list of Character records in an ArrayList named datas, written as one B2 list and read
 * back by passing Character._G to readList.
 */
using UnityEngine;
using System.Collections;
using Toolkit;

namespace Database
{
	public class Characters : B2Serial {
		public const int   _CID = -1056078198;
		public ArrayList datas;
		
	    public Characters() {}

	    public static Characters _G = new Database.Characters();
		public override void writeObject(B2Output _out){
			B2Serial.writeList(_out, datas);
		}

		public override void readObject(B2Input _in){
			// Assigns the list returned by readList. The previous datas of this instance is
			// discarded.
			datas = B2Serial.readList(_in, Character._G);		
		}


		public static Characters readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}

		public static Characters readInstance (System.IO.Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static Characters readInstance (B2Input _in) {
			Characters _temp_ret = new Characters ();
			_temp_ret.readObject (_in);
			return _temp_ret;
		}

		override public string ToString () {
			// Concatenation shows the ArrayList's type name, not its elements.
			return "Characters[" + "datas=" + datas + "]";
		}
	}
}
