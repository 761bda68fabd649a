/*
 * Holds one hero record of 44 public fields and moves it to and from the B2 binary form through
 * the B2Serial base helpers. writeObject emits the fields one by one with the helper that matches
 * each type, and readObject reads them back in exactly the same order. Nothing in the data marks
 * which field is which, so the two methods only work while their sequences agree. The static
 * readInstance overloads turn a byte array or Stream into a B2Input, build a new Heroe and fill
 * it.
 */
using System.IO;
using Toolkit;

namespace Database {
  public class Heroe : B2Serial {
    /// <summary>
    /// Writes all 44 fields as a fixed run of ints, strings and bools. readObject repeats this run
    /// step for step, so adding, removing, retyping or moving a field here needs the same change
    /// there. Otherwise every value after the change is read into the wrong field.
    /// </summary>
    public override void writeObject(B2Output _out) {
      writeInt(_out, this.ID);
      writeString(_out, this.Name);
      writeString(_out, this.TID);
      writeString(_out, this.InfoTID);
      writeString(_out, this.SWF);
      writeInt(_out, this.Speed);
      writeInt(_out, this.Hitpoints);
      writeInt(_out, this.UpgradeTimeH);
      writeString(_out, this.UpgradeResource);
      writeInt(_out, this.UpgradeCost);
      writeInt(_out, this.RequiredTownHallLevel);
      writeInt(_out, this.publicTownHallLevel);
      writeInt(_out, this.AttackRange);
      writeInt(_out, this.AttackSpeed);
      writeInt(_out, this.Damage);
      writeInt(_out, this.PreferedTargetDamageMod);
      writeInt(_out, this.DamageRadius);
      writeString(_out, this.IconSWF);
      writeString(_out, this.IconExportName);
      writeString(_out, this.BigPicture);
      writeString(_out, this.Projectile);
      writeString(_out, this.PreferedTargetBuilding);
      writeString(_out, this.DeployEffect);
      writeString(_out, this.AttackEffect);
      writeString(_out, this.HitEffect);
      // These three flags sit between HitEffect and AttackCount and go out through writeBool. They
      // must stay level with the three readBool calls in readObject.
      writeBool(_out, this.IsFlying);
      writeBool(_out, this.AirTargets);
      writeBool(_out, this.GroundTargets);
      writeInt(_out, this.AttackCount);
      writeString(_out, this.DieEffect);
      writeString(_out, this.Animation);
      writeInt(_out, this.MaxSearchRadiusForDefender);
      writeInt(_out, this.HousingSpace);
      writeString(_out, this.SpawnTroopType);
      writeInt(_out, this.SpawnTroopUpgradeLevel);
      writeInt(_out, this.SpawnTroopCount);
      writeString(_out, this.SpecialAbilityEffect);
      writeInt(_out, this.RegenerationTimeMinutes);
      writeInt(_out, this.TrainingTime);
      writeString(_out, this.TrainingResource);
      writeInt(_out, this.TrainingCost);
      writeString(_out, this.CelebrateEffect);
      writeInt(_out, this.SleepOffsetX);
      writeInt(_out, this.SleepOffsetY);
    }
    
    /// <summary>
    /// Assigns every field from the input in writeObject's order, so none of the initial defaults
    /// survive a successful read. A stream written with another field order or another type at some
    /// position fills the fields with shifted values.
    /// </summary>
    public override void readObject(B2Input _in) {
      this.ID=readInt(_in);
      this.Name=readString(_in);
      this.TID=readString(_in);
      this.InfoTID=readString(_in);
      this.SWF=readString(_in);
      this.Speed=readInt(_in);
      this.Hitpoints=readInt(_in);
      this.UpgradeTimeH=readInt(_in);
      this.UpgradeResource=readString(_in);
      this.UpgradeCost=readInt(_in);
      this.RequiredTownHallLevel=readInt(_in);
      this.publicTownHallLevel=readInt(_in);
      this.AttackRange=readInt(_in);
      this.AttackSpeed=readInt(_in);
      this.Damage=readInt(_in);
      this.PreferedTargetDamageMod=readInt(_in);
      this.DamageRadius=readInt(_in);
      this.IconSWF=readString(_in);
      this.IconExportName=readString(_in);
      this.BigPicture=readString(_in);
      this.Projectile=readString(_in);
      this.PreferedTargetBuilding=readString(_in);
      this.DeployEffect=readString(_in);
      this.AttackEffect=readString(_in);
      this.HitEffect=readString(_in);
      this.IsFlying=readBool(_in);
      this.AirTargets=readBool(_in);
      this.GroundTargets=readBool(_in);
      this.AttackCount=readInt(_in);
      this.DieEffect=readString(_in);
      this.Animation=readString(_in);
      this.MaxSearchRadiusForDefender=readInt(_in);
      this.HousingSpace=readInt(_in);
      this.SpawnTroopType=readString(_in);
      this.SpawnTroopUpgradeLevel=readInt(_in);
      this.SpawnTroopCount=readInt(_in);
      this.SpecialAbilityEffect=readString(_in);
      this.RegenerationTimeMinutes=readInt(_in);
      this.TrainingTime=readInt(_in);
      this.TrainingResource=readString(_in);
      this.TrainingCost=readInt(_in);
      this.CelebrateEffect=readString(_in);
      this.SleepOffsetX=readInt(_in);
      this.SleepOffsetY=readInt(_in);
    }
    
    /// <summary>
    /// Wraps the raw bytes in a B2Input and defers to the B2Input overload, so every entry point
    /// builds the object the same way.
    /// </summary>
    public static Heroe readInstance(byte[] _in) {
      return readInstance(new B2Input(_in));
    }
    
