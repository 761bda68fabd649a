/*
 * Treats a list of NewbieGuide records as one B2Serial value: datas moves through writeList and
 * readList, and the read passes the shared NewbieGuide._G instance along.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
  public class NewbieGuides : B2Serial {
    public override void writeObject(B2Output _out) {
      writeList(_out, this.datas);
    }
    
    public override void readObject(B2Input _in) {
      this.datas=readList(_in,NewbieGuide._G);
    }
    
    public static NewbieGuides readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static NewbieGuides readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static NewbieGuides readInstance(B2Input _in) {
      NewbieGuides _refObj = new NewbieGuides();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// Prints NewbieGuides[datas=] while datas is null, because null joins into a string as empty;
    /// after a read it shows ArrayList's type name.
    /// </summary>
    public string ToString(){
      return "NewbieGuides["+
          "datas="+this.datas+
          "]";
    }
    
    public const int _CID=1621874197;
    public static NewbieGuides _G=new NewbieGuides();
    public ArrayList datas=null;
  }
}
