/*
 * Carries an ArrayList for B2Serial streaming: writeObject sends it with writeList and readObject
 * replaces it with the list that readList returns. The readInstance overloads create a new
 * instance and fill it from a byte array, a stream or a B2Input.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using Toolkit;


namespace CocService{
public class OutStrListVal : B2Serial
{
	public const int _CID = -1452698624;

	/// <summary>
	/// Holds null until it is assigned or read, because it has no initializer.
	/// </summary>
	public System.Collections.ArrayList val;


	public OutStrListVal() {
	}
	
	public static CocService.OutStrListVal _G = new CocService.OutStrListVal();
	
	override public void writeObject(B2Output _out) {
	    B2Serial.writeList(_out, val);
	}



	override public void readObject(B2Input _in) {
		// The second argument is the element value that readList receives, as RobResource passes
		// RobResourceItem._G for its items.
		val = (System.Collections.ArrayList) B2Serial.readList(_in, string.Empty);
    }

	public static CocService.OutStrListVal readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.OutStrListVal readInstance(Stream _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.OutStrListVal readInstance(B2Input _in) {
		CocService.OutStrListVal c = new CocService.OutStrListVal();
		c.readObject(_in);
		return c;
	}
	

	public new string ToString() {
		// Concatenating an ArrayList uses its ToString, which gives the type name and not the
		// elements.
		return "OutStrListVal[val=" + val + "]";
	}
	
}
}
