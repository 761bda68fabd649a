/*
 * Treats a list of Huodong records as one B2Serial value: datas moves through writeList and
 * readList, and the read passes the shared Huodong._G instance along.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
  public class Huodongs : B2Serial {
    public override void writeObject(B2Output _out) {
      writeList(_out, this.datas);
    }
    
    public override void readObject(B2Input _in) {
      this.datas=readList(_in,Huodong._G);
    }
    
    public static Huodongs readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Huodongs readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Huodongs readInstance(B2Input _in) {
      Huodongs _refObj = new Huodongs();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// Prints Huodongs[datas=] while datas is null, and ArrayList's type name once a list is read.
    /// </summary>
    public string ToString(){
      return "Huodongs["+
          "datas="+this.datas+
          "]";
    }
    
    public const int _CID=665644493;
    public static Huodongs _G=new Huodongs();
    public ArrayList datas=null;
  }
}
