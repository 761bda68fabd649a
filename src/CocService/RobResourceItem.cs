/*
 * Describes one entry of a RobResource: a resourceType string and two integers, num and
 * userBuildingId. writeObject writes them as string, int, int, and readObject reads them back in
 * the same order. The static _G instance is the element value that RobResource passes to readList.
 */
using UnityEngine;
using System.IO;
using System;
using Toolkit;


namespace CocService{
public class RobResourceItem : B2Serial
{
	public const int _CID = -126336378;

	public System.String resourceType = string.Empty;
	public System.Int32 num;
	public System.Int32 userBuildingId;


	public RobResourceItem() {
	}
	
	public static CocService.RobResourceItem _G = new CocService.RobResourceItem();
	
	/// <summary>
	/// The three writes must keep the order used in readObject, because nothing but position tells
	/// the two integers apart in the stream.
	/// </summary>
	override public void writeObject(B2Output _out) {
	    B2Serial.writeString(_out, resourceType);
	    B2Serial.writeInt(_out, num);
	    B2Serial.writeInt(_out, userBuildingId);
	}



	override public void readObject(B2Input _in) {
		resourceType = (System.String) B2Serial.readString(_in);
		num = (System.Int32) B2Serial.readInt(_in);
		userBuildingId = (System.Int32) B2Serial.readInt(_in);
    }

	public static CocService.RobResourceItem readInstance(byte[] _in) {
			return readInstance(new B2Input(_in));
	}
	
	public static CocService.RobResourceItem readInstance(Stream _in) {
			return readInstance(new B2Input(_in));
	}
	
	/// <summary>
	/// Each call makes its own object, so entries read into a RobResource list are separate from
	/// _G.
	/// </summary>
	public static CocService.RobResourceItem readInstance(B2Input _in) {
		CocService.RobResourceItem c = new CocService.RobResourceItem();
		c.readObject(_in);
		return c;
	}
	

	public new string ToString() {
		return "RobResourceItem[resourceType=" + resourceType + ", num=" + num + ", userBuildingId=" + userBuildingId + "]";
	}
	
}
}
