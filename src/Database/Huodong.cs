/*
 * Holds one record of eleven fields, ints and strings, and moves it to and from the B2 binary form
 * through the B2Serial helpers. writeObject and readObject walk the fields in the same fixed
 * order, and the readInstance overloads wrap bytes or a Stream in a B2Input before filling a new
 * Huodong.
 */
using System;
using System.IO;
using Toolkit;

namespace Database {
  public class Huodong : B2Serial {
    /// <summary>
    /// The order runs ID, TID, Type, IOCN, Texts, Resource, Cost, Starttime, Closettime, Draw,
    /// qudao, and readObject must keep it exactly. Type and Draw travel as ints between strings, so
    /// moving either one shifts every later field.
    /// </summary>
    public override void writeObject(B2Output _out) {
      writeInt(_out, this.ID);
      writeString(_out, this.TID);
      writeInt(_out, this.Type);
      writeString(_out, this.IOCN);
      writeString(_out, this.Texts);
      writeString(_out, this.Resource);
      writeInt(_out, this.Cost);
      // Starttime and Closettime are written as plain strings. No date parsing or checking happens
      // in this class, so any text passes through unchanged.
      writeString(_out, this.Starttime);
      writeString(_out, this.Closettime);
      writeInt(_out, this.Draw);
      writeString(_out, this.qudao);
    }
    
    /// <summary>
    /// Overwrites all eleven fields, so the initial defaults never survive a read.
    /// </summary>
    public override void readObject(B2Input _in) {
      this.ID=readInt(_in);
      this.TID=readString(_in);
      this.Type=readInt(_in);
      this.IOCN=readString(_in);
      this.Texts=readString(_in);
      this.Resource=readString(_in);
      this.Cost=readInt(_in);
      this.Starttime=readString(_in);
      this.Closettime=readString(_in);
      this.Draw=readInt(_in);
      this.qudao=readString(_in);
    }
    
    public static Huodong readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Huodong readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Huodong readInstance(B2Input _in) {
      Huodong _refObj = new Huodong();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// A default instance prints Huodong[ID=0, TID=, Type=0, ... , Draw=0, qudao=].
    /// </summary>
    public string ToString(){
      return "Huodong["+
          "ID="+this.ID+
          ", TID="+this.TID+
          ", Type="+this.Type+
          ", IOCN="+this.IOCN+
          ", Texts="+this.Texts+
          ", Resource="+this.Resource+
          ", Cost="+this.Cost+
          ", Starttime="+this.Starttime+
          ", Closettime="+this.Closettime+
          ", Draw="+this.Draw+
          ", qudao="+this.qudao+
          "]";
    }
    
    public const int _CID=-1364000922;
    public static Huodong _G=new Huodong();
    public int ID=(int)0;
    public string TID=string.Empty;
    public int Type=(int)0;
    public string IOCN=string.Empty;
    public string Texts=string.Empty;
    public string Resource=string.Empty;
    public int Cost=(int)0;
    public string Starttime=string.Empty;
    public string Closettime=string.Empty;
    public int Draw=(int)0;
    public string qudao=string.Empty;
  }
}
