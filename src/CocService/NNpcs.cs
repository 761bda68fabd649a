/*
 * Wraps the npcs list of NNpc records, written with writeList and read with readList, which is
 * given NNpc._G for the element type.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NNpcs : B2Serial
	{
		public const int _CID = 74469152;
		public ArrayList npcs;
		public static NNpcs _G = new NNpcs();
		
		public NNpcs()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, npcs);
		}

		public override void  readObject(B2Input _in)
		{
			npcs = B2Serial.readList(_in, NNpc._G);
		}
		
		public static NNpcs  readInstance(byte[] _in)
		{
			return NNpcs.readInstance(new B2Input(_in));
		}
		
		public static NNpcs  readInstance(System.IO.Stream _in)
		{
			return NNpcs.readInstance(new B2Input(_in));
		}

		public static NNpcs  readInstance(B2Input _in)
		{
			NNpcs _o = new NNpcs();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			// Prints the ArrayList's type name rather than its entries, or nothing after the
			// equals sign when npcs is null.
			return "NNpcs[npcs=" + npcs + "]";
		}
	}
}
