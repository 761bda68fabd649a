/*
 * List wrapper for NCharacterLvl records: the whole characterLvls ArrayList is written by
 * B2Serial.writeList and read back by B2Serial.readList, which receives NCharacterLvl._G for its
 * elements.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NCharacterLvls : B2Serial
	{
		public const int _CID = -1770065492;
		public ArrayList characterLvls;
		public static NCharacterLvls _G = new NCharacterLvls();
		
		public NCharacterLvls()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, characterLvls);
		}

		public override void  readObject(B2Input _in)
		{
			characterLvls = B2Serial.readList(_in, NCharacterLvl._G);
		}
		
		public static NCharacterLvls  readInstance(byte[] _in)
		{
			return NCharacterLvls.readInstance(new B2Input(_in));
		}
		
		public static NCharacterLvls  readInstance(System.IO.Stream _in)
		{
			return NCharacterLvls.readInstance(new B2Input(_in));
		}

		public static NCharacterLvls  readInstance(B2Input _in)
		{
			NCharacterLvls _o = new NCharacterLvls();
			_o.readObject(_in);
			return _o;
		}
		
		/// <summary>
		/// ArrayList does not override ToString, so this shows the list's type name rather than its
		/// entries; a null list leaves nothing after the equals sign.
		/// </summary>
		public override System.String ToString()
		{
			return "NCharacterLvls[characterLvls=" + characterLvls + "]";
		}
	}
}
