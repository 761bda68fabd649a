/*
 * Holds one trap record of mixed int, string and bool fields and converts it to and from the
 * B2Serial form. writeObject emits all fields in declaration order, and readObject reads them back
 * in that order into the current instance, matched only by position, so both methods must change
 * together. The readInstance overloads wrap bytes or a stream in a B2Input and return a newly
 * filled Trap, and Traps decodes its list with the shared _G instance as template.
 */
using System.IO;

using Toolkit;

namespace Database {

public class Trap : B2Serial {

	public const int _CID = 2615117;
	
	public int ID;
	/// <summary>
	/// String fields start as empty strings, so a newly constructed Trap carries no null strings
	/// until values are read or assigned.
	/// </summary>
	public string Name = "";
	public string TID = "";
	public string InfoTID = "";
	public string SWF = "";
	public string ExportName = "";
	public int Damage;
	public int DamageRadius;
	public int TriggerRadius;
	public int Width;
	public int Height;
	public string Effect = "";
	public string Effect2 = "";
	public string DamageEffect = "";
	public bool Passable;
	public string BuildResource = "";
	public int BuildCost;
	public bool EjectVictims;
	public int EjectHousingLimit;
	public string ExportNameTriggered = "";
	public int ActionFrame;
	public string PickUpEffect = "";
	public string PlacingEffect = "";
	public string AppearEffect = "";
	public int DurationMS;
	public int SpeedMod;
	public int DamageMod;
	/// <summary>
	/// AirTrigger and GroundTrigger are adjacent bools. Swapping them in only one of the two
	/// methods would still read without a type mismatch, yet it would exchange the two flags.
	/// </summary>
	public bool AirTrigger;
	public bool GroundTrigger;
	public int HitDelayMS;
	public int HitCnt;
	public string Projectile = "";
	public int TownHallLevel;
	
	public Trap() {
	}
	
	/// <summary>
	/// Shared prototype handed to readList by Traps.readObject; writing into it changes what every
	/// user of _G sees.
	/// </summary>
	public static Trap _G = new Trap();
	
	/// <summary>
	/// Emits the 33 fields in declaration order, with writeBool for the four bool fields. Inserting
	/// a field here without the same change in readObject shifts every later value, for example a
	/// bool read where a string was written.
	/// </summary>
	public override void writeObject(B2Output _out) {
		writeInt(_out, ID);
		writeString(_out, Name);
		writeString(_out, TID);
		writeString(_out, InfoTID);
		writeString(_out, SWF);
		writeString(_out, ExportName);
		writeInt(_out, Damage);
		writeInt(_out, DamageRadius);
		writeInt(_out, TriggerRadius);
		writeInt(_out, Width);
		writeInt(_out, Height);
		writeString(_out, Effect);
		writeString(_out, Effect2);
		writeString(_out, DamageEffect);
		writeBool(_out, Passable);
		writeString(_out, BuildResource);
		writeInt(_out, BuildCost);
		writeBool(_out, EjectVictims);
		writeInt(_out, EjectHousingLimit);
		writeString(_out, ExportNameTriggered);
		writeInt(_out, ActionFrame);
		writeString(_out, PickUpEffect);
		writeString(_out, PlacingEffect);
		writeString(_out, AppearEffect);
		writeInt(_out, DurationMS);
		writeInt(_out, SpeedMod);
		writeInt(_out, DamageMod);
		writeBool(_out, AirTrigger);
		writeBool(_out, GroundTrigger);
		writeInt(_out, HitDelayMS);
		writeInt(_out, HitCnt);
		writeString(_out, Projectile);
		writeInt(_out, TownHallLevel);
	}
	
	/// <summary>
	/// Overwrites this instance's fields in place, in writeObject's exact order, so each int,
	/// string and bool lands on the field that wrote it.
	/// </summary>
	public override void readObject(B2Input _in) {
		ID = readInt(_in);
		Name = readString(_in);
		TID = readString(_in);
		InfoTID = readString(_in);
		SWF = readString(_in);
		ExportName = readString(_in);
		Damage = readInt(_in);
		DamageRadius = readInt(_in);
		TriggerRadius = readInt(_in);
		Width = readInt(_in);
		Height = readInt(_in);
		Effect = readString(_in);
		Effect2 = readString(_in);
		DamageEffect = readString(_in);
		Passable = readBool(_in);
		BuildResource = readString(_in);
		BuildCost = readInt(_in);
		EjectVictims = readBool(_in);
		EjectHousingLimit = readInt(_in);
		ExportNameTriggered = readString(_in);
		ActionFrame = readInt(_in);
		PickUpEffect = readString(_in);
		PlacingEffect = readString(_in);
		AppearEffect = readString(_in);
		DurationMS = readInt(_in);
		SpeedMod = readInt(_in);
		DamageMod = readInt(_in);
		AirTrigger = readBool(_in);
		GroundTrigger = readBool(_in);
		HitDelayMS = readInt(_in);
		HitCnt = readInt(_in);
		Projectile = readString(_in);
		TownHallLevel = readInt(_in);
	}
	
	/// <summary>
	/// The byte-array and stream overloads only wrap their argument in a new B2Input and defer to
	/// the B2Input overload.
	/// </summary>
	public static Trap readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static Trap readInstance(Stream _in) {
		return readInstance(new B2Input(_in));	
	}

	/// <summary>
	/// Builds a new Trap per call and fills it from one record's worth of input, leaving _G
	/// untouched.
	/// </summary>
	public static Trap readInstance(B2Input _in) {
		Trap _instance = new Trap();
		_instance.readObject(_in);					
		return _instance;
	}	
	
	/// <summary>
	/// Lists every field as Name=value inside "Trap[...]". Strings go in unquoted and bools print
	/// as True or False, so Passable set to false shows as "Passable=False".
	/// </summary>
	public string ToString() {
		return "Trap[" +
		"ID=" + ID +
		", Name=" + Name +
		", TID=" + TID +
		", InfoTID=" + InfoTID +
		", SWF=" + SWF +
		", ExportName=" + ExportName +
		", Damage=" + Damage +
		", DamageRadius=" + DamageRadius +
		", TriggerRadius=" + TriggerRadius +
		", Width=" + Width +
		", Height=" + Height +
		", Effect=" + Effect +
		", Effect2=" + Effect2 +
		", DamageEffect=" + DamageEffect +
		", Passable=" + Passable +
		", BuildResource=" + BuildResource +
		", BuildCost=" + BuildCost +
		", EjectVictims=" + EjectVictims +
		", EjectHousingLimit=" + EjectHousingLimit +
		", ExportNameTriggered=" + ExportNameTriggered +
		", ActionFrame=" + ActionFrame +
		", PickUpEffect=" + PickUpEffect +
		", PlacingEffect=" + PlacingEffect +
		", AppearEffect=" + AppearEffect +
		", DurationMS=" + DurationMS +
		", SpeedMod=" + SpeedMod +
		", DamageMod=" + DamageMod +
		", AirTrigger=" + AirTrigger +
		", GroundTrigger=" + GroundTrigger +
		", HitDelayMS=" + HitDelayMS +
		", HitCnt=" + HitCnt +
		", Projectile=" + Projectile +
		", TownHallLevel=" + TownHallLevel +
		"]";
	}
}

}
