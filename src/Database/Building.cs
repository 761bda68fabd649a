/*
 * Holds one record of 84 public fields and turns it into, or rebuilds it from, a B2 field stream.
 * The writeObject method emits the fields through B2Serial's int, string and bool writers in a
 * fixed order, and readObject pulls them back in the same order. The readInstance overloads wrap a
 * byte array or a Stream in a B2Input, create a fresh Building and fill it through readObject. The
 * static _G instance is what Buildings hands to readList when it reads a list of these records.
 * ToString lists the fields in stream order.
 */
using UnityEngine;
using Toolkit;

namespace Database
{
	/// <summary>
	/// Every field is public and mutable. Nothing here checks ranges or ties fields together, so
	/// whatever readObject reads, including negative ints, is stored as it is.
	/// </summary>
	public class Building : B2Serial {
		/// <summary>
		/// Neither writeObject nor readObject touches this constant, so it is not part of the field
		/// stream that this class writes or reads.
		/// </summary>
		public const int   _CID = -1366001964;
		/// <summary>
		/// Each int starts at 0, each string at string.Empty and each bool at false. A Building
		/// made by the constructor and never read therefore gives writeObject no null strings from
		/// its own initializers.
		/// </summary>
		public int 		   ID = 0;
		public string 	   TID = string.Empty;
		public string 	   Name = string.Empty;
		public int 		   GID = 0;
		public int 		   Lvl = 0;
		public int 		   NextLvl = 0;
		public string 	   InfoTID = string.Empty;
		public string 	   BuildingClass = string.Empty;
		public string 	   SWF = string.Empty;
		public string 	   ExportName = string.Empty;
		public string 	   ExportNameNpc = string.Empty;
		public string 	   ExportNameConstruction = string.Empty;
		/// <summary>
		/// These three ints are stored, written and read one by one, one after another. This class
		/// never combines them into a single duration.
		/// </summary>
		public int 		   BuildTimeD = 0;
		public int 		   BuildTimeH = 0;
		public int 		   BuildTimeM = 0;
		public string 	   BuildResource = string.Empty;
		public int 		   BuildCost = 0;
		public int 		   TownHallLevel = 0;
		/// <summary>
		/// Width and Height are separate from BuildingW and BuildingH further down. Each pair is
		/// written at its own place in the stream, so changing one pair does not change the other.
		/// </summary>
		public int 		   Width = 0;
		public int 		   Height = 0;
		public string 	   Icon = string.Empty;
		public string 	   ExportNameBuildAnim = string.Empty;
		public int 		   MaxStoredGold = 0;
		public int 		   MaxStoredElixir = 0;
		public int 		   MaxStoredDarkElixir = 0;
		public bool 	   Bunker = false;
		public int 		   HousingSpace = 0;
		public string 	   ProducesResource = string.Empty;
		public int 		   ResourcePerHour = 0;
		public int 		   ResourceMax = 0;
		public int 		   ResourceIconLimit = 0;
		public int 		   UnitProduction = 0;
		public bool 	   Hero = false;
		public bool 	   UpgradesUnits = false;
		public int 		   BoostCost = 0;
		public int 		   Hitpoints = 0;
		public int 		   RegenTime = 0;
		public int 		   AttackRange = 0;
		public bool 	   AltAttackMode = false;
		public int 		   AltAttackRange = 0;
		public int 		   AttackSpeed = 0;
		public int 		   Damage = 0;
		public string 	   PreferredTarget = string.Empty;
		public int 		   PreferredTargetDamageMod = 0;
		public bool 	   RandomHitPosition = false;
		public string 	   DestroyEffect = string.Empty;
		public string 	   AttackEffect = string.Empty;
		public string 	   HitEffect = string.Empty;
		public string 	   Projectile = string.Empty;
		public string 	   ExportNameDamaged = string.Empty;
		public int 		   BuildingW = 0;
		public int 		   BuildingH = 0;
		public string 	   ExportNameBase = string.Empty;
		public string 	   ExportNameBaseNpc = string.Empty;
		public bool 	   AirTargets = false;
		public bool 	   GroundTargets = false;
		public bool 	   AltAirTargets = false;
		public bool 	   AltGroundTargets = false;
		public int 		   AmmoCount = 0;
		public string 	   AmmoResource = string.Empty;
		public int 		   AmmoCost = 0;
		public int 		   MinAttackRange = 0;
		public int 		   DamageRadius = 0;
		public bool 	   PushBack = false;
		public bool 	   WallCornerPieces = false;
		public string 	   LoadAmmoEffect = string.Empty;
		public string 	   NoAmmoEffect = string.Empty;
		public string 	   ToggleAttackModeEffect = string.Empty;
		public string 	   PickUpEffect = string.Empty;
		public string 	   PlacingEffect = string.Empty;
		public bool 	   CanNotSellLast = false;
		public string 	   DefenderCharacter = string.Empty;
		public int 		   DefenderCharacterLvl = 0;
		public int 		   DefenderCount = 0;
		public int 		   DefenderZ = 0;
		public int 		   DestructionXP = 0;
		public bool 	   Locked = false;
		public bool 	   Hidden = false;
		public int 		   TriggerRadius = 0;
		public string 	   ExportNameTriggered = string.Empty;
		public string 	   AppearEffect = string.Empty;
		public bool 	   ForgesSpells = false;
		public bool 	   IsHeroBarrack = false;
		public string 	   HeroType = string.Empty;
		
