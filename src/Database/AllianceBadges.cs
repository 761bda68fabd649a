/*
 * Serializes a whole list of AllianceBadge rows as one value, using writeList for output and
 * readList with AllianceBadge._G for the element reads. All the readInstance overloads lead into
 * the B2Input version, which creates a fresh object on each call.
 */
using System.Collections;
using Toolkit;

namespace Database
{
	public class AllianceBadges : B2Serial
	{
		public const int _CID = 262214759;
		public ArrayList datas;

		public AllianceBadges()
		{
		}

		public static AllianceBadges _G = new AllianceBadges();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, datas);
		}

		public override void readObject(B2Input _in)
		{
			datas = B2Serial.readList(_in, AllianceBadge._G);
		}

		public static AllianceBadges readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static AllianceBadges readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		public static AllianceBadges readInstance(B2Input _in) {
			AllianceBadges instance = new AllianceBadges();
			instance.readObject(_in);
			return instance;
		}

		public new string ToString()
		{
			// ArrayList does not override ToString, so this output shows the list's type name
			// rather than its rows.
			return "AllianceBadges[datas=" + this.datas + "]";
		}
	}
}
