/*
 * Wraps an ArrayList named datas and writes or reads it as one B2 list. Reads pass Building._G to
 * readList.
 */
using UnityEngine;
using System.Collections;
using Toolkit;

namespace Database
{
	public class Buildings : B2Serial {
		public const int   _CID = 603612191;
		public ArrayList datas;
		
	    public Buildings() {}

	    public static Buildings _G = new Database.Buildings();
		public override void writeObject(B2Output _out){
			B2Serial.writeList(_out, datas);
		}

		public override void readObject(B2Input _in){
			// Building._G is the only link here between this list and the Building type. The old
			// datas reference is replaced.
			datas = B2Serial.readList(_in, Building._G);		
		}


		public static Buildings readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}

		public static Buildings readInstance (System.IO.Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static Buildings readInstance (B2Input _in) {
			Buildings _temp_ret = new Buildings ();
			_temp_ret.readObject (_in);
			return _temp_ret;
		}

		/// <summary>
		/// The ArrayList prints as its type name, not its contents, and a null datas leaves the
		/// text empty after the equals sign.
		/// </summary>
		override public string ToString () {
			return "Buildings[" + "datas=" + datas + "]";
		}
	}
}
