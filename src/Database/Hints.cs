/*
 * Treats a list of Hint records as one B2Serial value: datas goes through writeList and readList,
 * and the read passes the shared Hint._G instance along.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
  public class Hints : B2Serial {
    public override void writeObject(B2Output _out) {
      writeList(_out, this.datas);
    }
    
    public override void readObject(B2Input _in) {
      this.datas=readList(_in,Hint._G);
    }
    
    public static Hints readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Hints readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Hints readInstance(B2Input _in) {
      Hints _refObj = new Hints();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// Prints Hints[datas=] while datas is still null, since null joins into a string as empty.
    /// </summary>
    public string ToString(){
      return "Hints["+
          "datas="+this.datas+
          "]";
    }
    
    public const int _CID=69730988;
    public static Hints _G=new Hints();
    public ArrayList datas=null;
  }
}
