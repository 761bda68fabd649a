/*
 * Wraps a list of Text records. readList decodes them using Text._G as the element template,
 * writeList writes the same ArrayList back, and datas stays null until one of these fills it.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace Database {

public class Texts : B2Serial {

	public const int _CID = 80703686;
	
	public ArrayList datas;
	
	public Texts() {
	}
	
	public static Texts _G = new Texts();
	
	public override void writeObject(B2Output _out) {
		writeList(_out, datas);
	}
	
	public override void readObject(B2Input _in) {
		datas = readList(_in, Text._G);
	}
	
	public static Texts readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Texts readInstance(Stream _in) {
		return readInstance(new B2Input(_in));	
	}

	public static Texts readInstance(B2Input _in) {
		Texts _instance = new Texts();
		_instance.readObject(_in);					
		return _instance;
	}	
	
	public string ToString() {
		return "Texts[" +
		"datas=" + datas +
		"]";
	}
}

}
