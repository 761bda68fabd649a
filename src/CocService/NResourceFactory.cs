/*
 * Serializes one record made of an int, clientId, followed by five longs: lastHarvestDate,
 * lastUpgradeDate, upgradeCompleteDate, quickenBeginDate and quickenEndDate. writeObject and
 * readObject handle the six fields in that order, each writeInt or writeLong matched by readInt or
 * readLong. Inserting or reordering a field must be done in both methods, or later dates are read
 * from the wrong bytes.
 */
using System;
using System.IO;
using Toolkit;

namespace CocService
{
	public class NResourceFactory : B2Serial
	{
		public const int _CID = 1674070766;
		public int clientId;
		public long lastHarvestDate;
		public long lastUpgradeDate;
		public long upgradeCompleteDate;
		/// <summary>
		/// quickenBeginDate and quickenEndDate are two independent longs; nothing here checks that
		/// the begin value comes before the end value.
		/// </summary>
		public long quickenBeginDate;
		public long quickenEndDate;
		public static NResourceFactory _G = new NResourceFactory();
		
		public NResourceFactory()
		{
		}

		public override void  writeObject(B2Output _out)
		{
			B2Serial.writeInt(_out, clientId);
			B2Serial.writeLong(_out, lastHarvestDate);
			B2Serial.writeLong(_out, lastUpgradeDate);
			B2Serial.writeLong(_out, upgradeCompleteDate);
			B2Serial.writeLong(_out, quickenBeginDate);
			B2Serial.writeLong(_out, quickenEndDate);
		}

		public override void  readObject(B2Input _in)
		{
			clientId = B2Serial.readInt(_in);
			lastHarvestDate = B2Serial.readLong(_in);
			lastUpgradeDate = B2Serial.readLong(_in);
			upgradeCompleteDate = B2Serial.readLong(_in);
			quickenBeginDate = B2Serial.readLong(_in);
			quickenEndDate = B2Serial.readLong(_in);
		}
		
		public static NResourceFactory  readInstance(byte[] _in)
		{
			return NResourceFactory.readInstance(new B2Input(_in));
		}
		
		public static NResourceFactory  readInstance(System.IO.Stream _in)
		{
			return NResourceFactory.readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Builds a new object and fills all six fields from the B2Input.
		/// </summary>
		public static NResourceFactory  readInstance(B2Input _in)
		{
			NResourceFactory _o = new NResourceFactory();
			_o.readObject(_in);
			return _o;
		}
		
		public override System.String ToString()
		{
			return "NResourceFactory[clientId=" + clientId + ", lastHarvestDate=" + lastHarvestDate + ", lastUpgradeDate=" + lastUpgradeDate + ", upgradeCompleteDate=" + upgradeCompleteDate + ", quickenBeginDate=" + quickenBeginDate + ", quickenEndDate=" + quickenEndDate + "]";
		}
	}
}
