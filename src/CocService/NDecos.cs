/*
 * List wrapper for NDeco records: writeObject sends decos through B2Serial.writeList, and
 * readObject replaces it with the result of B2Serial.readList, given NDeco._G for the element
 * type.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NDecos : B2Serial
	{
		public const int _CID = -1995986504;
		public ArrayList decos;
		public static NDecos _G = new NDecos();
		
		public NDecos()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, decos);
		}

		public override void  readObject(B2Input _in)
		{
			decos = B2Serial.readList(_in, NDeco._G);
		}
		
		public static NDecos  readInstance(byte[] _in)
		{
			return NDecos.readInstance(new B2Input(_in));
		}
		
		public static NDecos  readInstance(System.IO.Stream _in)
		{
			return NDecos.readInstance(new B2Input(_in));
		}

		public static NDecos  readInstance(B2Input _in)
		{
			NDecos _o = new NDecos();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			// Concatenating the ArrayList prints its type name rather than the decos it holds.
			return "NDecos[decos=" + decos + "]";
		}
	}
}
