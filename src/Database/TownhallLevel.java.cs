/*
 * Holds one town hall level record and converts it to and from the B2Serial form. writeObject
 * emits ID, then Name, then a long run of int fields in declaration order, and readObject reads
 * them back in the same order into the current instance. Since the values are matched only by
 * position, the two methods must list the fields identically. The readInstance overloads wrap
 * bytes or a stream in a B2Input and return a newly filled TownhallLevel, and TownhallLevels uses
 * the shared _G instance as the element template for its list.
 */
using System.IO;

using Toolkit;

namespace Database {

public class TownhallLevel : B2Serial {

	public const int _CID = 1825353817;
	
	/// <summary>
	/// The layout is one int (ID), one string (Name), then 31 ints from AttackCost through
	/// MegaAirTrap. This is the only place besides the two methods where that order is visible.
	/// </summary>
	public int ID;
	public string Name = "";
	public int AttackCost;
	public int TroopHousing;
	public int ElixirStorage;
	public int GoldStorage;
	public int ElixirPump;
	public int GoldMine;
	public int Barrack;
	public int Cannon;
	public int Wall;
	public int ArcherTower;
	public int WizardTower;
	public int AirDefense;
	public int Mortar;
	public int AllianceCastle;
	public int Ejector;
	public int Superbomb;
	public int Mine;
	public int WorkerBuilding;
	public int Laboratory;
	public int Communicationsmast;
	public int TeslaTower;
	public int SpellForge;
	public int Bow;
	public int Halloweenbomb;
	public int Slowbomb;
	public int HeroAltarBarbarianKing;
	public int DarkElixirPump;
	public int DarkElixirStorage;
	public int HeroAltarArcherQueen;
	public int AirTrap;
	public int MegaAirTrap;
	
	public TownhallLevel() {
	}
	
	/// <summary>
	/// Shared prototype passed by TownhallLevels.readObject to readList. Changing its fields
	/// changes what every user of _G sees.
	/// </summary>
	public static TownhallLevel _G = new TownhallLevel();
	
	/// <summary>
	/// The order here is the wire layout. If Cannon were dropped from this method only, readObject
	/// would put Wall's value into Cannon and ArcherTower's into Wall, and so on down the run, and
	/// MegaAirTrap would take the first value of whatever follows the record.
	/// </summary>
	public override void writeObject(B2Output _out) {
		writeInt(_out, ID);
		writeString(_out, Name);
		writeInt(_out, AttackCost);
		writeInt(_out, TroopHousing);
		writeInt(_out, ElixirStorage);
		writeInt(_out, GoldStorage);
		writeInt(_out, ElixirPump);
		writeInt(_out, GoldMine);
		writeInt(_out, Barrack);
		writeInt(_out, Cannon);
		writeInt(_out, Wall);
		writeInt(_out, ArcherTower);
		writeInt(_out, WizardTower);
		writeInt(_out, AirDefense);
		writeInt(_out, Mortar);
		writeInt(_out, AllianceCastle);
		writeInt(_out, Ejector);
		writeInt(_out, Superbomb);
		writeInt(_out, Mine);
		writeInt(_out, WorkerBuilding);
		writeInt(_out, Laboratory);
		writeInt(_out, Communicationsmast);
		writeInt(_out, TeslaTower);
		writeInt(_out, SpellForge);
		writeInt(_out, Bow);
		writeInt(_out, Halloweenbomb);
		writeInt(_out, Slowbomb);
		writeInt(_out, HeroAltarBarbarianKing);
		writeInt(_out, DarkElixirPump);
		writeInt(_out, DarkElixirStorage);
		writeInt(_out, HeroAltarArcherQueen);
		writeInt(_out, AirTrap);
		writeInt(_out, MegaAirTrap);
	}
	
