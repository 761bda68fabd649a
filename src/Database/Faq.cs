/*
 * Holds one record of an ID, a name and two further strings, and moves it to and from B2 streams;
 * readInstance builds a new record and fills it through readObject.
 */
using System.IO;
using Toolkit;

namespace Database {
#region Faq
public class Faq:B2Serial {
	public const int _CID = 70390;
	public int ID;
	public string Name = string.Empty;
	public string TID = string.Empty;
	public string InfoTID = string.Empty;

	public Faq(){}

	public static Faq _G = new Faq();
	/// <summary>
	/// The order is an int, then three strings. readObject reads the same sequence, so TID and
	/// InfoTID must not be swapped on one side only.
	/// </summary>
	public override void writeObject(B2Output _out){
		writeInt(_out, ID);
		writeString(_out, Name);
		writeString(_out, TID);
		writeString(_out, InfoTID);
	}
	public override void readObject(B2Input _in){
		ID = readInt(_in);
		Name = readString(_in);
		TID = readString(_in);
		InfoTID = readString(_in);
	}
	public static Faq readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static Faq readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static Faq readInstance(B2Input _in){
		Faq a = new Faq();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "Faq["
		+"ID="+ID
		+", Name="+Name
		+", TID="+TID
		+", InfoTID="+InfoTID
		+"]";
	}
}//class
#endregion
}//namespace
