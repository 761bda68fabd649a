/*
 * Serializes one npc record as four ints (npcId, star, robG and robE) in the same order on both
 * sides. The three readInstance overloads wrap their input in a B2Input and fill a new object from
 * it.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NNpc : B2Serial
	{
		public const int _CID = 2402227;
		public int npcId;
		public int star;
		public int robG;
		public int robE;
		public static NNpc _G = new NNpc();
		
		public NNpc()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, npcId);
			B2Serial.writeInt(_out, star);
			B2Serial.writeInt(_out, robG);
			B2Serial.writeInt(_out, robE);
		}

		/// <summary>
		/// Reads back exactly the four ints writeObject writes; a reordered read would put robG's
		/// value into robE or the reverse.
		/// </summary>
		public override void  readObject(B2Input _in)
		{
			npcId = B2Serial.readInt(_in);
			star = B2Serial.readInt(_in);
			robG = B2Serial.readInt(_in);
			robE = B2Serial.readInt(_in);
		}
		
		public static NNpc  readInstance(byte[] _in)
		{
			return NNpc.readInstance(new B2Input(_in));
		}
		
		public static NNpc  readInstance(System.IO.Stream _in)
		{
			return NNpc.readInstance(new B2Input(_in));
		}

		public static NNpc  readInstance(B2Input _in)
		{
			NNpc _o = new NNpc();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NNpc[npcId=" + npcId + ", star=" + star + ", robG=" + robG + ", robE=" + robE + "]";
		}
	}
}
