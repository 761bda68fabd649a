/*
 * Holds one record of an ID, a name and an integer val, and moves it to and from B2 streams;
 * readInstance builds a new record and fills it through readObject.
 */
using System.IO;
using Toolkit;

namespace Database {
#region Credit
public class Credit:B2Serial {
	public const int _CID = 2026542873;
	public int ID;
	public string Name = string.Empty;
	public int val;

	public Credit(){}

	public static Credit _G = new Credit();
	/// <summary>
	/// The order is int, string, int. readObject must match it exactly, or each later field decodes
	/// from the wrong bytes.
	/// </summary>
	public override void writeObject(B2Output _out){
		writeInt(_out, ID);
		writeString(_out, Name);
		writeInt(_out, val);
	}
	public override void readObject(B2Input _in){
		ID = readInt(_in);
		Name = readString(_in);
		val = readInt(_in);
	}
	public static Credit readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static Credit readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static Credit readInstance(B2Input _in){
		Credit a = new Credit();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "Credit["
		+"ID="+ID
		+", Name="+Name
		+", val="+val
		+"]";
	}
}//class
#endregion
}//namespace
