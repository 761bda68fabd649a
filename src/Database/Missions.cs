/*
 * Treats a list of Mission records as one B2Serial value: datas moves through writeList and
 * readList, and the read passes the shared Mission._G instance along.
 */
using System.IO;
using System.Collections;
using Toolkit;

namespace Database {
  public class Missions : B2Serial {
    public override void writeObject(B2Output _out) {
      writeList(_out, this.datas);
    }
    
    public override void readObject(B2Input _in) {
      this.datas=readList(_in,Mission._G);
    }
    
    public static Missions readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Missions readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Missions readInstance(B2Input _in) {
      Missions _refObj = new Missions();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// Prints Missions[datas=] while datas is null, and ArrayList's type name once a list is read.
    /// </summary>
    public string ToString(){
      return "Missions["+
          "datas="+this.datas+
          "]";
    }
    
    public const int _CID=-1142156153;
    public static Missions _G=new Missions();
    public ArrayList datas=null;
  }
}
