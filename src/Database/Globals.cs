/*
 * Wraps a list of Global records as one serializable unit, handing the whole list to the base list
 * helpers with Global._G for the elements.
 */
using System.Collections;
using System.IO;
using Toolkit;

namespace Database {
#region Globals
public class Globals:B2Serial {
	public const int _CID = 1785727248;
	public ArrayList datas;

	public Globals(){}

	public static Globals _G = new Globals();
	public override void writeObject(B2Output _out){
		writeList(_out, datas);
	}
	public override void readObject(B2Input _in){
		datas = readList(_in, Global._G);
	}
	public static Globals readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static Globals readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static Globals readInstance(B2Input _in){
		Globals a = new Globals();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		// Prints the ArrayList's type name rather than its items; a null list adds nothing.
		return "Globals["
		+"datas="+datas
		+"]";
	}
}//class
#endregion
}//namespace
