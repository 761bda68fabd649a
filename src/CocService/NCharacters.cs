/*
 * Holds the characters list as a B2Serial message. readObject discards any earlier list and
 * assigns the one B2Serial.readList builds, with NCharacter._G passed for the element type.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NCharacters : B2Serial
	{
		public const int _CID = 515636568;
		public ArrayList characters;
		public static NCharacters _G = new NCharacters();
		
		public NCharacters()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, characters);
		}

		public override void  readObject(B2Input _in)
		{
			characters = B2Serial.readList(_in, NCharacter._G);
		}
		
		public static NCharacters  readInstance(byte[] _in)
		{
			return NCharacters.readInstance(new B2Input(_in));
		}
		
		public static NCharacters  readInstance(System.IO.Stream _in)
		{
			return NCharacters.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Every readInstance path ends here, and a new NCharacters is made per call, so each
		/// decode returns its own object.
		/// </summary>
		public static NCharacters  readInstance(B2Input _in)
		{
			NCharacters _o = new NCharacters();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NCharacters[characters=" + characters + "]";
		}
	}
}
