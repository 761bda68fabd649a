/*
 * Wraps the notifys list of NOrderNotify records: writeList sends it, and readList, given
 * NOrderNotify._G, supplies the list readObject stores.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NOrderNotifys : B2Serial
	{
		public const int _CID = 1773108874;
		public ArrayList notifys;
		public static NOrderNotifys _G = new NOrderNotifys();
		
		public NOrderNotifys()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, notifys);
		}

		public override void  readObject(B2Input _in)
		{
			notifys = B2Serial.readList(_in, NOrderNotify._G);
		}
		
		public static NOrderNotifys  readInstance(byte[] _in)
		{
			return NOrderNotifys.readInstance(new B2Input(_in));
		}
		
		public static NOrderNotifys  readInstance(System.IO.Stream _in)
		{
			return NOrderNotifys.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Shared target of the byte[] and Stream overloads; it creates a new NOrderNotifys, so the
		/// static _G is not the one filled.
		/// </summary>
		public static NOrderNotifys  readInstance(B2Input _in)
		{
			NOrderNotifys _o = new NOrderNotifys();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NOrderNotifys[notifys=" + notifys + "]";
		}
	}
}