    /// <summary>
    /// Same as the byte-array overload, with a Stream as the source.
    /// </summary>
    public static Heroe readInstance(Stream _in) {
      return readInstance(new B2Input(_in));
    }
    
    /// <summary>
    /// Creates a new Heroe with default values and lets readObject overwrite them. Nothing is
    /// cached or shared, so each call returns a separate object.
    /// </summary>
    public static Heroe readInstance(B2Input _in) {
      Heroe _refObj = new Heroe();
      _refObj.readObject(_in);
      return _refObj;
    }
    
    /// <summary>
    /// Joins every field as Name=value in declaration order. Bools print as True or False, so a
    /// default instance begins Heroe[ID=0, Name=, TID=, and later shows IsFlying=False.
    /// </summary>
    public string ToString(){
      return "Heroe["+
          "ID="+this.ID+
          ", Name="+this.Name+
          ", TID="+this.TID+
          ", InfoTID="+this.InfoTID+
          ", SWF="+this.SWF+
          ", Speed="+this.Speed+
          ", Hitpoints="+this.Hitpoints+
          ", UpgradeTimeH="+this.UpgradeTimeH+
          ", UpgradeResource="+this.UpgradeResource+
          ", UpgradeCost="+this.UpgradeCost+
          ", RequiredTownHallLevel="+this.RequiredTownHallLevel+
          ", publicTownHallLevel="+this.publicTownHallLevel+
          ", AttackRange="+this.AttackRange+
          ", AttackSpeed="+this.AttackSpeed+
          ", Damage="+this.Damage+
          ", PreferedTargetDamageMod="+this.PreferedTargetDamageMod+
          ", DamageRadius="+this.DamageRadius+
          ", IconSWF="+this.IconSWF+
          ", IconExportName="+this.IconExportName+
          ", BigPicture="+this.BigPicture+
          ", Projectile="+this.Projectile+
          ", PreferedTargetBuilding="+this.PreferedTargetBuilding+
          ", DeployEffect="+this.DeployEffect+
          ", AttackEffect="+this.AttackEffect+
          ", HitEffect="+this.HitEffect+
          ", IsFlying="+this.IsFlying+
          ", AirTargets="+this.AirTargets+
          ", GroundTargets="+this.GroundTargets+
          ", AttackCount="+this.AttackCount+
          ", DieEffect="+this.DieEffect+
          ", Animation="+this.Animation+
          ", MaxSearchRadiusForDefender="+this.MaxSearchRadiusForDefender+
          ", HousingSpace="+this.HousingSpace+
          ", SpawnTroopType="+this.SpawnTroopType+
          ", SpawnTroopUpgradeLevel="+this.SpawnTroopUpgradeLevel+
          ", SpawnTroopCount="+this.SpawnTroopCount+
          ", SpecialAbilityEffect="+this.SpecialAbilityEffect+
          ", RegenerationTimeMinutes="+this.RegenerationTimeMinutes+
          ", TrainingTime="+this.TrainingTime+
          ", TrainingResource="+this.TrainingResource+
          ", TrainingCost="+this.TrainingCost+
          ", CelebrateEffect="+this.CelebrateEffect+
          ", SleepOffsetX="+this.SleepOffsetX+
          ", SleepOffsetY="+this.SleepOffsetY+
          "]";
    }
    
    /// <summary>
    /// Fixed integer class id; each class in this namespace declares its own value.
    /// </summary>
    public const int _CID=69615499;
    /// <summary>
    /// Shared default instance, built once with the type; Heroes.readObject passes it to readList.
    /// </summary>
    public static Heroe _G=new Heroe();
    /// <summary>
    /// Fields start at 0, string.Empty or false. A new object from readInstance holds these until
    /// readObject runs, and _G holds them unless something changes it.
    /// </summary>
    public int ID=(int)0;
    public string Name=string.Empty;
    public string TID=string.Empty;
    public string InfoTID=string.Empty;
    public string SWF=string.Empty;
    public int Speed=(int)0;
    public int Hitpoints=(int)0;
    public int UpgradeTimeH=(int)0;
    public string UpgradeResource=string.Empty;
    public int UpgradeCost=(int)0;
    public int RequiredTownHallLevel=(int)0;
    /// <summary>
    /// The lower-case name is used exactly as written by writeObject, readObject and ToString.
    /// </summary>
    public int publicTownHallLevel=(int)0;
    public int AttackRange=(int)0;
    public int AttackSpeed=(int)0;
    public int Damage=(int)0;
    public int PreferedTargetDamageMod=(int)0;
    public int DamageRadius=(int)0;
    public string IconSWF=string.Empty;
    public string IconExportName=string.Empty;
    public string BigPicture=string.Empty;
    public string Projectile=string.Empty;
    public string PreferedTargetBuilding=string.Empty;
    public string DeployEffect=string.Empty;
    public string AttackEffect=string.Empty;
    public string HitEffect=string.Empty;
    public bool IsFlying=false;
    public bool AirTargets=false;
    public bool GroundTargets=false;
    public int AttackCount=(int)0;
    public string DieEffect=string.Empty;
    public string Animation=string.Empty;
    public int MaxSearchRadiusForDefender=(int)0;
    public int HousingSpace=(int)0;
    public string SpawnTroopType=string.Empty;
    public int SpawnTroopUpgradeLevel=(int)0;
    public int SpawnTroopCount=(int)0;
    public string SpecialAbilityEffect=string.Empty;
    public int RegenerationTimeMinutes=(int)0;
    public int TrainingTime=(int)0;
    public string TrainingResource=string.Empty;
    public int TrainingCost=(int)0;
    public string CelebrateEffect=string.Empty;
    public int SleepOffsetX=(int)0;
    public int SleepOffsetY=(int)0;
  }
}
