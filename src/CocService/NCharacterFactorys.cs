/*
 * Wraps one list of NCharacterFactory records for the B2 format. writeObject hands the whole
 * ArrayList to B2Serial.writeList. readObject replaces the field with the list from
 * B2Serial.readList, which is told the element type through NCharacterFactory._G. Each
 * readInstance overload wraps its input in a B2Input and ends in a new object's readObject.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NCharacterFactorys : B2Serial
	{
		public const int _CID = -1613562812;
		public ArrayList characterFactorys;
		public static NCharacterFactorys _G = new NCharacterFactorys();
		
		public NCharacterFactorys()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, characterFactorys);
		}

		public override void  readObject(B2Input _in)
		{
			characterFactorys = B2Serial.readList(_in, NCharacterFactory._G);
		}
		
		public static NCharacterFactorys  readInstance(byte[] _in)
		{
			return NCharacterFactorys.readInstance(new B2Input(_in));
		}
		
		public static NCharacterFactorys  readInstance(System.IO.Stream _in)
		{
			return NCharacterFactorys.readInstance(new B2Input(_in));
		}

		public static NCharacterFactorys  readInstance(B2Input _in)
		{
			NCharacterFactorys _o = new NCharacterFactorys();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NCharacterFactorys[characterFactorys=" + characterFactorys + "]";
		}
	}
}
