/*
 * Serializes objectType, objectId and upgradeDate, two ints then one long, in the same order on
 * write and read. Any change to that order or to a field's type must be made in both writeObject
 * and readObject, since readObject relies on the byte layout matching.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NLaboratoryfactory : B2Serial
	{
		public const int _CID = 121857865;
		public int objectType;
		public int objectId;
		public long upgradeDate;
		public static NLaboratoryfactory _G = new NLaboratoryfactory();
		
		public NLaboratoryfactory()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, objectType);
			B2Serial.writeInt(_out, objectId);
			B2Serial.writeLong(_out, upgradeDate);
		}

		public override void  readObject(B2Input _in)
		{
			objectType = B2Serial.readInt(_in);
			objectId = B2Serial.readInt(_in);
			upgradeDate = B2Serial.readLong(_in);
		}
		
		public static NLaboratoryfactory  readInstance(byte[] _in)
		{
			return NLaboratoryfactory.readInstance(new B2Input(_in));
		}
		
		public static NLaboratoryfactory  readInstance(System.IO.Stream _in)
		{
			return NLaboratoryfactory.readInstance(new B2Input(_in));
		}

		public static NLaboratoryfactory  readInstance(B2Input _in)
		{
			NLaboratoryfactory _o = new NLaboratoryfactory();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			// Example: objectType=1, objectId=4, upgradeDate=0 prints
			// NLaboratoryfactory[objectType=1, objectId=4, upgradeDate=0].
			return "NLaboratoryfactory[objectType=" + objectType + ", objectId=" + objectId + ", upgradeDate=" + upgradeDate + "]";
		}
	}
}
