/*
 * Wraps the heros list of NHero records; writeObject and readObject delegate to writeList and
 * readList, and readList is given NHero._G for the element type.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NHeros : B2Serial
	{
		public const int _CID = -1992278005;
		public ArrayList heros;
		public static NHeros _G = new NHeros();
		
		public NHeros()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, heros);
		}

		public override void  readObject(B2Input _in)
		{
			heros = B2Serial.readList(_in, NHero._G);
		}
		
		public static NHeros  readInstance(byte[] _in)
		{
			return NHeros.readInstance(new B2Input(_in));
		}
		
		public static NHeros  readInstance(System.IO.Stream _in)
		{
			return NHeros.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Shared end point of the three readInstance overloads: it makes a new object, then calls
		/// readObject from the current stream position.
		/// </summary>
		public static NHeros  readInstance(B2Input _in)
		{
			NHeros _o = new NHeros();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NHeros[heros=" + heros + "]";
		}
	}
}
