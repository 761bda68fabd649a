/*
 * Holds one mission record of 30 public fields, a mix of ints, strings and bools, and moves it to
 * and from the B2 binary form through the B2Serial helpers. writeObject emits the fields in a
 * fixed order and readObject reads them back in exactly that order. Nothing in the data labels the
 * fields, so the two sequences must agree. The static readInstance overloads wrap a byte array or
 * Stream in a B2Input and return a newly filled Mission.
 */
using System.IO;
using Toolkit;

namespace Database {
  public class Mission : B2Serial {
    /// <summary>
    /// Writes all 30 fields. Types alternate often, for example Deprecated and OpenAchievements are
    /// bools between two strings. Any change to a position or type here needs the matching change
    /// in readObject, or every later field is read as the wrong kind of value.
    /// </summary>
    public override void writeObject(B2Output _out) {
      writeInt(_out, this.ID);
      writeString(_out, this.Name);
      // Dependencies goes out as one string; this class does not split or check it.
      writeString(_out, this.Dependencies);
      writeBool(_out, this.Deprecated);
      writeBool(_out, this.OpenAchievements);
      writeString(_out, this.BuildBuilding);
      writeInt(_out, this.BuildBuildingLevel);
      writeInt(_out, this.BuildBuildingCount);
      writeString(_out, this.DefendNPC);
      writeString(_out, this.AttackNPC);
      writeBool(_out, this.AttackPlayer);
      writeBool(_out, this.ChangeName);
      writeInt(_out, this.Delay);
      writeInt(_out, this.TrainTroops);
      writeBool(_out, this.ShowMap);
      writeString(_out, this.TutorialText);
      writeInt(_out, this.TutorialStep);
      // Darken is the third bool in a row of mixed types. Its place between TutorialStep and
      // TutorialTextBox must match readObject.
      writeBool(_out, this.Darken);
      writeString(_out, this.TutorialTextBox);
      writeString(_out, this.SpeechBubble);
      writeBool(_out, this.RightAlignTextBox);
      writeString(_out, this.ButtonText);
      writeString(_out, this.TutorialMusic);
      writeString(_out, this.TutorialSound);
      writeString(_out, this.RewardResource);
      writeInt(_out, this.RewardResourceCount);
      writeInt(_out, this.RewardXP);
      writeString(_out, this.RewardTroop);
      writeInt(_out, this.RewardTroopCount);
      writeInt(_out, this.CustomData);
    }
    
    /// <summary>
    /// Reads the 30 fields in writeObject's order and assigns each one, so no initial default
    /// survives a successful read.
    /// </summary>
    public override void readObject(B2Input _in) {
      this.ID=readInt(_in);
      this.Name=readString(_in);
      this.Dependencies=readString(_in);
      this.Deprecated=readBool(_in);
      this.OpenAchievements=readBool(_in);
      this.BuildBuilding=readString(_in);
      this.BuildBuildingLevel=readInt(_in);
      this.BuildBuildingCount=readInt(_in);
      this.DefendNPC=readString(_in);
      this.AttackNPC=readString(_in);
      this.AttackPlayer=readBool(_in);
      this.ChangeName=readBool(_in);
      this.Delay=readInt(_in);
      this.TrainTroops=readInt(_in);
      this.ShowMap=readBool(_in);
      this.TutorialText=readString(_in);
      this.TutorialStep=readInt(_in);
      this.Darken=readBool(_in);
      this.TutorialTextBox=readString(_in);
      this.SpeechBubble=readString(_in);
      this.RightAlignTextBox=readBool(_in);
      this.ButtonText=readString(_in);
      this.TutorialMusic=readString(_in);
      this.TutorialSound=readString(_in);
      this.RewardResource=readString(_in);
      this.RewardResourceCount=readInt(_in);
      this.RewardXP=readInt(_in);
      this.RewardTroop=readString(_in);
      // RewardTroopCount and CustomData are the last two ints. Anything appended to writeObject
      // must also be appended here, after CustomData.
      this.RewardTroopCount=readInt(_in);
      this.CustomData=readInt(_in);
    }
    
    public static Mission readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    public static Mission readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    /// <summary>
    /// Builds a new Mission with default values and lets readObject overwrite them; each call
    /// returns its own object.
    /// </summary>
    public static Mission readInstance(B2Input _in) {
      Mission _refObj = new Mission();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// Joins each field as Name=value in declaration order. A default instance begins Mission[ID=0,
    /// Name=, Dependencies=, Deprecated=False and ends CustomData=0].
    /// </summary>
    public string ToString(){
      return "Mission["+
          "ID="+this.ID+
          ", Name="+this.Name+
          ", Dependencies="+this.Dependencies+
          ", Deprecated="+this.Deprecated+
          ", OpenAchievements="+this.OpenAchievements+
          ", BuildBuilding="+this.BuildBuilding+
          ", BuildBuildingLevel="+this.BuildBuildingLevel+
          ", BuildBuildingCount="+this.BuildBuildingCount+
          ", DefendNPC="+this.DefendNPC+
          ", AttackNPC="+this.AttackNPC+
          ", AttackPlayer="+this.AttackPlayer+
          ", ChangeName="+this.ChangeName+
          ", Delay="+this.Delay+
          ", TrainTroops="+this.TrainTroops+
          ", ShowMap="+this.ShowMap+
          ", TutorialText="+this.TutorialText+
          ", TutorialStep="+this.TutorialStep+
          ", Darken="+this.Darken+
          ", TutorialTextBox="+this.TutorialTextBox+
          ", SpeechBubble="+this.SpeechBubble+
          ", RightAlignTextBox="+this.RightAlignTextBox+
          ", ButtonText="+this.ButtonText+
          ", TutorialMusic="+this.TutorialMusic+
          ", TutorialSound="+this.TutorialSound+
          ", RewardResource="+this.RewardResource+
          ", RewardResourceCount="+this.RewardResourceCount+
          ", RewardXP="+this.RewardXP+
          ", RewardTroop="+this.RewardTroop+
          ", RewardTroopCount="+this.RewardTroopCount+
          ", CustomData="+this.CustomData+
          "]";
    }
    
    public const int _CID=-1560864404;
    /// <summary>
    /// Shared default instance; Missions.readObject passes it to readList.
    /// </summary>
    public static Mission _G=new Mission();
    /// <summary>
    /// Fields start at 0, string.Empty or false until readObject replaces them.
    /// </summary>
    public int ID=(int)0;
    public string Name=string.Empty;
    public string Dependencies=string.Empty;
    public bool Deprecated=false;
    public bool OpenAchievements=false;
    public string BuildBuilding=string.Empty;
    public int BuildBuildingLevel=(int)0;
    public int BuildBuildingCount=(int)0;
    public string DefendNPC=string.Empty;
    public string AttackNPC=string.Empty;
    public bool AttackPlayer=false;
    public bool ChangeName=false;
    public int Delay=(int)0;
    public int TrainTroops=(int)0;
    public bool ShowMap=false;
    public string TutorialText=string.Empty;
    public int TutorialStep=(int)0;
    public bool Darken=false;
    public string TutorialTextBox=string.Empty;
    public string SpeechBubble=string.Empty;
    public bool RightAlignTextBox=false;
    public string ButtonText=string.Empty;
    public string TutorialMusic=string.Empty;
    public string TutorialSound=string.Empty;
    public string RewardResource=string.Empty;
    public int RewardResourceCount=(int)0;
    public int RewardXP=(int)0;
    public string RewardTroop=string.Empty;
    public int RewardTroopCount=(int)0;
    public int CustomData=(int)0;
  }
}
