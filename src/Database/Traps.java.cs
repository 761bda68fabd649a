/*
 * Wraps a list of Trap records. readList decodes them with Trap._G as the element template,
 * writeList writes the same ArrayList back, and datas stays null until one of these fills it.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace Database {

public class Traps : B2Serial {

	public const int _CID = 81068742;
	
	public ArrayList datas;
	
	public Traps() {
	}
	
	public static Traps _G = new Traps();
	
	public override void writeObject(B2Output _out) {
		writeList(_out, datas);
	}
	
	public override void readObject(B2Input _in) {
		datas = readList(_in, Trap._G);
	}
	
	public static Traps readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Traps readInstance(Stream _in) {
		return readInstance(new B2Input(_in));	
	}

	public static Traps readInstance(B2Input _in) {
		Traps _instance = new Traps();
		_instance.readObject(_in);					
		return _instance;
	}	
	
	public string ToString() {
		return "Traps[" +
		"datas=" + datas +
		"]";
	}
}

}
