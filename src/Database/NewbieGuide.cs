/*
 * Holds one newbie-guide step of six fields, an ID, a TID string and four ints, and moves it to
 * and from the B2 binary form. writeObject and readObject share the order ID, TID, HeadIcon,
 * Action, ActionData, ActionCount. The readInstance overloads wrap bytes or a Stream in a B2Input
 * and fill a new NewbieGuide.
 */
using System;
using System.IO;
using Toolkit;

namespace Database {
  public class NewbieGuide : B2Serial {
    public override void writeObject(B2Output _out) {
      writeInt(_out, this.ID);
      writeString(_out, this.TID);
      writeInt(_out, this.HeadIcon);
      writeInt(_out, this.Action);
      writeInt(_out, this.ActionData);
      writeInt(_out, this.ActionCount);
    }
    
    /// <summary>
    /// The four trailing ints are read back to back, so reordering them here alone would swap
    /// values without any error.
    /// </summary>
    public override void readObject(B2Input _in) {
      this.ID=readInt(_in);
      this.TID=readString(_in);
      this.HeadIcon=readInt(_in);
      this.Action=readInt(_in);
      this.ActionData=readInt(_in);
      this.ActionCount=readInt(_in);
    }
    
    public static NewbieGuide readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static NewbieGuide readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static NewbieGuide readInstance(B2Input _in) {
      NewbieGuide _refObj = new NewbieGuide();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// A default instance prints NewbieGuide[ID=0, TID=, HeadIcon=0, Action=0, ActionData=0,
    /// ActionCount=0].
    /// </summary>
    public string ToString(){
      return "NewbieGuide["+
          "ID="+this.ID+
          ", TID="+this.TID+
          ", HeadIcon="+this.HeadIcon+
          ", Action="+this.Action+
          ", ActionData="+this.ActionData+
          ", ActionCount="+this.ActionCount+
          "]";
    }
    
    public const int _CID=-778965474;
    public static NewbieGuide _G=new NewbieGuide();
    public int ID=(int)0;
    public string TID=string.Empty;
    public int HeadIcon=(int)0;
    public int Action=(int)0;
    public int ActionData=(int)0;
    public int ActionCount=(int)0;
  }
}
