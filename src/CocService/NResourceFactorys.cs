/*
 * Wraps the resourceFactorys list of NResourceFactory records for the B2 format. writeObject hands
 * the list to writeList, and readObject replaces the field with what readList returns when given
 * NResourceFactory._G.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NResourceFactorys : B2Serial
	{
		public const int _CID = 356586309;
		public ArrayList resourceFactorys;
		public static NResourceFactorys _G = new NResourceFactorys();
		
		public NResourceFactorys()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, resourceFactorys);
		}

		public override void  readObject(B2Input _in)
		{
			resourceFactorys = B2Serial.readList(_in, NResourceFactory._G);
		}
		
		public static NResourceFactorys  readInstance(byte[] _in)
		{
			return NResourceFactorys.readInstance(new B2Input(_in));
		}
		
		public static NResourceFactorys  readInstance(System.IO.Stream _in)
		{
			return NResourceFactorys.readInstance(new B2Input(_in));
		}

		public static NResourceFactorys  readInstance(B2Input _in)
		{
			NResourceFactorys _o = new NResourceFactorys();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			// ArrayList keeps object's ToString, so this shows the list's type name; a null list
			// leaves nothing after the equals sign.
			return "NResourceFactorys[resourceFactorys=" + resourceFactorys + "]";
		}
	}
}
