/*
 * Wraps a list of Achievement rows as one serializable value. writeObject hands the whole
 * ArrayList to writeList, and readObject replaces datas with the list that readList returns when
 * it is given Achievement._G for its elements.
 */
using System.Collections;
using Toolkit;

namespace Database
{
	public class Achievements : B2Serial
	{
		public const int _CID = -1494045884;
		/// <summary>
		/// The constructor leaves this unset, so it stays null until readObject runs or a caller
		/// assigns it.
		/// </summary>
		public ArrayList datas;

		public Achievements()
		{
		}

		public static Achievements _G = new Achievements();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, datas);
		}

		public override void readObject(B2Input _in)
		{
			datas = B2Serial.readList(_in, Achievement._G);
		}

		public static Achievements readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static Achievements readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		public static Achievements readInstance(B2Input _in) {
			Achievements instance = new Achievements();
			instance.readObject(_in);
			return instance;
		}

		public new string ToString()
		{
			return "Achievements[datas=" + this.datas + "]";
		}
	}
}
