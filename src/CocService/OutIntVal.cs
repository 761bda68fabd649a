/*
 * Wraps one 32-bit integer for B2Serial streaming, writing it with writeInt and reading it back
 * with readInt. The static readInstance overloads create a new object and fill it through
 * readObject.
 */
using UnityEngine;
using System.IO;
using System;
using Toolkit;


namespace CocService{
public class OutIntVal : B2Serial
{
	public const int _CID = -1238334080;

	public System.Int32 val;


	public OutIntVal() {
	}
	
	public static CocService.OutIntVal _G = new CocService.OutIntVal();
	
	override public void writeObject(B2Output _out) {
	    B2Serial.writeInt(_out, val);
	}



	override public void readObject(B2Input _in) {
		val = (System.Int32) B2Serial.readInt(_in);
    }

	public static CocService.OutIntVal readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.OutIntVal readInstance(Stream _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.OutIntVal readInstance(B2Input _in) {
		CocService.OutIntVal c = new CocService.OutIntVal();
		c.readObject(_in);
		return c;
	}
	

	/// <summary>
	/// Declared with new, so this hides object.ToString instead of overriding it and runs only when
	/// called through an OutIntVal reference.
	/// </summary>
	public new string ToString() {
		return "OutIntVal[val=" + val + "]";
	}
	
}
}
