/*
 * Serializes a list of Animation rows as a single value. writeObject passes datas to writeList,
 * and readObject swaps in the list that readList returns for Animation._G.
 */
using System.Collections;
using Toolkit;

namespace Database
{
	public class Animations : B2Serial
	{
		public const int _CID = -1987432049;
		public ArrayList datas;

		public Animations()
		{
		}

		public static Animations _G = new Animations();

		public override void writeObject(B2Output _out)
		{
			B2Serial.writeList(_out, datas);
		}

		public override void readObject(B2Input _in)
		{
			datas = B2Serial.readList(_in, Animation._G);
		}

		public static Animations readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
		}

		public static Animations readInstance(System.IO.Stream _in) {
			return readInstance(new B2Input(_in));
		}

		/// <summary>
		/// Each call allocates a new Animations, so reading never changes the shared _G.
		/// </summary>
		public static Animations readInstance(B2Input _in) {
			Animations instance = new Animations();
			instance.readObject(_in);
			return instance;
		}

		public new string ToString()
		{
			return "Animations[datas=" + this.datas + "]";
		}
	}
}
