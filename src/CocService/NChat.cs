/*
 * Carries one chat entry as seven fields in a fixed B2 order: id, fromUser, fromUserName,
 * fromUserLvl, content, createDate and topic. readObject reads them back in exactly the order
 * writeObject writes them. Adding, removing or reordering a field must change both methods
 * together, or every later field is read from the wrong bytes.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NChat : B2Serial
	{
		public const int _CID = 74133702;
		public int id;
		public int fromUser;
		/// <summary>
		/// String fields start as String.Empty, so a freshly built instance hands writeString an
		/// empty string rather than null.
		/// </summary>
		public System.String fromUserName = System.String.Empty;
		public int fromUserLvl;
		public System.String content = System.String.Empty;
		/// <summary>
		/// The only long in the record, sent with writeLong and read with readLong, unlike the int
		/// fields around it.
		/// </summary>
		public long createDate;
		public int topic;
		public static NChat _G = new NChat();
		
		public NChat()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, id);
			B2Serial.writeInt(_out, fromUser);
			B2Serial.writeString(_out, fromUserName);
			B2Serial.writeInt(_out, fromUserLvl);
			B2Serial.writeString(_out, content);
			B2Serial.writeLong(_out, createDate);
			B2Serial.writeInt(_out, topic);
		}

		public override void  readObject(B2Input _in)
		{
			id = B2Serial.readInt(_in);
			fromUser = B2Serial.readInt(_in);
			fromUserName = B2Serial.readString(_in);
			fromUserLvl = B2Serial.readInt(_in);
			content = B2Serial.readString(_in);
			createDate = B2Serial.readLong(_in);
			topic = B2Serial.readInt(_in);
		}
		
		public static NChat  readInstance(byte[] _in)
		{
			return NChat.readInstance(new B2Input(_in));
		}
		
		public static NChat  readInstance(System.IO.Stream _in)
		{
			return NChat.readInstance(new B2Input(_in));
		}

		public static NChat  readInstance(B2Input _in)
		{
			NChat _o = new NChat();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NChat[id=" + id + ", fromUser=" + fromUser + ", fromUserName=" + fromUserName + ", fromUserLvl=" + fromUserLvl + ", content=" + content + ", createDate=" + createDate + ", topic=" + topic + "]";
		}
	}
}
