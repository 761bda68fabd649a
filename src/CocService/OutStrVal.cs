/*
 * Wraps one string for B2Serial streaming through writeString and readString. The static
 * readInstance overloads wrap byte arrays or streams in a B2Input and fill a new instance through
 * readObject.
 */
using UnityEngine;
using System.IO;
using System;
using Toolkit;


namespace CocService{
public class OutStrVal : B2Serial
{
	public const int _CID = -946561026;

	/// <summary>
	/// Starts as an empty string, so writeObject on a default-constructed instance is given a
	/// string and not null.
	/// </summary>
	public System.String val = string.Empty;


	public OutStrVal() {
	}
	
	public static CocService.OutStrVal _G = new CocService.OutStrVal();
	
	override public void writeObject(B2Output _out) {
	    B2Serial.writeString(_out, val);
	}



	override public void readObject(B2Input _in) {
		val = (System.String) B2Serial.readString(_in);
    }

	public static CocService.OutStrVal readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.OutStrVal readInstance(Stream _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.OutStrVal readInstance(B2Input _in) {
		CocService.OutStrVal c = new CocService.OutStrVal();
		c.readObject(_in);
		return c;
	}
	

	public new string ToString() {
		return "OutStrVal[val=" + val + "]";
	}
	
}
}
