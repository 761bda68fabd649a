/*
 * Wraps the chats list of NChat entries; writeList and readList move the whole list in one call,
 * with NChat._G passed to readList for the element type.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NChats : B2Serial
	{
		public const int _CID = -1996822419;
		public ArrayList chats;
		public static NChats _G = new NChats();
		
		public NChats()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, chats);
		}

		public override void  readObject(B2Input _in)
		{
			chats = B2Serial.readList(_in, NChat._G);
		}
		
		public static NChats  readInstance(byte[] _in)
		{
			return NChats.readInstance(new B2Input(_in));
		}
		
		public static NChats  readInstance(System.IO.Stream _in)
		{
			return NChats.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Creates a new NChats and fills it from the B2Input, which the byte[] and Stream
		/// overloads construct.
		/// </summary>
		public static NChats  readInstance(B2Input _in)
		{
			NChats _o = new NChats();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NChats[chats=" + chats + "]";
		}
	}
}
