/*
 * Treats a whole list of Heroe records as one B2Serial value: writeObject and readObject move the
 * datas ArrayList through writeList and readList, and the read passes the shared Heroe._G instance
 * along.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
  public class Heroes : B2Serial {
    public override void writeObject(B2Output _out) {
      writeList(_out, this.datas);
    }
    
    public override void readObject(B2Input _in) {
      this.datas=readList(_in,Heroe._G);
    }
    
    public static Heroes readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Heroes readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Heroes readInstance(B2Input _in) {
      Heroes _refObj = new Heroes();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// datas prints through ArrayList's default ToString as its type name, or as nothing while
    /// datas is null.
    /// </summary>
    public string ToString(){
      return "Heroes["+
          "datas="+this.datas+
          "]";
    }
    
    public const int _CID=-2136886712;
    public static Heroes _G=new Heroes();
    public ArrayList datas=null;
  }
}
