/*
 * Carries a list of RobResourceItem entries through B2Serial. writeObject sends items with
 * writeList, and readObject rebuilds the list by calling readList with the shared
 * RobResourceItem._G. The readInstance overloads fill a new instance through readObject.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Toolkit;


namespace CocService{
public class RobResource : B2Serial
{
	public const int _CID = 1322382547;

	/// <summary>
	/// Has no initializer, so it stays null until it is assigned or filled by readObject.
	/// </summary>
	public System.Collections.ArrayList items;


	public RobResource() {
	}
	
	public static CocService.RobResource _G = new CocService.RobResource();
	
	override public void writeObject(B2Output _out) {
	    B2Serial.writeList(_out, items);
	}



	override public void readObject(B2Input _in) {
		// RobResourceItem._G is passed as the element value for the list, and the result is cast
		// back to ArrayList.
		items = (System.Collections.ArrayList) B2Serial.readList(_in, CocService.RobResourceItem._G);
    }

	public static CocService.RobResource readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.RobResource readInstance(Stream _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.RobResource readInstance(B2Input _in) {
		CocService.RobResource c = new CocService.RobResource();
		c.readObject(_in);
		return c;
	}
	

	public new string ToString() {
		return "RobResource[items=" + items + "]";
	}
	
}
}
