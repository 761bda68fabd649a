/*
 * Serializes the AlliancePortal list as one value through writeList and readList, passing
 * AlliancePortal._G for the element reads. readInstance builds a fresh wrapper from bytes, a
 * stream or a B2Input.
 */
using System.Collections;
using Toolkit;

namespace Database
{
	public class AlliancePortals : B2Serial
	{
		public const int _CID = -507006672;
		/// <summary>
		/// The constructor leaves this null, so calling writeObject on an instance that was never
		/// filled passes null to writeList.
		/// </summary>
		public ArrayList datas;

		public AlliancePortals()
		{
		}

		public static AlliancePortals _G = new AlliancePortals();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, datas);
		}

		public override void readObject(B2Input _in)
		{
			datas = B2Serial.readList(_in, AlliancePortal._G);
		}

		public static AlliancePortals readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static AlliancePortals readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		public static AlliancePortals readInstance(B2Input _in) {
			AlliancePortals instance = new AlliancePortals();
			instance.readObject(_in);
			return instance;
		}

		public new string ToString()
		{
			return "AlliancePortals[datas=" + this.datas + "]";
		}
	}
}
