/*
 * Wraps one 64-bit integer for B2Serial streaming through writeLong and readLong. Byte arrays and
 * streams are wrapped in a B2Input, then a new instance is filled by readObject.
 */
using UnityEngine;
using System.IO;
using System;
using Toolkit;


namespace CocService{
public class OutLongVal : B2Serial
{
	public const int _CID = -1342523401;

	public System.Int64 val;


	public OutLongVal() {
	}
	
	public static CocService.OutLongVal _G = new CocService.OutLongVal();
	
	override public void writeObject(B2Output _out) {
	    B2Serial.writeLong(_out, val);
	}



	override public void readObject(B2Input _in) {
		val = (System.Int64) B2Serial.readLong(_in);
    }

	public static CocService.OutLongVal readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.OutLongVal readInstance(Stream _in) {
			return readInstance(new B2Input(_in));
	}
	
	/// <summary>
	/// Always returns a new object, so the shared _G instance is never changed by a read.
	/// </summary>
	public static CocService.OutLongVal readInstance(B2Input _in) {
		CocService.OutLongVal c = new CocService.OutLongVal();
		c.readObject(_in);
		return c;
	}
	

	public new string ToString() {
		return "OutLongVal[val=" + val + "]";
	}
	
}
}
