/*
 * Holds one record of 36 public fields and writes or reads them through B2Serial's int, string and
 * bool helpers in a fixed order. The readInstance overloads wrap a byte array or Stream in a
 * B2Input, create a new Character and fill it through readObject. The static _G instance is what
 * Characters passes to readList for each element. ToString lists the fields in stream order.
 */
using UnityEngine;
using Toolkit;

namespace Database
{
	public class Character : B2Serial {
		/// <summary>
		/// Neither writeObject nor readObject uses this constant.
		/// </summary>
		public const int   _CID = -726803703;
		/// <summary>
		/// Ints default to 0, strings to string.Empty and bools to false. Nothing in this class
		/// validates the values read into them.
		/// </summary>
		public int 		   ID = 0;
		public string 	   TID = string.Empty;
		public int 		   GID = 0;
		public string 	   Name = string.Empty;
		public int 		   Lvl = 0;
		public string 	   SWF = string.Empty;
		public int 		   HousingSpace = 0;
		public int 		   BarrackLevel = 0;
		public int 		   LaboratoryLevel = 0;
		public int 		   Speed = 0;
		public int 		   Hitpoints = 0;
		/// <summary>
		/// TrainingTime and UpgradeTimeH are independent ints. Each is written and read at its own
		/// position.
		/// </summary>
		public int 		   TrainingTime = 0;
		public string 	   TrainingResource = string.Empty;
		public int 		   TrainingCost = 0;
		public int 		   UpgradeTimeH = 0;
		public string 	   UpgradeResource = string.Empty;
		public int 		   UpgradeCost = 0;
		public int 		   AttackRange = 0;
		public int 		   AttackSpeed = 0;
		public int 		   Damage = 0;
		/// <summary>
		/// This field is separate from Building's PreferredTargetDamageMod. The two classes share
		/// no code, so changing one has no effect on the other.
		/// </summary>
		public int 		   PreferedTargetDamageMod = 0;
		public int 		   DamageRadius = 0;
		public string 	   IconSWF = string.Empty;
		public string 	   IconExportName = string.Empty;
		public string 	   BigPicture = string.Empty;
		public string 	   Projectile = string.Empty;
		public string 	   PreferedTargetBuilding = string.Empty;
		public string 	   DeployEffect = string.Empty;
		public string 	   AttackEffect = string.Empty;
		public string 	   HitEffect = string.Empty;
		public bool 	   IsFlying = false;
		public bool 	   AirTargets = false;
		public bool 	   GroundTargets = false;
		public int 		   AttackCount = 0;
		public string 	   DieEffect = string.Empty;
		public string 	   Animation = string.Empty;
		
	    public Character() {}

	    /// <summary>
	    /// Created once at type initialization and shared. It is static and not readonly with
	    /// public fields, so anything written to it is visible to all users, including
	    /// Characters.readObject.
	    /// </summary>
	    public static Character _G = new Database.Character();

		/// <summary>
		/// GID is written before Name here, while Building writes Name before GID. Each class's
		/// layout is defined only by its own pair of methods. Reading a Character stream with
		/// Building's reader, or the reverse, would misalign every field.
		/// </summary>
		public override void writeObject(B2Output _out){
			B2Serial.writeInt(_out, ID);
			B2Serial.writeString(_out, TID);
			B2Serial.writeInt(_out, GID);
			B2Serial.writeString(_out, Name);
			B2Serial.writeInt(_out, Lvl);
			B2Serial.writeString(_out, SWF);
			B2Serial.writeInt(_out, HousingSpace);
			B2Serial.writeInt(_out, BarrackLevel);
			B2Serial.writeInt(_out, LaboratoryLevel);
			B2Serial.writeInt(_out, Speed);
			B2Serial.writeInt(_out, Hitpoints);
			B2Serial.writeInt(_out, TrainingTime);
			B2Serial.writeString(_out, TrainingResource);
			B2Serial.writeInt(_out, TrainingCost);
			B2Serial.writeInt(_out, UpgradeTimeH);
			B2Serial.writeString(_out, UpgradeResource);
			B2Serial.writeInt(_out, UpgradeCost);
			B2Serial.writeInt(_out, AttackRange);
			B2Serial.writeInt(_out, AttackSpeed);
			B2Serial.writeInt(_out, Damage);
			B2Serial.writeInt(_out, PreferedTargetDamageMod);
			B2Serial.writeInt(_out, DamageRadius);
			B2Serial.writeString(_out, IconSWF);
			B2Serial.writeString(_out, IconExportName);
			B2Serial.writeString(_out, BigPicture);
			B2Serial.writeString(_out, Projectile);
			B2Serial.writeString(_out, PreferedTargetBuilding);
			B2Serial.writeString(_out, DeployEffect);
			B2Serial.writeString(_out, AttackEffect);
			B2Serial.writeString(_out, HitEffect);
			// The three bools sit between HitEffect and AttackCount. readObject must use readBool
			// at the same three positions.
			B2Serial.writeBool(_out, IsFlying);
			B2Serial.writeBool(_out, AirTargets);
			B2Serial.writeBool(_out, GroundTargets);
			B2Serial.writeInt(_out, AttackCount);
			B2Serial.writeString(_out, DieEffect);
			B2Serial.writeString(_out, Animation);
		}

