/*
 * Holds five fields (id, userId, userName, lvl and createDate) and moves them through the B2
 * format in that order. readObject mirrors writeObject field by field, so both must change
 * together. The string goes through writeString and readString, and the date through writeLong and
 * readLong.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NJoinAllianceRequest : B2Serial
	{
		public const int _CID = 2124423328;
		public int id;
		public int userId;
		/// <summary>
		/// Starts as String.Empty, so writing a new, unfilled instance sends an empty string rather
		/// than null.
		/// </summary>
		public System.String userName = System.String.Empty;
		public int lvl;
		public long createDate;
		public static NJoinAllianceRequest _G = new NJoinAllianceRequest();
		
		public NJoinAllianceRequest()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, id);
			B2Serial.writeInt(_out, userId);
			B2Serial.writeString(_out, userName);
			B2Serial.writeInt(_out, lvl);
			B2Serial.writeLong(_out, createDate);
		}

		public override void  readObject(B2Input _in)
		{
			id = B2Serial.readInt(_in);
			userId = B2Serial.readInt(_in);
			userName = B2Serial.readString(_in);
			lvl = B2Serial.readInt(_in);
			createDate = B2Serial.readLong(_in);
		}
		
		public static NJoinAllianceRequest  readInstance(byte[] _in)
		{
			return NJoinAllianceRequest.readInstance(new B2Input(_in));
		}
		
		public static NJoinAllianceRequest  readInstance(System.IO.Stream _in)
		{
			return NJoinAllianceRequest.readInstance(new B2Input(_in));
		}

		public static NJoinAllianceRequest  readInstance(B2Input _in)
		{
			NJoinAllianceRequest _o = new NJoinAllianceRequest();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NJoinAllianceRequest[id=" + id + ", userId=" + userId + ", userName=" + userName + ", lvl=" + lvl + ", createDate=" + createDate + "]";
		}
	}
}
