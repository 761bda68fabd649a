/*
 * Wraps a list of Deco records as one serializable unit, handing the whole list to the base list
 * helpers with Deco._G for the elements.
 */
using System.Collections;
using System.IO;
using Toolkit;

namespace Database {
#region Decos
public class Decos:B2Serial {
	public const int _CID = 65907014;
	public ArrayList datas;

	public Decos(){}

	public static Decos _G = new Decos();
	public override void writeObject(B2Output _out){
		writeList(_out, datas);
	}
	public override void readObject(B2Input _in){
		datas = readList(_in, Deco._G);
	}
	public static Decos readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static Decos readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	/// <summary>
	/// Builds a new Decos per call and lets readObject replace datas from the stream.
	/// </summary>
	public static Decos readInstance(B2Input _in){
		Decos a = new Decos();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "Decos["
		+"datas="+datas
		+"]";
	}
}//class
#endregion
}//namespace