	    /// <summary>
	    /// readInstance relies on this parameterless constructor to get an instance with the
	    /// defaults above before readObject overwrites every field.
	    /// </summary>
	    public Building() {}

	    /// <summary>
	    /// One instance is made when the type is first initialized and is shared by all callers.
	    /// Buildings.readObject passes it to readList. The field is static and not readonly, and
	    /// its fields are public, so a change made through _G is seen by every later user of it.
	    /// </summary>
	    public static Building _G = new Database.Building();

		/// <summary>
		/// The order of these calls is the stream format, and readObject must match it call for
		/// call. Inserting, removing or swapping a write here without the same change there shifts
		/// every later field. For example, an extra int written after ID would be read back as the
		/// TID string.
		/// </summary>
		public override void writeObject(B2Output _out){
			B2Serial.writeInt(_out, ID);
			B2Serial.writeString(_out, TID);
			B2Serial.writeString(_out, Name);
			B2Serial.writeInt(_out, GID);
			B2Serial.writeInt(_out, Lvl);
			B2Serial.writeInt(_out, NextLvl);
			B2Serial.writeString(_out, InfoTID);
			B2Serial.writeString(_out, BuildingClass);
			B2Serial.writeString(_out, SWF);
			B2Serial.writeString(_out, ExportName);
			B2Serial.writeString(_out, ExportNameNpc);
			B2Serial.writeString(_out, ExportNameConstruction);
			// Days, hours and minutes go out as three back-to-back ints, read back in the same
			// order into the same three fields.
			B2Serial.writeInt(_out, BuildTimeD);
			B2Serial.writeInt(_out, BuildTimeH);
			B2Serial.writeInt(_out, BuildTimeM);
			B2Serial.writeString(_out, BuildResource);
			B2Serial.writeInt(_out, BuildCost);
			B2Serial.writeInt(_out, TownHallLevel);
			B2Serial.writeInt(_out, Width);
			B2Serial.writeInt(_out, Height);
			B2Serial.writeString(_out, Icon);
			B2Serial.writeString(_out, ExportNameBuildAnim);
			B2Serial.writeInt(_out, MaxStoredGold);
			B2Serial.writeInt(_out, MaxStoredElixir);
			B2Serial.writeInt(_out, MaxStoredDarkElixir);
			// The writer chosen for each field must match the reader used for it. Bunker goes out
			// with writeBool here and comes back with readBool, and pairing a bool writer with an
			// int reader would misalign everything after it.
			B2Serial.writeBool(_out, Bunker);
			B2Serial.writeInt(_out, HousingSpace);
			B2Serial.writeString(_out, ProducesResource);
			B2Serial.writeInt(_out, ResourcePerHour);
			B2Serial.writeInt(_out, ResourceMax);
			B2Serial.writeInt(_out, ResourceIconLimit);
			B2Serial.writeInt(_out, UnitProduction);
			B2Serial.writeBool(_out, Hero);
			B2Serial.writeBool(_out, UpgradesUnits);
			B2Serial.writeInt(_out, BoostCost);
			B2Serial.writeInt(_out, Hitpoints);
			B2Serial.writeInt(_out, RegenTime);
			B2Serial.writeInt(_out, AttackRange);
			B2Serial.writeBool(_out, AltAttackMode);
			B2Serial.writeInt(_out, AltAttackRange);
			B2Serial.writeInt(_out, AttackSpeed);
			B2Serial.writeInt(_out, Damage);
			B2Serial.writeString(_out, PreferredTarget);
			B2Serial.writeInt(_out, PreferredTargetDamageMod);
			B2Serial.writeBool(_out, RandomHitPosition);
			B2Serial.writeString(_out, DestroyEffect);
			B2Serial.writeString(_out, AttackEffect);
			B2Serial.writeString(_out, HitEffect);
			B2Serial.writeString(_out, Projectile);
			B2Serial.writeString(_out, ExportNameDamaged);
			B2Serial.writeInt(_out, BuildingW);
			B2Serial.writeInt(_out, BuildingH);
			B2Serial.writeString(_out, ExportNameBase);
			B2Serial.writeString(_out, ExportNameBaseNpc);
			B2Serial.writeBool(_out, AirTargets);
			B2Serial.writeBool(_out, GroundTargets);
			B2Serial.writeBool(_out, AltAirTargets);
			B2Serial.writeBool(_out, AltGroundTargets);
			B2Serial.writeInt(_out, AmmoCount);
			B2Serial.writeString(_out, AmmoResource);
			B2Serial.writeInt(_out, AmmoCost);
			B2Serial.writeInt(_out, MinAttackRange);
			B2Serial.writeInt(_out, DamageRadius);
			B2Serial.writeBool(_out, PushBack);
			B2Serial.writeBool(_out, WallCornerPieces);
			B2Serial.writeString(_out, LoadAmmoEffect);
			B2Serial.writeString(_out, NoAmmoEffect);
			B2Serial.writeString(_out, ToggleAttackModeEffect);
			B2Serial.writeString(_out, PickUpEffect);
			B2Serial.writeString(_out, PlacingEffect);
			B2Serial.writeBool(_out, CanNotSellLast);
			B2Serial.writeString(_out, DefenderCharacter);
			B2Serial.writeInt(_out, DefenderCharacterLvl);
			B2Serial.writeInt(_out, DefenderCount);
			B2Serial.writeInt(_out, DefenderZ);
			B2Serial.writeInt(_out, DestructionXP);
			B2Serial.writeBool(_out, Locked);
			B2Serial.writeBool(_out, Hidden);
			B2Serial.writeInt(_out, TriggerRadius);
			B2Serial.writeString(_out, ExportNameTriggered);
			B2Serial.writeString(_out, AppearEffect);
			B2Serial.writeBool(_out, ForgesSpells);
			B2Serial.writeBool(_out, IsHeroBarrack);
			B2Serial.writeString(_out, HeroType);
		}

