/*
 * Treats a list of Locale records as one B2Serial value: datas moves through writeList and
 * readList, and the read passes the shared Locale._G instance along.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
  public class Locales : B2Serial {
    public override void writeObject(B2Output _out) {
      writeList(_out, this.datas);
    }
    
    public override void readObject(B2Input _in) {
      this.datas=readList(_in,Locale._G);
    }
    
    public static Locales readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Locales readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Locales readInstance(B2Input _in) {
      Locales _refObj = new Locales();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// Prints Locales[datas=] while datas is null, and ArrayList's type name once a list is read.
    /// </summary>
    public string ToString(){
      return "Locales["+
          "datas="+this.datas+
          "]";
    }
    
    public const int _CID=2003064121;
    public static Locales _G=new Locales();
    public ArrayList datas=null;
  }
}
