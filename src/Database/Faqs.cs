/*
 * Wraps a list of Faq records as one serializable unit, handing the whole list to the base list
 * helpers with Faq._G for the elements.
 */
using System.Collections;
using System.IO;
using Toolkit;

namespace Database {
#region Faqs
public class Faqs:B2Serial {
	public const int _CID = 2182205;
	public ArrayList datas;

	public Faqs(){}

	public static Faqs _G = new Faqs();
	public override void writeObject(B2Output _out){
		writeList(_out, datas);
	}
	public override void readObject(B2Input _in){
		datas = readList(_in, Faq._G);
	}
	public static Faqs readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	public static Faqs readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	/// <summary>
	/// Makes a new Faqs per call and lets readObject replace datas from the stream.
	/// </summary>
	public static Faqs readInstance(B2Input _in){
		Faqs a = new Faqs();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "Faqs["
		+"datas="+datas
		+"]";
	}
}//class
#endregion
}//namespace
