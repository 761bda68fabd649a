/*
 * Serializes a hero as three ints (id, uid and lvl), written and read in that same order.
 * readInstance creates a new NHero, and ToString prints all three, for example NHero[id=7, uid=2,
 * lvl=3].
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NHero : B2Serial
	{
		public const int _CID = 74280296;
		public int id;
		public int uid;
		public int lvl;
		public static NHero _G = new NHero();
		
		public NHero()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, id);
			B2Serial.writeInt(_out, uid);
			B2Serial.writeInt(_out, lvl);
		}

		/// <summary>
		/// Must read in the same order writeObject writes; swapping uid and lvl here would silently
		/// swap their values.
		/// </summary>
		public override void  readObject(B2Input _in)
		{
			id = B2Serial.readInt(_in);
			uid = B2Serial.readInt(_in);
			lvl = B2Serial.readInt(_in);
		}
		
		public static NHero  readInstance(byte[] _in)
		{
			return NHero.readInstance(new B2Input(_in));
		}
		
		public static NHero  readInstance(System.IO.Stream _in)
		{
			return NHero.readInstance(new B2Input(_in));
		}

		public static NHero  readInstance(B2Input _in)
		{
			NHero _o = new NHero();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NHero[id=" + id + ", uid=" + uid + ", lvl=" + lvl + "]";
		}
	}
}
