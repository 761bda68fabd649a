/*
 * List wrapper for NMail records: writeObject passes mails to writeList, and readObject replaces
 * it with the result of readList, given NMail._G for the element type.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;

namespace CocService
{
	public class NMails : B2Serial
	{
		public const int _CID = -1987788306;
		public ArrayList mails;
		public static NMails _G = new NMails();
		
		public NMails()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, mails);
		}

		public override void  readObject(B2Input _in)
		{
			mails = B2Serial.readList(_in, NMail._G);
		}
		
		public static NMails  readInstance(byte[] _in)
		{
			return NMails.readInstance(new B2Input(_in));
		}
		
		public static NMails  readInstance(System.IO.Stream _in)
		{
			return NMails.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Common end of the readInstance overloads, returning a new NMails filled by readObject.
		/// </summary>
		public static NMails  readInstance(B2Input _in)
		{
			NMails _o = new NMails();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NMails[mails=" + mails + "]";
		}
	}
}
