/*
 * Carries a two-field result, an integer succ and a string msg, through B2Serial. writeObject
 * sends succ first and then msg, and readObject reads them back in that order. The readInstance
 * overloads create a new instance and fill it from the input.
 */
using UnityEngine;
using System.IO;
using System;
using Toolkit;


namespace CocService{
public class ReturnStatus : B2Serial
{
	public const int _CID = 991275362;

	public System.Int32 succ;
	public System.String msg = string.Empty;


	public ReturnStatus() {
	}
	
	public static CocService.ReturnStatus _G = new CocService.ReturnStatus();
	
	/// <summary>
	/// The order must match readObject, because the two fields are read back by position, int first
	/// and string second.
	/// </summary>
	override public void writeObject(B2Output _out) {
	    B2Serial.writeInt(_out, succ);
	    B2Serial.writeString(_out, msg);
	}



	override public void readObject(B2Input _in) {
		succ = (System.Int32) B2Serial.readInt(_in);
		msg = (System.String) B2Serial.readString(_in);
    }

	public static CocService.ReturnStatus readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.ReturnStatus readInstance(Stream _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.ReturnStatus readInstance(B2Input _in) {
		CocService.ReturnStatus c = new CocService.ReturnStatus();
		c.readObject(_in);
		return c;
	}
	

	public new string ToString() {
		return "ReturnStatus[succ=" + succ + ", msg=" + msg + "]";
	}
	
}
}
