/*
 * Wraps a list of TownhallLevel records. readObject decodes it through readList with
 * TownhallLevel._G as the element template, writeObject passes the same ArrayList to writeList,
 * and readInstance returns a newly filled TownhallLevels.
 */
using System.IO;
using System.Collections;

using Toolkit;

namespace Database {

public class TownhallLevels : B2Serial {

	public const int _CID = 751393594;
	
	public ArrayList datas;
	
	public TownhallLevels() {
	}
	
	public static TownhallLevels _G = new TownhallLevels();
	
	public override void writeObject(B2Output _out) {
		writeList(_out, datas);
	}
	
	public override void readObject(B2Input _in) {
		datas = readList(_in, TownhallLevel._G);
	}
	
	public static TownhallLevels readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static TownhallLevels readInstance(Stream _in) {
		return readInstance(new B2Input(_in));	
	}

	public static TownhallLevels readInstance(B2Input _in) {
		TownhallLevels _instance = new TownhallLevels();
		_instance.readObject(_in);					
		return _instance;
	}	
	
	/// <summary>
	/// Concatenating the ArrayList prints its type name rather than its entries, and a null datas
	/// prints as nothing after "datas=".
	/// </summary>
	public string ToString() {
		return "TownhallLevels[" +
		"datas=" + datas +
		"]";
	}
}

}
