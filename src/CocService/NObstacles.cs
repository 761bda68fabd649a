/*
 * List wrapper for NObstacle records. readObject sets obstacles to the list B2Serial.readList
 * returns when given NObstacle._G, and writeObject sends it back with writeList.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NObstacles : B2Serial
	{
		public const int _CID = -2104084714;
		public ArrayList obstacles;
		public static NObstacles _G = new NObstacles();
		
		public NObstacles()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, obstacles);
		}

		public override void  readObject(B2Input _in)
		{
			obstacles = B2Serial.readList(_in, NObstacle._G);
		}
		
		public static NObstacles  readInstance(byte[] _in)
		{
			return NObstacles.readInstance(new B2Input(_in));
		}
		
		public static NObstacles  readInstance(System.IO.Stream _in)
		{
			return NObstacles.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Every readInstance overload ends here, so each decode yields a fresh NObstacles rather
		/// than filling _G.
		/// </summary>
		public static NObstacles  readInstance(B2Input _in)
		{
			NObstacles _o = new NObstacles();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NObstacles[obstacles=" + obstacles + "]";
		}
	}
}
