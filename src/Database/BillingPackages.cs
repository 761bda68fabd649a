/*
 * Serializes a list of BillingPackage rows as one value, writing datas with writeList and reading
 * it back with readList and BillingPackage._G. The readInstance overloads produce a fresh wrapper
 * on each call.
 */
using System.Collections;
using Toolkit;

namespace Database
{
	public class BillingPackages : B2Serial
	{
		public const int _CID = -1908283288;
		/// <summary>
		/// Stays null until readObject or a caller sets it.
		/// </summary>
		public ArrayList datas;

		public BillingPackages()
		{
		}

		public static BillingPackages _G = new BillingPackages();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, datas);
		}

		public override void readObject(B2Input _in)
		{
			datas = B2Serial.readList(_in, BillingPackage._G);
		}

		public static BillingPackages readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static BillingPackages readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		public static BillingPackages readInstance(B2Input _in) {
			BillingPackages instance = new BillingPackages();
			instance.readObject(_in);
			return instance;
		}

		public new string ToString()
		{
			return "BillingPackages[datas=" + this.datas + "]";
		}
	}
}
