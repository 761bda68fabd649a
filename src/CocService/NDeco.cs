/*
 * Serializes one deco record as five ints (id, decoId, uid, x and y) in that order in both
 * writeObject and readObject. Both methods must change together to keep the stream aligned.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NDeco : B2Serial
	{
		public const int _CID = 74160667;
		public int id;
		public int decoId;
		public int uid;
		/// <summary>
		/// x and y travel as plain ints; nothing here checks their range.
		/// </summary>
		public int x;
		public int y;
		public static NDeco _G = new NDeco();
		
		public NDeco()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, id);
			B2Serial.writeInt(_out, decoId);
			B2Serial.writeInt(_out, uid);
			B2Serial.writeInt(_out, x);
			B2Serial.writeInt(_out, y);
		}

		public override void  readObject(B2Input _in)
		{
			id = B2Serial.readInt(_in);
			decoId = B2Serial.readInt(_in);
			uid = B2Serial.readInt(_in);
			x = B2Serial.readInt(_in);
			y = B2Serial.readInt(_in);
		}
		
		public static NDeco  readInstance(byte[] _in)
		{
			return NDeco.readInstance(new B2Input(_in));
		}
		
		public static NDeco  readInstance(System.IO.Stream _in)
		{
			return NDeco.readInstance(new B2Input(_in));
		}

		public static NDeco  readInstance(B2Input _in)
		{
			NDeco _o = new NDeco();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			// Example: id=1, decoId=2, uid=3, x=4, y=5 gives NDeco[id=1, decoId=2, uid=3, x=4,
			// y=5].
			return "NDeco[id=" + id + ", decoId=" + decoId + ", uid=" + uid + ", x=" + x + ", y=" + y + "]";
		}
	}
}
