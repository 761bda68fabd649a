/*
 * Holds one hint record of five fields and moves it to and from the B2 binary form. writeObject
 * and readObject use the same order: ID, Name, TID, TownHallLevelMin, TownHallLevelMax. The
 * readInstance overloads wrap bytes or a Stream in a B2Input and fill a new Hint.
 */
using System.IO;
using Toolkit;

namespace Database {
  public class Hint : B2Serial {
    public override void writeObject(B2Output _out) {
      writeInt(_out, this.ID);
      writeString(_out, this.Name);
      writeString(_out, this.TID);
      writeInt(_out, this.TownHallLevelMin);
      writeInt(_out, this.TownHallLevelMax);
    }
    
    /// <summary>
    /// Reads in writeObject's order; swapping the two level ints here alone would silently exchange
    /// their values.
    /// </summary>
    public override void readObject(B2Input _in) {
      this.ID=readInt(_in);
      this.Name=readString(_in);
      this.TID=readString(_in);
      this.TownHallLevelMin=readInt(_in);
      this.TownHallLevelMax=readInt(_in);
    }
    
    public static Hint readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Hint readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Hint readInstance(B2Input _in) {
      Hint _refObj = new Hint();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// A default instance prints Hint[ID=0, Name=, TID=, TownHallLevelMin=0, TownHallLevelMax=0].
    /// </summary>
    public string ToString(){
      return "Hint["+
          "ID="+this.ID+
          ", Name="+this.Name+
          ", TID="+this.TID+
          ", TownHallLevelMin="+this.TownHallLevelMin+
          ", TownHallLevelMax="+this.TownHallLevelMax+
          "]";
    }
    
    public const int _CID=2249383;
    public static Hint _G=new Hint();
    public int ID=(int)0;
    public string Name=string.Empty;
    public string TID=string.Empty;
    public int TownHallLevelMin=(int)0;
    public int TownHallLevelMax=(int)0;
  }
}