		/// <summary>
		/// Reads all 36 fields in the exact order and with the same types that writeObject used,
		/// overwriting every field of this instance.
		/// </summary>
		public override void readObject(B2Input _in){
			ID = B2Serial.readInt(_in);
			TID = B2Serial.readString(_in);
			GID = B2Serial.readInt(_in);
			Name = B2Serial.readString(_in);
			Lvl = B2Serial.readInt(_in);
			SWF = B2Serial.readString(_in);
			HousingSpace = B2Serial.readInt(_in);
			BarrackLevel = B2Serial.readInt(_in);
			LaboratoryLevel = B2Serial.readInt(_in);
			Speed = B2Serial.readInt(_in);
			Hitpoints = B2Serial.readInt(_in);
			TrainingTime = B2Serial.readInt(_in);
			TrainingResource = B2Serial.readString(_in);
			TrainingCost = B2Serial.readInt(_in);
			UpgradeTimeH = B2Serial.readInt(_in);
			UpgradeResource = B2Serial.readString(_in);
			UpgradeCost = B2Serial.readInt(_in);
			AttackRange = B2Serial.readInt(_in);
			AttackSpeed = B2Serial.readInt(_in);
			Damage = B2Serial.readInt(_in);
			PreferedTargetDamageMod = B2Serial.readInt(_in);
			DamageRadius = B2Serial.readInt(_in);
			IconSWF = B2Serial.readString(_in);
			IconExportName = B2Serial.readString(_in);
			BigPicture = B2Serial.readString(_in);
			Projectile = B2Serial.readString(_in);
			PreferedTargetBuilding = B2Serial.readString(_in);
			DeployEffect = B2Serial.readString(_in);
			AttackEffect = B2Serial.readString(_in);
			HitEffect = B2Serial.readString(_in);
			IsFlying = B2Serial.readBool(_in);
			AirTargets = B2Serial.readBool(_in);
			GroundTargets = B2Serial.readBool(_in);
			AttackCount = B2Serial.readInt(_in);
			DieEffect = B2Serial.readString(_in);
			Animation = B2Serial.readString(_in);		
		}


		public static Character readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}

		public static Character readInstance (System.IO.Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Fills a newly constructed Character so that _G is never modified by a read, then returns
		/// it.
		/// </summary>
		public static Character readInstance (B2Input _in) {
			Character _temp_ret = new Character ();
			_temp_ret.readObject (_in);
			return _temp_ret;
		}

		/// <summary>
		/// Field values are concatenated without quotes or escaping. A string containing ", "
		/// therefore makes the output ambiguous, and bools appear as True or False.
		/// </summary>
		override public string ToString () {
			return "Character[" + "ID=" + ID + ", TID=" + TID + ", GID=" + GID + ", Name=" + Name + ", Lvl=" + Lvl + ", SWF=" + SWF + ", HousingSpace=" + HousingSpace + ", BarrackLevel=" + BarrackLevel + ", LaboratoryLevel=" + LaboratoryLevel + ", Speed=" + Speed + ", Hitpoints=" + Hitpoints + ", TrainingTime=" + TrainingTime + ", TrainingResource=" + TrainingResource + ", TrainingCost=" + TrainingCost + ", UpgradeTimeH=" + UpgradeTimeH + ", UpgradeResource=" + UpgradeResource + ", UpgradeCost=" + UpgradeCost + ", AttackRange=" + AttackRange + ", AttackSpeed=" + AttackSpeed + ", Damage=" + Damage + ", PreferedTargetDamageMod=" + PreferedTargetDamageMod + ", DamageRadius=" + DamageRadius + ", IconSWF=" + IconSWF + ", IconExportName=" + IconExportName + ", BigPicture=" + BigPicture + ", Projectile=" + Projectile + ", PreferedTargetBuilding=" + PreferedTargetBuilding + ", DeployEffect=" + DeployEffect + ", AttackEffect=" + AttackEffect + ", HitEffect=" + HitEffect + ", IsFlying=" + IsFlying + ", AirTargets=" + AirTargets + ", GroundTargets=" + GroundTargets + ", AttackCount=" + AttackCount + ", DieEffect=" + DieEffect + ", Animation=" + Animation + "]";
		}
	}
}
