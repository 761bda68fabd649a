/*
 * Wraps one double for B2Serial streaming: writeObject sends val through B2Serial.writeDouble and
 * readObject fills it back with B2Serial.readDouble. Each readInstance overload ends by creating a
 * fresh instance and filling it through readObject.
 */
using UnityEngine;
using System.IO;
using System;
using Toolkit;


namespace CocService{
public class OutDoubleVal : B2Serial
{
	public const int _CID = 1694765570;

	public System.Double val;


	public OutDoubleVal() {
	}
	
	public static CocService.OutDoubleVal _G = new CocService.OutDoubleVal();
	
	override public void writeObject(B2Output _out) {
	    B2Serial.writeDouble(_out, val);
	}



	override public void readObject(B2Input _in) {
		val = (System.Double) B2Serial.readDouble(_in);
    }

	public static CocService.OutDoubleVal readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.OutDoubleVal readInstance(Stream _in) {
			return readInstance(new B2Input(_in));
	}
	
	/// <summary>
	/// The byte-array and Stream overloads wrap their input in a B2Input and hand it here, so all
	/// three build the result the same way.
	/// </summary>
	public static CocService.OutDoubleVal readInstance(B2Input _in) {
		CocService.OutDoubleVal c = new CocService.OutDoubleVal();
		c.readObject(_in);
		return c;
	}
	

	public new string ToString() {
		return "OutDoubleVal[val=" + val + "]";
	}
	
}
}
