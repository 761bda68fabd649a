/*
 * Serializes id, orderId and diamond as three ints in one fixed order, which readObject reads back
 * in that same order. readInstance builds a new object for each call, and ToString lists all three
 * fields.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NOrderNotify : B2Serial
	{
		public const int _CID = 334291721;
		public int id;
		public int orderId;
		/// <summary>
		/// A plain int; its range and sign are not checked on write or read.
		/// </summary>
		public int diamond;
		public static NOrderNotify _G = new NOrderNotify();
		
		public NOrderNotify()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, id);
			B2Serial.writeInt(_out, orderId);
			B2Serial.writeInt(_out, diamond);
		}

		public override void  readObject(B2Input _in)
		{
			id = B2Serial.readInt(_in);
			orderId = B2Serial.readInt(_in);
			diamond = B2Serial.readInt(_in);
		}
		
		public static NOrderNotify  readInstance(byte[] _in)
		{
			return NOrderNotify.readInstance(new B2Input(_in));
		}
		
		public static NOrderNotify  readInstance(System.IO.Stream _in)
		{
			return NOrderNotify.readInstance(new B2Input(_in));
		}

		public static NOrderNotify  readInstance(B2Input _in)
		{
			NOrderNotify _o = new NOrderNotify();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			// Example: id=1, orderId=9, diamond=50 prints NOrderNotify[id=1, orderId=9,
			// diamond=50].
			return "NOrderNotify[id=" + id + ", orderId=" + orderId + ", diamond=" + diamond + "]";
		}
	}
}
