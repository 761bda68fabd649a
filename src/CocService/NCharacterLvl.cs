/*
 * Pairs a character id with a level and moves both through the B2 format as two ints, characterId
 * first, so writeObject and readObject must keep that order.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NCharacterLvl : B2Serial
	{
		public const int _CID = 1605469095;
		public int characterId;
		public int lvl;
		public static NCharacterLvl _G = new NCharacterLvl();
		
		public NCharacterLvl()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, characterId);
			B2Serial.writeInt(_out, lvl);
		}

		public override void  readObject(B2Input _in)
		{
			characterId = B2Serial.readInt(_in);
			lvl = B2Serial.readInt(_in);
		}
		
		public static NCharacterLvl  readInstance(byte[] _in)
		{
			return NCharacterLvl.readInstance(new B2Input(_in));
		}
		
		public static NCharacterLvl  readInstance(System.IO.Stream _in)
		{
			return NCharacterLvl.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Builds a fresh object and fills it from the current B2Input position; the byte[] and
		/// Stream overloads only wrap their input and call here.
		/// </summary>
		public static NCharacterLvl  readInstance(B2Input _in)
		{
			NCharacterLvl _o = new NCharacterLvl();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NCharacterLvl[characterId=" + characterId + ", lvl=" + lvl + "]";
		}
	}
}
