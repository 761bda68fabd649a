/*
 * Holds one record pairing an ID and two names with a number, a flag and text values, and moves it
 * to and from B2 streams; readInstance builds a new record and fills it through readObject.
 */
using System.IO;
using Toolkit;

namespace Database {
#region Global
public class Global:B2Serial {
	public const int _CID = 2135814083;
	public int ID;
	public string Name = string.Empty;
	public string NameCn = string.Empty;
	public int NumberValue;
	public bool BooleanValue;
	public string TextValue = string.Empty;
	/// <summary>
	/// Despite their names, NumberArray is a single int and StringArray a single string; each is
	/// written and read as one value.
	/// </summary>
	public int NumberArray;
	public string StringArray = string.Empty;

	public Global(){}

	public static Global _G = new Global();
	/// <summary>
	/// The order is int, two strings, int, bool, string, int, string; readObject must read the same
	/// sequence.
	/// </summary>
	public override void writeObject(B2Output _out){
		writeInt(_out, ID);
		writeString(_out, Name);
		writeString(_out, NameCn);
		writeInt(_out, NumberValue);
		writeBool(_out, BooleanValue);
		writeString(_out, TextValue);
		writeInt(_out, NumberArray);
		writeString(_out, StringArray);
	}
	public override void readObject(B2Input _in){
		ID = readInt(_in);
		Name = readString(_in);
		NameCn = readString(_in);
		NumberValue = readInt(_in);
		BooleanValue = readBool(_in);
		TextValue = readString(_in);
		NumberArray = readInt(_in);
		StringArray = readString(_in);
	}
	public static Global readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static Global readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static Global readInstance(B2Input _in){
		Global a = new Global();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "Global["
		+"ID="+ID
		+", Name="+Name
		+", NameCn="+NameCn
		+", NumberValue="+NumberValue
		+", BooleanValue="+BooleanValue
		+", TextValue="+TextValue
		+", NumberArray="+NumberArray
		+", StringArray="+StringArray
		+"]";
	}
}//class
#endregion
}//namespace
