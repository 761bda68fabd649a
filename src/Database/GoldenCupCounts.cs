/*
 * Wraps a list of GoldenCupCount records, kept in counts rather than datas, as one serializable
 * unit, handing it to the base list helpers with GoldenCupCount._G for the elements.
 */
using System.Collections;
using System.IO;
using Toolkit;

namespace Database {
#region GoldenCupCounts
public class GoldenCupCounts:B2Serial {
	public const int _CID = 380474873;
	public ArrayList counts;

	public GoldenCupCounts(){}

	public static GoldenCupCounts _G = new GoldenCupCounts();
	public override void writeObject(B2Output _out){
		writeList(_out, counts);
	}
	public override void readObject(B2Input _in){
		counts = readList(_in, GoldenCupCount._G);
	}
	public static GoldenCupCounts readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static GoldenCupCounts readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static GoldenCupCounts readInstance(B2Input _in){
		GoldenCupCounts a = new GoldenCupCounts();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		// Prints the ArrayList's type name rather than its items; a null list adds nothing.
		return "GoldenCupCounts["
		+"counts="+counts
		+"]";
	}
}//class
#endregion
}//namespace
