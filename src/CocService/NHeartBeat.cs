/*
 * Carries a single types list through the B2 format with writeList and readList, built and read
 * like the other list wrappers here.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NHeartBeat : B2Serial
	{
		public const int _CID = -239240082;
		public ArrayList types;
		public static NHeartBeat _G = new NHeartBeat();
		
		public NHeartBeat()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, types);
		}

		public override void  readObject(B2Input _in)
		{
			// Passes the literal 0 as readList's second argument, where the other list wrappers
			// pass an element class's _G instance; keep the write side matched if this changes.
			types = B2Serial.readList(_in, 0);
		}
		
		public static NHeartBeat  readInstance(byte[] _in)
		{
			return NHeartBeat.readInstance(new B2Input(_in));
		}
		
		public static NHeartBeat  readInstance(System.IO.Stream _in)
		{
			return NHeartBeat.readInstance(new B2Input(_in));
		}

		public static NHeartBeat  readInstance(B2Input _in)
		{
			NHeartBeat _o = new NHeartBeat();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NHeartBeat[types=" + types + "]";
		}
	}
}
