/*
 * Wraps a list of ExperienceLevel records as one serializable unit, handing the whole list to the
 * base list helpers with ExperienceLevel._G for the elements.
 */
using System.Collections;
using System.IO;
using Toolkit;

namespace Database {
#region ExperienceLevels
public class ExperienceLevels:B2Serial {
	public const int _CID = -40949863;
	public ArrayList datas;

	public ExperienceLevels(){}

	public static ExperienceLevels _G = new ExperienceLevels();
	public override void writeObject(B2Output _out){
		writeList(_out, datas);
	}
	public override void readObject(B2Input _in){
		datas = readList(_in, ExperienceLevel._G);
	}
	public static ExperienceLevels readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static ExperienceLevels readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	/// <summary>
	/// Builds a new ExperienceLevels per call; the byte-array and stream overloads reach here after
	/// wrapping their source in a B2Input.
	/// </summary>
	public static ExperienceLevels readInstance(B2Input _in){
		ExperienceLevels a = new ExperienceLevels();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "ExperienceLevels["
		+"datas="+datas
		+"]";
	}
}//class
#endregion
}//namespace
