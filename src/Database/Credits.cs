/*
 * Wraps a list of Credit records as one serializable unit, handing the whole list to the base list
 * helpers with Credit._G for the elements.
 */
using System.Collections;
using System.IO;
using Toolkit;

namespace Database {
#region Credits
public class Credits:B2Serial {
	public const int _CID = -1601680262;
	public ArrayList datas;

	public Credits(){}

	public static Credits _G = new Credits();
	public override void writeObject(B2Output _out){
		writeList(_out, datas);
	}
	public override void readObject(B2Input _in){
		datas = readList(_in, Credit._G);
	}
	public static Credits readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static Credits readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static Credits readInstance(B2Input _in){
		Credits a = new Credits();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		// Concatenating the ArrayList prints its type name, not its items; a null list adds
		// nothing.
		return "Credits["
		+"datas="+datas
		+"]";
	}
}//class
#endregion
}//namespace
