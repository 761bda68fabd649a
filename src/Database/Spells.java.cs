/*
 * Wraps a list of Spell records. readObject has readList decode the list with Spell._G as the
 * element template, writeObject hands the same list to writeList, and readInstance returns a newly
 * filled Spells.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace Database {

public class Spells : B2Serial {

	public const int _CID = -1812197269;
	
	public ArrayList datas;
	
	public Spells() {
	}
	
	public static Spells _G = new Spells();
	
	public override void writeObject(B2Output _out) {
		writeList(_out, datas);
	}
	
	public override void readObject(B2Input _in) {
		datas = readList(_in, Spell._G);
	}
	
	public static Spells readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Spells readInstance(Stream _in) {
		return readInstance(new B2Input(_in));	
	}

	public static Spells readInstance(B2Input _in) {
		Spells _instance = new Spells();
		_instance.readObject(_in);					
		return _instance;
	}	
	
	/// <summary>
	/// datas stays null until it is read or assigned. Concatenating the ArrayList prints its type
	/// name rather than its elements.
	/// </summary>
	public string ToString() {
		return "Spells[" +
		"datas=" + datas +
		"]";
	}
}

}
