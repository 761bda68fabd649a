/*
 * Holds one record of an ID and two ints, Win and lose, and moves it to and from B2 streams;
 * readInstance builds a new record and fills it through readObject.
 */
using System.IO;
using Toolkit;

namespace Database {
#region GoldenCupCount
public class GoldenCupCount:B2Serial {
	public const int _CID = -1373199942;
	public int ID;
	public int Win;
	public int lose;

	public GoldenCupCount(){}

	public static GoldenCupCount _G = new GoldenCupCount();
	/// <summary>
	/// Writes three ints in the order ID, Win, lose. Because all three share one type, a swap on
	/// one side alone silently misassigns the values.
	/// </summary>
	public override void writeObject(B2Output _out){
		writeInt(_out, ID);
		writeInt(_out, Win);
		writeInt(_out, lose);
	}
	public override void readObject(B2Input _in){
		ID = readInt(_in);
		Win = readInt(_in);
		lose = readInt(_in);
	}
	public static GoldenCupCount readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static GoldenCupCount readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static GoldenCupCount readInstance(B2Input _in){
		GoldenCupCount a = new GoldenCupCount();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "GoldenCupCount["
		+"ID="+ID
		+", Win="+Win
		+", lose="+lose
		+"]";
	}
}//class
#endregion
}//namespace
