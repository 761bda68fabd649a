/*
 * Carries one mail record of seven fields (id, fromUserId, fromUserName, createDate, viewed, title
 * and content), mixing ints, strings, a long and a bool. writeObject and readObject walk those
 * fields in the same order, with the matching B2Serial call for each type. A change to one method
 * needs the same change in the other.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NMail : B2Serial
	{
		public const int _CID = 74425125;
		public int id;
		public int fromUserId;
		public System.String fromUserName = System.String.Empty;
		public long createDate;
		/// <summary>
		/// Sent with writeBool and read with readBool, between createDate and title.
		/// </summary>
		public bool viewed;
		public System.String title = System.String.Empty;
		public System.String content = System.String.Empty;
		public static NMail _G = new NMail();
		
		public NMail()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, id);
			B2Serial.writeInt(_out, fromUserId);
			B2Serial.writeString(_out, fromUserName);
			B2Serial.writeLong(_out, createDate);
			B2Serial.writeBool(_out, viewed);
			B2Serial.writeString(_out, title);
			B2Serial.writeString(_out, content);
		}

		public override void  readObject(B2Input _in)
		{
			id = B2Serial.readInt(_in);
			fromUserId = B2Serial.readInt(_in);
			fromUserName = B2Serial.readString(_in);
			createDate = B2Serial.readLong(_in);
			viewed = B2Serial.readBool(_in);
			title = B2Serial.readString(_in);
			content = B2Serial.readString(_in);
		}
		
		public static NMail  readInstance(byte[] _in)
		{
			return NMail.readInstance(new B2Input(_in));
		}
		
		public static NMail  readInstance(System.IO.Stream _in)
		{
			return NMail.readInstance(new B2Input(_in));
		}

		public static NMail  readInstance(B2Input _in)
		{
			NMail _o = new NMail();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			// A bool prints as True or False, so a fresh instance shows viewed=False.
			return "NMail[id=" + id + ", fromUserId=" + fromUserId + ", fromUserName=" + fromUserName + ", createDate=" + createDate + ", viewed=" + viewed + ", title=" + title + ", content=" + content + "]";
		}
	}
}
