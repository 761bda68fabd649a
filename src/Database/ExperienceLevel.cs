/*
 * Holds one record of an ID, a name and an ExpPoints count, and moves it to and from B2 streams;
 * readInstance builds a new record and fills it through readObject.
 */
using System.IO;
using Toolkit;

namespace Database {
#region ExperienceLevel
public class ExperienceLevel:B2Serial {
	public const int _CID = 1107057690;
	public int ID;
	public string Name = string.Empty;
	public int ExpPoints;

	public ExperienceLevel(){}

	public static ExperienceLevel _G = new ExperienceLevel();
	/// <summary>
	/// The order is int, string, int. readObject must read the same sequence, or Name and ExpPoints
	/// decode from the wrong bytes.
	/// </summary>
	public override void writeObject(B2Output _out){
		writeInt(_out, ID);
		writeString(_out, Name);
		writeInt(_out, ExpPoints);
	}
	public override void readObject(B2Input _in){
		ID = readInt(_in);
		Name = readString(_in);
		ExpPoints = readInt(_in);
	}
	public static ExperienceLevel readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static ExperienceLevel readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static ExperienceLevel readInstance(B2Input _in){
		ExperienceLevel a = new ExperienceLevel();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "ExperienceLevel["
		+"ID="+ID
		+", Name="+Name
		+", ExpPoints="+ExpPoints
		+"]";
	}
}//class
#endregion
}//namespace
