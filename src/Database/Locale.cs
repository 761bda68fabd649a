/*
 * Holds one locale record with an int ID and four strings, and moves it to and from the B2 binary
 * form. writeObject and readObject share the order ID, Name, Description, IconSWF, IconExportName.
 * The readInstance overloads wrap bytes or a Stream in a B2Input and fill a new Locale.
 */
using System.IO;
using Toolkit;

namespace Database {
  public class Locale : B2Serial {
    public override void writeObject(B2Output _out) {
      writeInt(_out, this.ID);
      writeString(_out, this.Name);
      writeString(_out, this.Description);
      writeString(_out, this.IconSWF);
      writeString(_out, this.IconExportName);
    }
    
    /// <summary>
    /// The four strings are read back to back, so reordering them here alone would not fail; it
    /// would only swap their contents.
    /// </summary>
    public override void readObject(B2Input _in) {
      this.ID=readInt(_in);
      this.Name=readString(_in);
      this.Description=readString(_in);
      this.IconSWF=readString(_in);
      this.IconExportName=readString(_in);
    }
    
    public static Locale readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Locale readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Locale readInstance(B2Input _in) {
      Locale _refObj = new Locale();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// A default instance prints Locale[ID=0, Name=, Description=, IconSWF=, IconExportName=].
    /// </summary>
    public string ToString(){
      return "Locale["+
          "ID="+this.ID+
          ", Name="+this.Name+
          ", Description="+this.Description+
          ", IconSWF="+this.IconSWF+
          ", IconExportName="+this.IconExportName+
          "]";
    }
    
    public const int _CID=-2013595014;
    public static Locale _G=new Locale();
    public int ID=(int)0;
    public string Name=string.Empty;
    public string Description=string.Empty;
    public string IconSWF=string.Empty;
    public string IconExportName=string.Empty;
  }
}