		/// <summary>
		/// Assigns all 84 fields from the stream in exactly the order writeObject wrote them.
		/// Called on an existing instance, it replaces every earlier value and leaves none in
		/// place.
		/// </summary>
		public override void readObject(B2Input _in){
			ID = B2Serial.readInt(_in);
			TID = B2Serial.readString(_in);
			Name = B2Serial.readString(_in);
			GID = B2Serial.readInt(_in);
			Lvl = B2Serial.readInt(_in);
			NextLvl = B2Serial.readInt(_in);
			InfoTID = B2Serial.readString(_in);
			BuildingClass = B2Serial.readString(_in);
			SWF = B2Serial.readString(_in);
			ExportName = B2Serial.readString(_in);
			ExportNameNpc = B2Serial.readString(_in);
			ExportNameConstruction = B2Serial.readString(_in);
			BuildTimeD = B2Serial.readInt(_in);
			BuildTimeH = B2Serial.readInt(_in);
			BuildTimeM = B2Serial.readInt(_in);
			BuildResource = B2Serial.readString(_in);
			BuildCost = B2Serial.readInt(_in);
			TownHallLevel = B2Serial.readInt(_in);
			Width = B2Serial.readInt(_in);
			Height = B2Serial.readInt(_in);
			Icon = B2Serial.readString(_in);
			ExportNameBuildAnim = B2Serial.readString(_in);
			MaxStoredGold = B2Serial.readInt(_in);
			MaxStoredElixir = B2Serial.readInt(_in);
			MaxStoredDarkElixir = B2Serial.readInt(_in);
			Bunker = B2Serial.readBool(_in);
			HousingSpace = B2Serial.readInt(_in);
			ProducesResource = B2Serial.readString(_in);
			ResourcePerHour = B2Serial.readInt(_in);
			ResourceMax = B2Serial.readInt(_in);
			ResourceIconLimit = B2Serial.readInt(_in);
			UnitProduction = B2Serial.readInt(_in);
			Hero = B2Serial.readBool(_in);
			UpgradesUnits = B2Serial.readBool(_in);
			BoostCost = B2Serial.readInt(_in);
			Hitpoints = B2Serial.readInt(_in);
			RegenTime = B2Serial.readInt(_in);
			AttackRange = B2Serial.readInt(_in);
			AltAttackMode = B2Serial.readBool(_in);
			AltAttackRange = B2Serial.readInt(_in);
			AttackSpeed = B2Serial.readInt(_in);
			Damage = B2Serial.readInt(_in);
			PreferredTarget = B2Serial.readString(_in);
			PreferredTargetDamageMod = B2Serial.readInt(_in);
			RandomHitPosition = B2Serial.readBool(_in);
			DestroyEffect = B2Serial.readString(_in);
			AttackEffect = B2Serial.readString(_in);
			HitEffect = B2Serial.readString(_in);
			Projectile = B2Serial.readString(_in);
			ExportNameDamaged = B2Serial.readString(_in);
			BuildingW = B2Serial.readInt(_in);
			BuildingH = B2Serial.readInt(_in);
			ExportNameBase = B2Serial.readString(_in);
			ExportNameBaseNpc = B2Serial.readString(_in);
			AirTargets = B2Serial.readBool(_in);
			GroundTargets = B2Serial.readBool(_in);
			AltAirTargets = B2Serial.readBool(_in);
			AltGroundTargets = B2Serial.readBool(_in);
			AmmoCount = B2Serial.readInt(_in);
			AmmoResource = B2Serial.readString(_in);
			AmmoCost = B2Serial.readInt(_in);
			MinAttackRange = B2Serial.readInt(_in);
			DamageRadius = B2Serial.readInt(_in);
			PushBack = B2Serial.readBool(_in);
			WallCornerPieces = B2Serial.readBool(_in);
			LoadAmmoEffect = B2Serial.readString(_in);
			NoAmmoEffect = B2Serial.readString(_in);
			ToggleAttackModeEffect = B2Serial.readString(_in);
			PickUpEffect = B2Serial.readString(_in);
			PlacingEffect = B2Serial.readString(_in);
			CanNotSellLast = B2Serial.readBool(_in);
			DefenderCharacter = B2Serial.readString(_in);
			DefenderCharacterLvl = B2Serial.readInt(_in);
			DefenderCount = B2Serial.readInt(_in);
			DefenderZ = B2Serial.readInt(_in);
			DestructionXP = B2Serial.readInt(_in);
			Locked = B2Serial.readBool(_in);
			Hidden = B2Serial.readBool(_in);
			TriggerRadius = B2Serial.readInt(_in);
			ExportNameTriggered = B2Serial.readString(_in);
			AppearEffect = B2Serial.readString(_in);
			ForgesSpells = B2Serial.readBool(_in);
			IsHeroBarrack = B2Serial.readBool(_in);
			// HeroType is the last field of a Building record. Whatever the caller reads from the
			// same B2Input next starts right after it.
			HeroType = B2Serial.readString(_in);		
		}