	/// <summary>
	/// Mirrors writeObject call for call and overwrites this instance's fields in place. Because
	/// the 31 trailing fields are all ints, a misordering here raises no type mismatch and only
	/// shows up as wrong values.
	/// </summary>
	public override void readObject(B2Input _in) {
		ID = readInt(_in);
		Name = readString(_in);
		AttackCost = readInt(_in);
		TroopHousing = readInt(_in);
		ElixirStorage = readInt(_in);
		GoldStorage = readInt(_in);
		ElixirPump = readInt(_in);
		GoldMine = readInt(_in);
		Barrack = readInt(_in);
		Cannon = readInt(_in);
		Wall = readInt(_in);
		ArcherTower = readInt(_in);
		WizardTower = readInt(_in);
		AirDefense = readInt(_in);
		Mortar = readInt(_in);
		AllianceCastle = readInt(_in);
		Ejector = readInt(_in);
		Superbomb = readInt(_in);
		Mine = readInt(_in);
		WorkerBuilding = readInt(_in);
		Laboratory = readInt(_in);
		Communicationsmast = readInt(_in);
		TeslaTower = readInt(_in);
		SpellForge = readInt(_in);
		Bow = readInt(_in);
		Halloweenbomb = readInt(_in);
		Slowbomb = readInt(_in);
		HeroAltarBarbarianKing = readInt(_in);
		DarkElixirPump = readInt(_in);
		DarkElixirStorage = readInt(_in);
		HeroAltarArcherQueen = readInt(_in);
		AirTrap = readInt(_in);
		MegaAirTrap = readInt(_in);
	}
	
	/// <summary>
	/// Both convenience overloads only wrap their input in a new B2Input and defer to the B2Input
	/// overload.
	/// </summary>
	public static TownhallLevel readInstance(byte[] _in) {
		return readInstance(new B2Input(_in));
	}

	public static TownhallLevel readInstance(Stream _in) {
		return readInstance(new B2Input(_in));	
	}

	/// <summary>
	/// Creates a new instance per call, so _G is never filled by reading; each call consumes
	/// exactly one record from the input.
	/// </summary>
	public static TownhallLevel readInstance(B2Input _in) {
		TownhallLevel _instance = new TownhallLevel();
		_instance.readObject(_in);					
		return _instance;
	}	
	
	/// <summary>
	/// Lists every field as Name=value inside "TownhallLevel[...]". Name is inserted unquoted, so
	/// an empty Name prints as "Name=," with nothing between.
	/// </summary>
	public string ToString() {
		return "TownhallLevel[" +
		"ID=" + ID +
		", Name=" + Name +
		", AttackCost=" + AttackCost +
		", TroopHousing=" + TroopHousing +
		", ElixirStorage=" + ElixirStorage +
		", GoldStorage=" + GoldStorage +
		", ElixirPump=" + ElixirPump +
		", GoldMine=" + GoldMine +
		", Barrack=" + Barrack +
		", Cannon=" + Cannon +
		", Wall=" + Wall +
		", ArcherTower=" + ArcherTower +
		", WizardTower=" + WizardTower +
		", AirDefense=" + AirDefense +
		", Mortar=" + Mortar +
		", AllianceCastle=" + AllianceCastle +
		", Ejector=" + Ejector +
		", Superbomb=" + Superbomb +
		", Mine=" + Mine +
		", WorkerBuilding=" + WorkerBuilding +
		", Laboratory=" + Laboratory +
		", Communicationsmast=" + Communicationsmast +
		", TeslaTower=" + TeslaTower +
		", SpellForge=" + SpellForge +
		", Bow=" + Bow +
		", Halloweenbomb=" + Halloweenbomb +
		", Slowbomb=" + Slowbomb +
		", HeroAltarBarbarianKing=" + HeroAltarBarbarianKing +
		", DarkElixirPump=" + DarkElixirPump +
		", DarkElixirStorage=" + DarkElixirStorage +
		", HeroAltarArcherQueen=" + HeroAltarArcherQueen +
		", AirTrap=" + AirTrap +
		", MegaAirTrap=" + MegaAirTrap +
		"]";
	}
}

}
