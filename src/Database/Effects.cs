/*
 * Wraps a list of Effect records as one serializable unit, handing the whole list to the base list
 * helpers with Effect._G for the elements.
 */
using System.Collections;
using System.IO;
using Toolkit;

namespace Database {
#region Effects
public class Effects:B2Serial {
	public const int _CID = -169275166;
	public ArrayList datas;

	public Effects(){}

	public static Effects _G = new Effects();
	public override void writeObject(B2Output _out){
		writeList(_out, datas);
	}
	public override void readObject(B2Input _in){
		datas = readList(_in, Effect._G);
	}
	public static Effects readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static Effects readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static Effects readInstance(B2Input _in){
		Effects a = new Effects();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		// Prints the ArrayList's type name rather than its items; a null list adds nothing.
		return "Effects["
		+"datas="+datas
		+"]";
	}
}//class
#endregion
}//namespace
