/*
 * Wraps the requests list of NJoinAllianceRequest records for the B2 format. writeList sends the
 * list as given, and readObject replaces the field with what readList returns when given
 * NJoinAllianceRequest._G.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NJoinAllianceRequests : B2Serial
	{
		public const int _CID = 1432613843;
		public ArrayList requests;
		public static NJoinAllianceRequests _G = new NJoinAllianceRequests();
		
		public NJoinAllianceRequests()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, requests);
		}

		public override void  readObject(B2Input _in)
		{
			requests = B2Serial.readList(_in, NJoinAllianceRequest._G);
		}
		
		public static NJoinAllianceRequests  readInstance(byte[] _in)
		{
			return NJoinAllianceRequests.readInstance(new B2Input(_in));
		}
		
		public static NJoinAllianceRequests  readInstance(System.IO.Stream _in)
		{
			return NJoinAllianceRequests.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Each call creates its own NJoinAllianceRequests; the byte[] and Stream overloads only
		/// add the B2Input wrapper.
		/// </summary>
		public static NJoinAllianceRequests  readInstance(B2Input _in)
		{
			NJoinAllianceRequests _o = new NJoinAllianceRequests();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NJoinAllianceRequests[requests=" + requests + "]";
		}
	}
}
