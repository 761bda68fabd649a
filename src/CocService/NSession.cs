/*
 * Carries a single int, sessionKey, through the B2 format. writeObject writes it and readObject
 * reads it. The readInstance overloads wrap a byte array or stream in a B2Input and fill a new
 * NSession.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NSession : B2Serial
	{
		public const int _CID = -2145073560;
		public int sessionKey;
		public static NSession _G = new NSession();
		
		public NSession()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, sessionKey);
		}

		public override void  readObject(B2Input _in)
		{
			sessionKey = B2Serial.readInt(_in);
		}
		
		public static NSession  readInstance(byte[] _in)
		{
			return NSession.readInstance(new B2Input(_in));
		}
		
		public static NSession  readInstance(System.IO.Stream _in)
		{
			return NSession.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Makes a new NSession for each call; the static _G instance is not the one filled.
		/// </summary>
		public static NSession  readInstance(B2Input _in)
		{
			NSession _o = new NSession();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NSession[sessionKey=" + sessionKey + "]";
		}
	}
}