		/// <summary>
		/// Wraps the byte array in a B2Input and hands it to the B2Input overload, which does the
		/// actual construction and reading.
		/// </summary>
		public static Building readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}

		/// <summary>
		/// Like the byte-array overload, this only wraps the Stream in a B2Input and delegates.
		/// </summary>
		public static Building readInstance (System.IO.Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Builds a new Building instead of reading into _G, so the shared instance and any other
		/// Building are left unchanged. The caller gets the filled object back.
		/// </summary>
		public static Building readInstance (B2Input _in) {
			Building _temp_ret = new Building ();
			_temp_ret.readObject (_in);
			return _temp_ret;
		}

		/// <summary>
		/// Strings are inserted without quotes, so a value such as "A, Lvl=2" cannot be told apart
		/// from the field separators in the output. Bools print as True or False, so the result
		/// reads like "Building[ID=5, ..., Bunker=False, ...]".
		/// </summary>
		override public string ToString () {
			return "Building[" + "ID=" + ID + ", TID=" + TID + ", Name=" + Name + ", GID=" + GID + ", Lvl=" + Lvl + ", NextLvl=" + NextLvl + ", InfoTID=" + InfoTID + ", BuildingClass=" + BuildingClass + ", SWF=" + SWF + ", ExportName=" + ExportName + ", ExportNameNpc=" + ExportNameNpc + ", ExportNameConstruction=" + ExportNameConstruction + ", BuildTimeD=" + BuildTimeD + ", BuildTimeH=" + BuildTimeH + ", BuildTimeM=" + BuildTimeM + ", BuildResource=" + BuildResource + ", BuildCost=" + BuildCost + ", TownHallLevel=" + TownHallLevel + ", Width=" + Width + ", Height=" + Height + ", Icon=" + Icon + ", ExportNameBuildAnim=" + ExportNameBuildAnim + ", MaxStoredGold=" + MaxStoredGold + ", MaxStoredElixir=" + MaxStoredElixir + ", MaxStoredDarkElixir=" + MaxStoredDarkElixir + ", Bunker=" + Bunker + ", HousingSpace=" + HousingSpace + ", ProducesResource=" + ProducesResource + ", ResourcePerHour=" + ResourcePerHour + ", ResourceMax=" + ResourceMax + ", ResourceIconLimit=" + ResourceIconLimit + ", UnitProduction=" + UnitProduction + ", Hero=" + Hero + ", UpgradesUnits=" + UpgradesUnits + ", BoostCost=" + BoostCost + ", Hitpoints=" + Hitpoints + ", RegenTime=" + RegenTime + ", AttackRange=" + AttackRange + ", AltAttackMode=" + AltAttackMode + ", AltAttackRange=" + AltAttackRange + ", AttackSpeed=" + AttackSpeed + ", Damage=" + Damage + ", PreferredTarget=" + PreferredTarget + ", PreferredTargetDamageMod=" + PreferredTargetDamageMod + ", RandomHitPosition=" + RandomHitPosition + ", DestroyEffect=" + DestroyEffect + ", AttackEffect=" + AttackEffect + ", HitEffect=" + HitEffect + ", Projectile=" + Projectile + ", ExportNameDamaged=" + ExportNameDamaged + ", BuildingW=" + BuildingW + ", BuildingH=" + BuildingH + ", ExportNameBase=" + ExportNameBase + ", ExportNameBaseNpc=" + ExportNameBaseNpc + ", AirTargets=" + AirTargets + ", GroundTargets=" + GroundTargets + ", AltAirTargets=" + AltAirTargets + ", AltGroundTargets=" + AltGroundTargets + ", AmmoCount=" + AmmoCount + ", AmmoResource=" + AmmoResource + ", AmmoCost=" + AmmoCost + ", MinAttackRange=" + MinAttackRange + ", DamageRadius=" + DamageRadius + ", PushBack=" + PushBack + ", WallCornerPieces=" + WallCornerPieces + ", LoadAmmoEffect=" + LoadAmmoEffect + ", NoAmmoEffect=" + NoAmmoEffect + ", ToggleAttackModeEffect=" + ToggleAttackModeEffect + ", PickUpEffect=" + PickUpEffect + ", PlacingEffect=" + PlacingEffect + ", CanNotSellLast=" + CanNotSellLast + ", DefenderCharacter=" + DefenderCharacter + ", DefenderCharacterLvl=" + DefenderCharacterLvl + ", DefenderCount=" + DefenderCount + ", DefenderZ=" + DefenderZ + ", DestructionXP=" + DestructionXP + ", Locked=" + Locked + ", Hidden=" + Hidden + ", TriggerRadius=" + TriggerRadius + ", ExportNameTriggered=" + ExportNameTriggered + ", AppearEffect=" + AppearEffect + ", ForgesSpells=" + ForgesSpells + ", IsHeroBarrack=" + IsHeroBarrack + ", HeroType=" + HeroType + "]";
		}
	}
}
