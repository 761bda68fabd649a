/*
 * Holds a record of an int ID and three strings, TID, EN and CN, and reads or writes those four
 * values in one fixed order through B2Input and B2Output, matched by position only.
 */
using System.IO;

using Toolkit;

namespace Database {

public class Text : B2Serial {

	public const int _CID = 2603341;
	
	public int ID;
	public string TID = "";
	public string EN = "";
	public string CN = "";
	
	public Text() {
	}
	
	public static Text _G = new Text();
	
	public override void writeObject(B2Output _out) {
		writeInt(_out, ID);
		writeString(_out, TID);
		writeString(_out, EN);
		writeString(_out, CN);
	}
	
	/// <summary>
	/// Must read in exactly writeObject's order. Swapping EN and CN in only one method would
	/// silently swap the two texts, because both are strings and the mismatch would go unnoticed.
	/// </summary>
	public override void readObject(B2Input _in) {
		ID = readInt(_in);
		TID = readString(_in);
		EN = readString(_in);
		CN = readString(_in);
	}
	
	public static Text readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Text readInstance(Stream _in) {
		return readInstance(new B2Input(_in));	
	}

	public static Text readInstance(B2Input _in) {
		Text _instance = new Text();
		_instance.readObject(_in);					
		return _instance;
	}	
	
	public string ToString() {
		return "Text[" +
		"ID=" + ID +
		", TID=" + TID +
		", EN=" + EN +
		", CN=" + CN +
		"]";
	}
}

}
