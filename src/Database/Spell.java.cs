/*
 * Holds one spell record as a flat set of public fields and converts it to and from the B2Serial
 * form through B2Output and B2Input. writeObject emits the fields in a fixed order, and readObject
 * reads them back in that same order into the current instance, so the two method bodies make up
 * one layout and must change together. The static readInstance overloads wrap a byte array or
 * stream in a B2Input and return a newly filled Spell. The shared _G instance lets Spells name its
 * element type when it decodes a list.
 */
using System.IO;

using Toolkit;

namespace Database {

public class Spell : B2Serial {

	public const int _CID = 80089352;
	
	public int ID;
	/// <summary>
	/// String fields start as empty strings, so a newly constructed Spell holds no null strings
	/// before any values are read or set.
	/// </summary>
	public string Name = "";
	public string TID = "";
	public int GID;
	public int Lvl;
	public string InfoTID = "";
	public bool DisableProduction;
	public int SpellForgeLevel;
	public int LaboratoryLevel;
	public string TrainingResource = "";
	public int TrainingCost;
	public int HousingSpace;
	public int TrainingTime;
	public int DeployTimeMS;
	public int ChargingTimeMS;
	public int HitTimeMS;
	public int UpgradeTimeH;
	public string UpgradeResource = "";
	public int UpgradeCost;
	public int RequiredTownHallLevel;
	public int BoostTimeMS;
	public int SpeedBoost;
	public int SpeedBoost2;
	public int JumpHousingLimit;
	public int JumpBoostMS;
	public int DamageBoostPercent;
	public int Damage;
	public int Radius;
	public int NumberOfHits;
	public int RandomRadius;
	public int TimeBetweenHitsMS;
	public string IconSWF = "";
	public string IconExportName = "";
	public string BigPicture = "";
	public string PreDeployEffect = "";
	public string DeployEffect = "";
	public int DeployEffect2Delay;
	public string DeployEffect2 = "";
	public string ChargingEffect = "";
	public string HitEffect = "";
	public bool RandomRadiusAffectsOnlyGfx;
	
	public Spell() {
	}
	
	/// <summary>
	/// Shared prototype instance that Spells.readObject passes to readList to name the element
	/// type, so writing into its fields changes a value every user of _G sees.
	/// </summary>
	public static Spell _G = new Spell();
	
	/// <summary>
	/// Emits all 41 fields in declaration order. The calls carry no field names, so readObject can
	/// match them only by position. Inserting a field here without the same insertion there shifts
	/// every later value onto the wrong field, for example a string read where an int was written.
	/// </summary>
	public override void writeObject(B2Output _out) {
		writeInt(_out, ID);
		writeString(_out, Name);
		writeString(_out, TID);
		writeInt(_out, GID);
		writeInt(_out, Lvl);
		writeString(_out, InfoTID);
		writeBool(_out, DisableProduction);
		writeInt(_out, SpellForgeLevel);
		writeInt(_out, LaboratoryLevel);
		writeString(_out, TrainingResource);
		writeInt(_out, TrainingCost);
		writeInt(_out, HousingSpace);
		writeInt(_out, TrainingTime);
		writeInt(_out, DeployTimeMS);
		writeInt(_out, ChargingTimeMS);
		writeInt(_out, HitTimeMS);
		writeInt(_out, UpgradeTimeH);
		writeString(_out, UpgradeResource);
		writeInt(_out, UpgradeCost);
		writeInt(_out, RequiredTownHallLevel);
		writeInt(_out, BoostTimeMS);
		writeInt(_out, SpeedBoost);
		writeInt(_out, SpeedBoost2);
		writeInt(_out, JumpHousingLimit);
		writeInt(_out, JumpBoostMS);
		writeInt(_out, DamageBoostPercent);
		writeInt(_out, Damage);
		writeInt(_out, Radius);
		writeInt(_out, NumberOfHits);
		writeInt(_out, RandomRadius);
		writeInt(_out, TimeBetweenHitsMS);
		writeString(_out, IconSWF);
		writeString(_out, IconExportName);
		writeString(_out, BigPicture);
		writeString(_out, PreDeployEffect);
		writeString(_out, DeployEffect);
		writeInt(_out, DeployEffect2Delay);
		writeString(_out, DeployEffect2);
		writeString(_out, ChargingEffect);
		writeString(_out, HitEffect);
		writeBool(_out, RandomRadiusAffectsOnlyGfx);
	}
	
