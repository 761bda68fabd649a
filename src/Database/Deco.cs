/*
 * Holds one record of an ID, several name and export strings, cost, level, count and size ints,
 * and moves it to and from B2 streams. writeObject and readObject walk the seventeen fields in one
 * fixed order. readInstance builds a fresh record and fills it through readObject.
 */
using System.IO;
using Toolkit;

namespace Database {
#region Deco
public class Deco:B2Serial {
	public const int _CID = 2126029;
	public int ID;
	/// <summary>
	/// String fields start as empty strings, so a record made with the constructor and never read
	/// holds no null text.
	/// </summary>
	public string Name = string.Empty;
	public string TID = string.Empty;
	public string InfoTID = string.Empty;
	public string SWF = string.Empty;
	public string ExportName = string.Empty;
	public string ExportNameConstruction = string.Empty;
	public string BuildResource = string.Empty;
	public int BuildCost;
	public int RequiredExpLevel;
	public int publicExpLevel;
	public int MaxCount;
	public int Width;
	public int Height;
	public string Icon = string.Empty;
	public string ExportNameBase = string.Empty;
	public string ExportNameBaseNpc = string.Empty;

	public Deco(){}

	public static Deco _G = new Deco();
	/// <summary>
	/// The layout is an int, seven strings, six ints, then three strings. This sequence is the wire
	/// format, and readObject must mirror it.
	/// </summary>
	public override void writeObject(B2Output _out){
		writeInt(_out, ID);
		writeString(_out, Name);
		writeString(_out, TID);
		writeString(_out, InfoTID);
		writeString(_out, SWF);
		writeString(_out, ExportName);
		writeString(_out, ExportNameConstruction);
		writeString(_out, BuildResource);
		writeInt(_out, BuildCost);
		writeInt(_out, RequiredExpLevel);
		writeInt(_out, publicExpLevel);
		writeInt(_out, MaxCount);
		writeInt(_out, Width);
		writeInt(_out, Height);
		writeString(_out, Icon);
		writeString(_out, ExportNameBase);
		writeString(_out, ExportNameBaseNpc);
	}
	/// <summary>
	/// Reads in the same order writeObject writes. Adding, removing or moving a field here without
	/// the same change there shifts every following value onto the wrong bytes.
	/// </summary>
	public override void readObject(B2Input _in){
		ID = readInt(_in);
		Name = readString(_in);
		TID = readString(_in);
		InfoTID = readString(_in);
		SWF = readString(_in);
		ExportName = readString(_in);
		ExportNameConstruction = readString(_in);
		BuildResource = readString(_in);
		BuildCost = readInt(_in);
		RequiredExpLevel = readInt(_in);
		publicExpLevel = readInt(_in);
		MaxCount = readInt(_in);
		Width = readInt(_in);
		Height = readInt(_in);
		Icon = readString(_in);
		ExportNameBase = readString(_in);
		ExportNameBaseNpc = readString(_in);
	}
	/// <summary>
	/// The byte-array and stream overloads only wrap their source in a B2Input and defer to the
	/// B2Input overload, which returns a new Deco on each call.
	/// </summary>
	public static Deco readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static Deco readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static Deco readInstance(B2Input _in){
		Deco a = new Deco();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "Deco["
		+"ID="+ID
		+", Name="+Name
		+", TID="+TID
		+", InfoTID="+InfoTID
		+", SWF="+SWF
		+", ExportName="+ExportName
		+", ExportNameConstruction="+ExportNameConstruction
		+", BuildResource="+BuildResource
		+", BuildCost="+BuildCost
		+", RequiredExpLevel="+RequiredExpLevel
		+", publicExpLevel="+publicExpLevel
		+", MaxCount="+MaxCount
		+", Width="+Width
		+", Height="+Height
		+", Icon="+Icon
		+", ExportNameBase="+ExportNameBase
		+", ExportNameBaseNpc="+ExportNameBaseNpc
		+"]";
	}
}//class
#endregion
}//namespace