	/// <summary>
	/// Overwrites this instance's fields in place, in the same order writeObject used. It creates
	/// no new object itself, so calling it on _G would change the shared instance.
	/// </summary>
	public override void readObject(B2Input _in) {
		ID = readInt(_in);
		Name = readString(_in);
		TID = readString(_in);
		GID = readInt(_in);
		Lvl = readInt(_in);
		InfoTID = readString(_in);
		DisableProduction = readBool(_in);
		SpellForgeLevel = readInt(_in);
		LaboratoryLevel = readInt(_in);
		TrainingResource = readString(_in);
		TrainingCost = readInt(_in);
		HousingSpace = readInt(_in);
		TrainingTime = readInt(_in);
		DeployTimeMS = readInt(_in);
		ChargingTimeMS = readInt(_in);
		HitTimeMS = readInt(_in);
		UpgradeTimeH = readInt(_in);
		UpgradeResource = readString(_in);
		UpgradeCost = readInt(_in);
		RequiredTownHallLevel = readInt(_in);
		BoostTimeMS = readInt(_in);
		SpeedBoost = readInt(_in);
		SpeedBoost2 = readInt(_in);
		JumpHousingLimit = readInt(_in);
		JumpBoostMS = readInt(_in);
		DamageBoostPercent = readInt(_in);
		Damage = readInt(_in);
		Radius = readInt(_in);
		NumberOfHits = readInt(_in);
		RandomRadius = readInt(_in);
		TimeBetweenHitsMS = readInt(_in);
		IconSWF = readString(_in);
		IconExportName = readString(_in);
		BigPicture = readString(_in);
		PreDeployEffect = readString(_in);
		DeployEffect = readString(_in);
		DeployEffect2Delay = readInt(_in);
		DeployEffect2 = readString(_in);
		ChargingEffect = readString(_in);
		HitEffect = readString(_in);
		RandomRadiusAffectsOnlyGfx = readBool(_in);
	}
	
	/// <summary>
	/// The byte-array and stream overloads only wrap their argument in a new B2Input and defer to
	/// the B2Input overload, so all decoding goes through one path.
	/// </summary>
	public static Spell readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Spell readInstance(Stream _in) {
		return readInstance(new B2Input(_in));	
	}

	/// <summary>
	/// Builds a new Spell and fills it with readObject, leaving _G untouched; each call consumes
	/// one record's worth of values from the input.
	/// </summary>
	public static Spell readInstance(B2Input _in) {
		Spell _instance = new Spell();
		_instance.readObject(_in);					
		return _instance;
	}	
	
	/// <summary>
	/// Joins every field as Name=value after a "Spell[" prefix. Strings go in unquoted and bools
	/// print as True or False, so ID 3 with Name "A" begins the result as Spell[ID=3, Name=A,
	/// TID=..., and an empty string shows as nothing after its equals sign.
	/// </summary>
	public string ToString() {
		return "Spell[" +
		"ID=" + ID +
		", Name=" + Name +
		", TID=" + TID +
		", GID=" + GID +
		", Lvl=" + Lvl +
		", InfoTID=" + InfoTID +
		", DisableProduction=" + DisableProduction +
		", SpellForgeLevel=" + SpellForgeLevel +
		", LaboratoryLevel=" + LaboratoryLevel +
		", TrainingResource=" + TrainingResource +
		", TrainingCost=" + TrainingCost +
		", HousingSpace=" + HousingSpace +
		", TrainingTime=" + TrainingTime +
		", DeployTimeMS=" + DeployTimeMS +
		", ChargingTimeMS=" + ChargingTimeMS +
		", HitTimeMS=" + HitTimeMS +
		", UpgradeTimeH=" + UpgradeTimeH +
		", UpgradeResource=" + UpgradeResource +
		", UpgradeCost=" + UpgradeCost +
		", RequiredTownHallLevel=" + RequiredTownHallLevel +
		", BoostTimeMS=" + BoostTimeMS +
		", SpeedBoost=" + SpeedBoost +
		", SpeedBoost2=" + SpeedBoost2 +
		", JumpHousingLimit=" + JumpHousingLimit +
		", JumpBoostMS=" + JumpBoostMS +
		", DamageBoostPercent=" + DamageBoostPercent +
		", Damage=" + Damage +
		", Radius=" + Radius +
		", NumberOfHits=" + NumberOfHits +
		", RandomRadius=" + RandomRadius +
		", TimeBetweenHitsMS=" + TimeBetweenHitsMS +
		", IconSWF=" + IconSWF +
		", IconExportName=" + IconExportName +
		", BigPicture=" + BigPicture +
		", PreDeployEffect=" + PreDeployEffect +
		", DeployEffect=" + DeployEffect +
		", DeployEffect2Delay=" + DeployEffect2Delay +
		", DeployEffect2=" + DeployEffect2 +
		", ChargingEffect=" + ChargingEffect +
		", HitEffect=" + HitEffect +
		", RandomRadiusAffectsOnlyGfx=" + RandomRadiusAffectsOnlyGfx +
		"]";
	}
}

}
