/*
 * Holds seven flat record types and seven list wrappers that move game data to and from the
 * B2Serial binary form. Each record's writeObject emits its fields one at a time through
 * B2Serial's typed writers, and its readObject pulls them back with the matching readers in the
 * identical order, so the layout is nothing but the field sequence. Each wrapper holds an
 * ArrayList of one record type and hands the whole list to writeList, or to readList along with
 * that record's shared _G instance. The static readInstance overloads accept a byte array, a
 * Stream or a B2Input, all funnel into the B2Input overload, and return a freshly filled object.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;
namespace Database
{
	/// <summary>
	/// Seven-field record. Neither writeObject nor readObject passes field names, so the two call
	/// sequences must match position by position.
	/// </summary>
	public class Npc : B2Serial
	{
		/// <summary>
		/// Per-class constant; every class in this file carries a different value.
		/// </summary>
		public const int _CID = 78529;
	
		public int ID;
		/// <summary>
		/// Starts empty rather than null, so a new Npc that is written or printed before readObject
		/// runs has no null text fields; the other string fields in this file follow the same rule.
		/// </summary>
		public String TID = string.Empty;
		public int ExpLevel;
		public String LevelFile = string.Empty;
		public int Gold;
		public int Elixir;
		public bool AlwaysUnlocked;
		public Npc () {
		}
		/// <summary>
		/// Shared instance built when the type is initialized; Npcs.readObject passes it to
		/// readList as the element argument for Npc lists.
		/// </summary>
		public static Npc _G = new Npc ();
		
		/// <summary>
		/// Writes in the order ID, TID, ExpLevel, LevelFile, Gold, Elixir, AlwaysUnlocked. Swapping
		/// the Gold and Elixir calls here without the same swap in readObject would still read
		/// without error, since both are ints, but a record written with Gold 100 and Elixir 20
		/// would come back with Gold 20 and Elixir 100.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeInt (_out, ID);
			B2Serial.writeString (_out, TID);
			B2Serial.writeInt (_out, ExpLevel);
			B2Serial.writeString (_out, LevelFile);
			B2Serial.writeInt (_out, Gold);
			B2Serial.writeInt (_out, Elixir);
			B2Serial.writeBool (_out, AlwaysUnlocked);
		}
		
		/// <summary>
		/// Mirrors writeObject step for step and assigns every field, so a reused instance keeps no
		/// stale values from an earlier read.
		/// </summary>
		public override void readObject (B2Input _in) {
			ID = B2Serial.readInt (_in);
			TID = B2Serial.readString (_in);
			ExpLevel = B2Serial.readInt (_in);
			LevelFile = B2Serial.readString (_in);
			Gold = B2Serial.readInt (_in);
			Elixir = B2Serial.readInt (_in);
			AlwaysUnlocked = B2Serial.readBool (_in);
		}
		
		/// <summary>
		/// Wraps the bytes in a B2Input and defers to the B2Input overload.
		/// </summary>
		public static Npc readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Takes the same route for a Stream; the stream is only wrapped here, and the reading
		/// happens in readObject.
		/// </summary>
		public static Npc readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Builds a new Npc and fills it through readObject, so each call returns a distinct object
		/// and _G is left untouched.
		/// </summary>
		public static Npc readInstance (B2Input _in) {
			Npc _out = new Npc ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Lists all seven fields in write order. For example, ID 5, an empty TID and
		/// AlwaysUnlocked false give "Npc[ID=5, TID=, ..., AlwaysUnlocked=False]", because bool
		/// prints as True or False.
		/// </summary>
		public override string ToString () {
			return "Npc[" 
				+ "ID=" + ID + ", "
				+ "TID=" + TID + ", "
				+ "ExpLevel=" + ExpLevel + ", "
				+ "LevelFile=" + LevelFile + ", "
				+ "Gold=" + Gold + ", "
				+ "Elixir=" + Elixir + ", "
				+ "AlwaysUnlocked=" + AlwaysUnlocked + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// List wrapper for Npc records; datas is its only serialized state.
	/// </summary>
	public class Npcs : B2Serial
	{
		public const int _CID = 2434514;
	
		/// <summary>
		/// Null after construction until readObject runs or a caller assigns it; writeObject passes
		/// whatever is here straight to writeList.
		/// </summary>
		public ArrayList datas;
		public Npcs () {
		}
		public static Npcs _G = new Npcs ();
		
		/// <summary>
		/// Writes only datas. Any count or framing comes from writeList, not from this method.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeList (_out, datas);
		}
		
		/// <summary>
		/// Replaces datas with the list readList returns. The element kind comes from the Npc._G
		/// argument, not from anything checked in this method, so the bytes must come from a list
		/// of Npc records.
		/// </summary>
		public override void readObject (B2Input _in) {
			datas = B2Serial.readList (_in, Npc._G);
		}
		
		public static Npcs readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static Npcs readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Same pattern as the record types: a new wrapper, filled by readObject, is returned on
		/// each call.
		/// </summary>
		public static Npcs readInstance (B2Input _in) {
			Npcs _out = new Npcs ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// datas goes through ArrayList.ToString, which prints the type name rather than the
		/// elements; a null datas adds nothing to the concatenation, giving "Npcs[datas=]".
		/// </summary>
		public override string ToString () {
			return "Npcs[" 
				+ "datas=" + datas + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// Twenty-field record whose ints, strings and single bool interleave. The call order, not the
	/// field types, decides where each value sits, so an int written where readObject expects a
	/// string puts the reads and writes out of line.
	/// </summary>
	public class Obstacle : B2Serial
	{
		public const int _CID = 426579631;
	
		public int ID;
		public String Name = string.Empty;
		public String TID = string.Empty;
		public String SWF = string.Empty;
		public String ExportName = string.Empty;
		public String ExportNameBase = string.Empty;
		public String ExportNameBaseNpc = string.Empty;
		public int ClearTimeSeconds;
		public int Width;
		public int Height;
		public String Resource = string.Empty;
		public bool Passable;
		public String ClearResource = string.Empty;
		public int ClearCost;
		public String LootResource = string.Empty;
		public int LootCount;
		public String ClearEffect = string.Empty;
		public String PickUpEffect = string.Empty;
		public int RespawnWeight;
		public int Renascence;
		public Obstacle () {
		}
		/// <summary>
		/// Element argument for Obstacles.readObject.
		/// </summary>
		public static Obstacle _G = new Obstacle ();
		
		/// <summary>
		/// Order is ID, six strings from Name to ExportNameBaseNpc, three ints, Resource, the
		/// Passable bool, then alternating string and int pairs, two effect strings and two
		/// trailing ints. Any new field has to be added at the same position in readObject.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeInt (_out, ID);
			B2Serial.writeString (_out, Name);
			B2Serial.writeString (_out, TID);
			B2Serial.writeString (_out, SWF);
			B2Serial.writeString (_out, ExportName);
			B2Serial.writeString (_out, ExportNameBase);
			B2Serial.writeString (_out, ExportNameBaseNpc);
			B2Serial.writeInt (_out, ClearTimeSeconds);
			B2Serial.writeInt (_out, Width);
			B2Serial.writeInt (_out, Height);
			B2Serial.writeString (_out, Resource);
			B2Serial.writeBool (_out, Passable);
			B2Serial.writeString (_out, ClearResource);
			B2Serial.writeInt (_out, ClearCost);
			B2Serial.writeString (_out, LootResource);
			B2Serial.writeInt (_out, LootCount);
			B2Serial.writeString (_out, ClearEffect);
			B2Serial.writeString (_out, PickUpEffect);
			B2Serial.writeInt (_out, RespawnWeight);
			B2Serial.writeInt (_out, Renascence);
		}
		
		/// <summary>
		/// Mirrors writeObject exactly; Width and Height are read back as plain ints with no range
		/// check here.
		/// </summary>
		public override void readObject (B2Input _in) {
			ID = B2Serial.readInt (_in);
			Name = B2Serial.readString (_in);
			TID = B2Serial.readString (_in);
			SWF = B2Serial.readString (_in);
			ExportName = B2Serial.readString (_in);
			ExportNameBase = B2Serial.readString (_in);
			ExportNameBaseNpc = B2Serial.readString (_in);
			ClearTimeSeconds = B2Serial.readInt (_in);
			Width = B2Serial.readInt (_in);
			Height = B2Serial.readInt (_in);
			Resource = B2Serial.readString (_in);
			Passable = B2Serial.readBool (_in);
			ClearResource = B2Serial.readString (_in);
			ClearCost = B2Serial.readInt (_in);
			LootResource = B2Serial.readString (_in);
			LootCount = B2Serial.readInt (_in);
			ClearEffect = B2Serial.readString (_in);
			PickUpEffect = B2Serial.readString (_in);
			RespawnWeight = B2Serial.readInt (_in);
			Renascence = B2Serial.readInt (_in);
		}
		
		/// <summary>
		/// Wraps the bytes and defers to the B2Input overload.
		/// </summary>
		public static Obstacle readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Wraps the stream and defers to the B2Input overload.
		/// </summary>
		public static Obstacle readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Each call returns a new Obstacle; _G is not reused.
		/// </summary>
		public static Obstacle readInstance (B2Input _in) {
			Obstacle _out = new Obstacle ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Prints all twenty fields in write order, with bool Passable shown as True or False and
		/// empty strings as nothing after the equals sign.
		/// </summary>
		public override string ToString () {
			return "Obstacle[" 
				+ "ID=" + ID + ", "
				+ "Name=" + Name + ", "
				+ "TID=" + TID + ", "
				+ "SWF=" + SWF + ", "
				+ "ExportName=" + ExportName + ", "
				+ "ExportNameBase=" + ExportNameBase + ", "
				+ "ExportNameBaseNpc=" + ExportNameBaseNpc + ", "
				+ "ClearTimeSeconds=" + ClearTimeSeconds + ", "
				+ "Width=" + Width + ", "
				+ "Height=" + Height + ", "
				+ "Resource=" + Resource + ", "
				+ "Passable=" + Passable + ", "
				+ "ClearResource=" + ClearResource + ", "
				+ "ClearCost=" + ClearCost + ", "
				+ "LootResource=" + LootResource + ", "
				+ "LootCount=" + LootCount + ", "
				+ "ClearEffect=" + ClearEffect + ", "
				+ "PickUpEffect=" + PickUpEffect + ", "
				+ "RespawnWeight=" + RespawnWeight + ", "
				+ "Renascence=" + Renascence + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// List wrapper for Obstacle records, built the same way as Npcs.
	/// </summary>
	public class Obstacles : B2Serial
	{
		public const int _CID = 339066788;
	
		/// <summary>
		/// Null until read or assigned.
		/// </summary>
		public ArrayList datas;
		public Obstacles () {
		}
		public static Obstacles _G = new Obstacles ();
		
		/// <summary>
		/// Writes the list without an element argument; the read side has to supply it.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeList (_out, datas);
		}
		
		/// <summary>
		/// Obstacle._G fixes the element kind, so the bytes must come from a list of Obstacle
		/// records.
		/// </summary>
		public override void readObject (B2Input _in) {
			datas = B2Serial.readList (_in, Obstacle._G);
		}
		
		public static Obstacles readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static Obstacles readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new wrapper with datas filled by readObject.
		/// </summary>
		public static Obstacles readInstance (B2Input _in) {
			Obstacles _out = new Obstacles ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Shows the ArrayList type name, not the obstacles; an empty result after "datas=" means
		/// datas is null.
		/// </summary>
		public override string ToString () {
			return "Obstacles[" 
				+ "datas=" + datas + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// Twenty-eight-field record: ID, Name, nineteen ints, two strings and five bools, in that
	/// order.
	/// </summary>
	public class ParticleEmitter : B2Serial
	{
		public const int _CID = 1902664168;
	
		public int ID;
		public String Name = string.Empty;
		public int ParticleCount;
		public int EmissionTime;
		/// <summary>
		/// The Min and Max pairs here are copied exactly as stored; nothing in this class checks
		/// that a Min value does not exceed its Max.
		/// </summary>
		public int MinLife;
		public int MaxLife;
		public int MinHorizAngle;
		public int MaxHorizAngle;
		public int MinVertAngle;
		public int MaxVertAngle;
		public int MinSpeed;
		public int MaxSpeed;
		public int StartZ;
		public int Gravity;
		public int Inertia;
		public int StartScale;
		public int EndScale;
		public int MinRotate;
		public int MaxRotate;
		public int FadeOutTime;
		public int StartRadius;
		public String ParticleSwf = string.Empty;
		public String ParticleExportName = string.Empty;
		public bool ScaleTimeline;
		public bool OrientToMovement;
		public bool OrientToParent;
		public bool BounceFromGround;
		public bool AdditiveBlend;
		public ParticleEmitter () {
		}
		public static ParticleEmitter _G = new ParticleEmitter ();
		
		/// <summary>
		/// The nineteen consecutive ints run from ParticleCount to StartRadius. Since they share a
		/// type, dropping or moving one of them here would not stop reading, but it would shift
		/// each later int into its neighbour's field.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeInt (_out, ID);
			B2Serial.writeString (_out, Name);
			B2Serial.writeInt (_out, ParticleCount);
			B2Serial.writeInt (_out, EmissionTime);
			B2Serial.writeInt (_out, MinLife);
			B2Serial.writeInt (_out, MaxLife);
			B2Serial.writeInt (_out, MinHorizAngle);
			B2Serial.writeInt (_out, MaxHorizAngle);
			B2Serial.writeInt (_out, MinVertAngle);
			B2Serial.writeInt (_out, MaxVertAngle);
			B2Serial.writeInt (_out, MinSpeed);
			B2Serial.writeInt (_out, MaxSpeed);
			B2Serial.writeInt (_out, StartZ);
			B2Serial.writeInt (_out, Gravity);
			B2Serial.writeInt (_out, Inertia);
			B2Serial.writeInt (_out, StartScale);
			B2Serial.writeInt (_out, EndScale);
			B2Serial.writeInt (_out, MinRotate);
			B2Serial.writeInt (_out, MaxRotate);
			B2Serial.writeInt (_out, FadeOutTime);
			B2Serial.writeInt (_out, StartRadius);
			B2Serial.writeString (_out, ParticleSwf);
			B2Serial.writeString (_out, ParticleExportName);
			B2Serial.writeBool (_out, ScaleTimeline);
			B2Serial.writeBool (_out, OrientToMovement);
			B2Serial.writeBool (_out, OrientToParent);
			B2Serial.writeBool (_out, BounceFromGround);
			B2Serial.writeBool (_out, AdditiveBlend);
		}
		
		/// <summary>
		/// Reads in the same sequence as writeObject, ending with the five bools from ScaleTimeline
		/// to AdditiveBlend.
		/// </summary>
		public override void readObject (B2Input _in) {
			ID = B2Serial.readInt (_in);
			Name = B2Serial.readString (_in);
			ParticleCount = B2Serial.readInt (_in);
			EmissionTime = B2Serial.readInt (_in);
			MinLife = B2Serial.readInt (_in);
			MaxLife = B2Serial.readInt (_in);
			MinHorizAngle = B2Serial.readInt (_in);
			MaxHorizAngle = B2Serial.readInt (_in);
			MinVertAngle = B2Serial.readInt (_in);
			MaxVertAngle = B2Serial.readInt (_in);
			MinSpeed = B2Serial.readInt (_in);
			MaxSpeed = B2Serial.readInt (_in);
			StartZ = B2Serial.readInt (_in);
			Gravity = B2Serial.readInt (_in);
			Inertia = B2Serial.readInt (_in);
			StartScale = B2Serial.readInt (_in);
			EndScale = B2Serial.readInt (_in);
			MinRotate = B2Serial.readInt (_in);
			MaxRotate = B2Serial.readInt (_in);
			FadeOutTime = B2Serial.readInt (_in);
			StartRadius = B2Serial.readInt (_in);
			ParticleSwf = B2Serial.readString (_in);
			ParticleExportName = B2Serial.readString (_in);
			ScaleTimeline = B2Serial.readBool (_in);
			OrientToMovement = B2Serial.readBool (_in);
			OrientToParent = B2Serial.readBool (_in);
			BounceFromGround = B2Serial.readBool (_in);
			AdditiveBlend = B2Serial.readBool (_in);
		}
		
		/// <summary>
		/// Wraps the bytes and defers to the B2Input overload.
		/// </summary>
		public static ParticleEmitter readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Wraps the stream and defers to the B2Input overload.
		/// </summary>
		public static ParticleEmitter readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Builds and fills a fresh ParticleEmitter on each call.
		/// </summary>
		public static ParticleEmitter readInstance (B2Input _in) {
			ParticleEmitter _out = new ParticleEmitter ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Prints all twenty-eight fields in write order; handy for comparing two records, since
		/// equal output means equal field values.
		/// </summary>
		public override string ToString () {
			return "ParticleEmitter[" 
				+ "ID=" + ID + ", "
				+ "Name=" + Name + ", "
				+ "ParticleCount=" + ParticleCount + ", "
				+ "EmissionTime=" + EmissionTime + ", "
				+ "MinLife=" + MinLife + ", "
				+ "MaxLife=" + MaxLife + ", "
				+ "MinHorizAngle=" + MinHorizAngle + ", "
				+ "MaxHorizAngle=" + MaxHorizAngle + ", "
				+ "MinVertAngle=" + MinVertAngle + ", "
				+ "MaxVertAngle=" + MaxVertAngle + ", "
				+ "MinSpeed=" + MinSpeed + ", "
				+ "MaxSpeed=" + MaxSpeed + ", "
				+ "StartZ=" + StartZ + ", "
				+ "Gravity=" + Gravity + ", "
				+ "Inertia=" + Inertia + ", "
				+ "StartScale=" + StartScale + ", "
				+ "EndScale=" + EndScale + ", "
				+ "MinRotate=" + MinRotate + ", "
				+ "MaxRotate=" + MaxRotate + ", "
				+ "FadeOutTime=" + FadeOutTime + ", "
				+ "StartRadius=" + StartRadius + ", "
				+ "ParticleSwf=" + ParticleSwf + ", "
				+ "ParticleExportName=" + ParticleExportName + ", "
				+ "ScaleTimeline=" + ScaleTimeline + ", "
				+ "OrientToMovement=" + OrientToMovement + ", "
				+ "OrientToParent=" + OrientToParent + ", "
				+ "BounceFromGround=" + BounceFromGround + ", "
				+ "AdditiveBlend=" + AdditiveBlend + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// List wrapper for ParticleEmitter records.
	/// </summary>
	public class ParticleEmitters : B2Serial
	{
		public const int _CID = -1146952821;
	
		/// <summary>
		/// Null until read or assigned.
		/// </summary>
		public ArrayList datas;
		public ParticleEmitters () {
		}
		public static ParticleEmitters _G = new ParticleEmitters ();
		
		/// <summary>
		/// Writes only datas through writeList.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeList (_out, datas);
		}
		
		/// <summary>
		/// ParticleEmitter._G fixes the element kind, so the bytes must come from a list of
		/// ParticleEmitter records.
		/// </summary>
		public override void readObject (B2Input _in) {
			datas = B2Serial.readList (_in, ParticleEmitter._G);
		}
		
		public static ParticleEmitters readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static ParticleEmitters readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new wrapper filled by readObject.
		/// </summary>
		public static ParticleEmitters readInstance (B2Input _in) {
			ParticleEmitters _out = new ParticleEmitters ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Prints the ArrayList type name, or nothing after "datas=" when datas is null.
		/// </summary>
		public override string ToString () {
			return "ParticleEmitters[" 
				+ "datas=" + datas + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// Twelve-field record: ID, four strings, three ints, a bool, two strings and a final bool.
	/// </summary>
	public class Projectile : B2Serial
	{
		public const int _CID = 23504393;
	
		public int ID;
		public String Name = string.Empty;
		public String SWF = string.Empty;
		public String ExportName = string.Empty;
		/// <summary>
		/// Inside this class the simple name ParticleEmitter resolves to this string field, so code
		/// here that needs the ParticleEmitter type must write Database.ParticleEmitter.
		/// </summary>
		public String ParticleEmitter = string.Empty;
		public int Speed;
		public int StartHeight;
		public int StartOffset;
		public bool IsBallistic;
		public String ShadowSWF = string.Empty;
		public String ShadowExportName = string.Empty;
		public bool RandomHitPosition;
		public Projectile () {
		}
		public static Projectile _G = new Projectile ();
		
		/// <summary>
		/// IsBallistic sits between the ints and the shadow strings and RandomHitPosition comes
		/// last; readObject has to keep both bools in those positions.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeInt (_out, ID);
			B2Serial.writeString (_out, Name);
			B2Serial.writeString (_out, SWF);
			B2Serial.writeString (_out, ExportName);
			B2Serial.writeString (_out, ParticleEmitter);
			B2Serial.writeInt (_out, Speed);
			B2Serial.writeInt (_out, StartHeight);
			B2Serial.writeInt (_out, StartOffset);
			B2Serial.writeBool (_out, IsBallistic);
			B2Serial.writeString (_out, ShadowSWF);
			B2Serial.writeString (_out, ShadowExportName);
			B2Serial.writeBool (_out, RandomHitPosition);
		}
		
		/// <summary>
		/// Mirrors writeObject; the ParticleEmitter string is read as plain text and is not
		/// resolved to a ParticleEmitter record here.
		/// </summary>
		public override void readObject (B2Input _in) {
			ID = B2Serial.readInt (_in);
			Name = B2Serial.readString (_in);
			SWF = B2Serial.readString (_in);
			ExportName = B2Serial.readString (_in);
			ParticleEmitter = B2Serial.readString (_in);
			Speed = B2Serial.readInt (_in);
			StartHeight = B2Serial.readInt (_in);
			StartOffset = B2Serial.readInt (_in);
			IsBallistic = B2Serial.readBool (_in);
			ShadowSWF = B2Serial.readString (_in);
			ShadowExportName = B2Serial.readString (_in);
			RandomHitPosition = B2Serial.readBool (_in);
		}
		
		/// <summary>
		/// Wraps the bytes and defers to the B2Input overload.
		/// </summary>
		public static Projectile readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Wraps the stream and defers to the B2Input overload.
		/// </summary>
		public static Projectile readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new Projectile on each call.
		/// </summary>
		public static Projectile readInstance (B2Input _in) {
			Projectile _out = new Projectile ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Lists all twelve fields in write order.
		/// </summary>
		public override string ToString () {
			return "Projectile[" 
				+ "ID=" + ID + ", "
				+ "Name=" + Name + ", "
				+ "SWF=" + SWF + ", "
				+ "ExportName=" + ExportName + ", "
				+ "ParticleEmitter=" + ParticleEmitter + ", "
				+ "Speed=" + Speed + ", "
				+ "StartHeight=" + StartHeight + ", "
				+ "StartOffset=" + StartOffset + ", "
				+ "IsBallistic=" + IsBallistic + ", "
				+ "ShadowSWF=" + ShadowSWF + ", "
				+ "ShadowExportName=" + ShadowExportName + ", "
				+ "RandomHitPosition=" + RandomHitPosition + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// List wrapper for Projectile records.
	/// </summary>
	public class Projectiles : B2Serial
	{
		public const int _CID = 728636298;
	
		/// <summary>
		/// Null until read or assigned.
		/// </summary>
		public ArrayList datas;
		public Projectiles () {
		}
		public static Projectiles _G = new Projectiles ();
		
		/// <summary>
		/// Writes only datas.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeList (_out, datas);
		}
		
		/// <summary>
		/// Projectile._G fixes the element kind, so the bytes must come from a list of Projectile
		/// records.
		/// </summary>
		public override void readObject (B2Input _in) {
			datas = B2Serial.readList (_in, Projectile._G);
		}
		
		public static Projectiles readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static Projectiles readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new wrapper filled by readObject.
		/// </summary>
		public static Projectiles readInstance (B2Input _in) {
			Projectiles _out = new Projectiles ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Prints the ArrayList type name, not the projectiles.
		/// </summary>
		public override string ToString () {
			return "Projectiles[" 
				+ "datas=" + datas + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// Fourteen-field record: ID, six strings, the PremiumCurrency bool, two more strings and four
	/// ints.
	/// </summary>
	public class Resource : B2Serial
	{
		public const int _CID = -276420562;
	
		public int ID;
		public String Name = string.Empty;
		public String TID = string.Empty;
		public String SWF = string.Empty;
		public String CollectEffect = string.Empty;
		public String ResourceIconExportName = string.Empty;
		public String StealEffect = string.Empty;
		public bool PremiumCurrency;
		public String HudInstanceName = string.Empty;
		public String CapFullTID = string.Empty;
		/// <summary>
		/// The three Text ints are stored as full ints; no range is enforced on them here.
		/// </summary>
		public int TextRed;
		public int TextGreen;
		public int TextBlue;
		public int CombinedResourceStorageMaxLoot;
		public Resource () {
		}
		public static Resource _G = new Resource ();
		
		/// <summary>
		/// PremiumCurrency is the only bool and falls between StealEffect and HudInstanceName.
		/// Moving it on one side only would make each side read a bool where the other has a
		/// string.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeInt (_out, ID);
			B2Serial.writeString (_out, Name);
			B2Serial.writeString (_out, TID);
			B2Serial.writeString (_out, SWF);
			B2Serial.writeString (_out, CollectEffect);
			B2Serial.writeString (_out, ResourceIconExportName);
			B2Serial.writeString (_out, StealEffect);
			B2Serial.writeBool (_out, PremiumCurrency);
			B2Serial.writeString (_out, HudInstanceName);
			B2Serial.writeString (_out, CapFullTID);
			B2Serial.writeInt (_out, TextRed);
			B2Serial.writeInt (_out, TextGreen);
			B2Serial.writeInt (_out, TextBlue);
			B2Serial.writeInt (_out, CombinedResourceStorageMaxLoot);
		}
		
		/// <summary>
		/// Reads in the same sequence as writeObject, ending with the four ints.
		/// </summary>
		public override void readObject (B2Input _in) {
			ID = B2Serial.readInt (_in);
			Name = B2Serial.readString (_in);
			TID = B2Serial.readString (_in);
			SWF = B2Serial.readString (_in);
			CollectEffect = B2Serial.readString (_in);
			ResourceIconExportName = B2Serial.readString (_in);
			StealEffect = B2Serial.readString (_in);
			PremiumCurrency = B2Serial.readBool (_in);
			HudInstanceName = B2Serial.readString (_in);
			CapFullTID = B2Serial.readString (_in);
			TextRed = B2Serial.readInt (_in);
			TextGreen = B2Serial.readInt (_in);
			TextBlue = B2Serial.readInt (_in);
			CombinedResourceStorageMaxLoot = B2Serial.readInt (_in);
		}
		
		/// <summary>
		/// Wraps the bytes and defers to the B2Input overload.
		/// </summary>
		public static Resource readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Wraps the stream and defers to the B2Input overload.
		/// </summary>
		public static Resource readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new Resource on each call.
		/// </summary>
		public static Resource readInstance (B2Input _in) {
			Resource _out = new Resource ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Prints all fourteen fields in write order.
		/// </summary>
		public override string ToString () {
			return "Resource[" 
				+ "ID=" + ID + ", "
				+ "Name=" + Name + ", "
				+ "TID=" + TID + ", "
				+ "SWF=" + SWF + ", "
				+ "CollectEffect=" + CollectEffect + ", "
				+ "ResourceIconExportName=" + ResourceIconExportName + ", "
				+ "StealEffect=" + StealEffect + ", "
				+ "PremiumCurrency=" + PremiumCurrency + ", "
				+ "HudInstanceName=" + HudInstanceName + ", "
				+ "CapFullTID=" + CapFullTID + ", "
				+ "TextRed=" + TextRed + ", "
				+ "TextGreen=" + TextGreen + ", "
				+ "TextBlue=" + TextBlue + ", "
				+ "CombinedResourceStorageMaxLoot=" + CombinedResourceStorageMaxLoot + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// Seven-field record: ID, three strings, one int and two icon strings.
	/// </summary>
	public class ResourcePack : B2Serial
	{
		public const int _CID = -220186777;
	
		public int ID;
		public String Name = string.Empty;
		public String TID = string.Empty;
		/// <summary>
		/// Plain text; nothing in this class links it to a Resource record.
		/// </summary>
		public String Resource = string.Empty;
		/// <summary>
		/// Copied as a raw int; nothing here limits it to a percentage range.
		/// </summary>
		public int CapacityPercentage;
		public String IconSWF = string.Empty;
		public String IconExportName = string.Empty;
		public ResourcePack () {
		}
		public static ResourcePack _G = new ResourcePack ();
		
		/// <summary>
		/// The single int sits between Resource and IconSWF, and readObject has to keep it there.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeInt (_out, ID);
			B2Serial.writeString (_out, Name);
			B2Serial.writeString (_out, TID);
			B2Serial.writeString (_out, Resource);
			B2Serial.writeInt (_out, CapacityPercentage);
			B2Serial.writeString (_out, IconSWF);
			B2Serial.writeString (_out, IconExportName);
		}
		
		/// <summary>
		/// Mirrors writeObject step for step.
		/// </summary>
		public override void readObject (B2Input _in) {
			ID = B2Serial.readInt (_in);
			Name = B2Serial.readString (_in);
			TID = B2Serial.readString (_in);
			Resource = B2Serial.readString (_in);
			CapacityPercentage = B2Serial.readInt (_in);
			IconSWF = B2Serial.readString (_in);
			IconExportName = B2Serial.readString (_in);
		}
		
		/// <summary>
		/// Wraps the bytes and defers to the B2Input overload.
		/// </summary>
		public static ResourcePack readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Wraps the stream and defers to the B2Input overload.
		/// </summary>
		public static ResourcePack readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new ResourcePack on each call.
		/// </summary>
		public static ResourcePack readInstance (B2Input _in) {
			ResourcePack _out = new ResourcePack ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Lists all seven fields in write order.
		/// </summary>
		public override string ToString () {
			return "ResourcePack[" 
				+ "ID=" + ID + ", "
				+ "Name=" + Name + ", "
				+ "TID=" + TID + ", "
				+ "Resource=" + Resource + ", "
				+ "CapacityPercentage=" + CapacityPercentage + ", "
				+ "IconSWF=" + IconSWF + ", "
				+ "IconExportName=" + IconExportName + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// List wrapper for ResourcePack records.
	/// </summary>
	public class ResourcePacks : B2Serial
	{
		public const int _CID = 1764144620;
	
		/// <summary>
		/// Null until read or assigned.
		/// </summary>
		public ArrayList datas;
		public ResourcePacks () {
		}
		public static ResourcePacks _G = new ResourcePacks ();
		
		/// <summary>
		/// Writes only datas.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeList (_out, datas);
		}
		
		/// <summary>
		/// ResourcePack._G fixes the element kind, so the bytes must come from a list of
		/// ResourcePack records.
		/// </summary>
		public override void readObject (B2Input _in) {
			datas = B2Serial.readList (_in, ResourcePack._G);
		}
		
		public static ResourcePacks readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static ResourcePacks readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new wrapper filled by readObject.
		/// </summary>
		public static ResourcePacks readInstance (B2Input _in) {
			ResourcePacks _out = new ResourcePacks ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Prints the ArrayList type name, not the packs.
		/// </summary>
		public override string ToString () {
			return "ResourcePacks[" 
				+ "datas=" + datas + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// List wrapper for Resource records, not ResourcePack records, despite the similar names.
	/// </summary>
	public class Resources : B2Serial
	{
		public const int _CID = 20897285;
	
		/// <summary>
		/// Null until read or assigned.
		/// </summary>
		public ArrayList datas;
		public Resources () {
		}
		public static Resources _G = new Resources ();
		
		/// <summary>
		/// Writes only datas.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeList (_out, datas);
		}
		
		/// <summary>
		/// Resource._G fixes the element kind, so a ResourcePacks byte stream read here would be
		/// decoded with the Resource field order.
		/// </summary>
		public override void readObject (B2Input _in) {
			datas = B2Serial.readList (_in, Resource._G);
		}
		
		public static Resources readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static Resources readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new wrapper filled by readObject.
		/// </summary>
		public static Resources readInstance (B2Input _in) {
			Resources _out = new Resources ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Prints the ArrayList type name, not the resources.
		/// </summary>
		public override string ToString () {
			return "Resources[" 
				+ "datas=" + datas + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// Nine-field record: ID, three strings, two ints, two icon strings and a final int.
	/// </summary>
	public class Shield : B2Serial
	{
		public const int _CID = -1819473015;
	
		public int ID;
		public String Name = string.Empty;
		public String TID = string.Empty;
		public String InfoTID = string.Empty;
		/// <summary>
		/// TimeH and CooldownS are plain ints; no unit conversion or range check happens in this
		/// class.
		/// </summary>
		public int TimeH;
		public int Diamonds;
		public String IconSWF = string.Empty;
		public String IconExportName = string.Empty;
		public int CooldownS;
		public Shield () {
		}
		public static Shield _G = new Shield ();
		
		/// <summary>
		/// TimeH and Diamonds are written back to back after InfoTID, and CooldownS comes last;
		/// readObject follows the same positions.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeInt (_out, ID);
			B2Serial.writeString (_out, Name);
			B2Serial.writeString (_out, TID);
			B2Serial.writeString (_out, InfoTID);
			B2Serial.writeInt (_out, TimeH);
			B2Serial.writeInt (_out, Diamonds);
			B2Serial.writeString (_out, IconSWF);
			B2Serial.writeString (_out, IconExportName);
			B2Serial.writeInt (_out, CooldownS);
		}
		
		/// <summary>
		/// Mirrors writeObject step for step.
		/// </summary>
		public override void readObject (B2Input _in) {
			ID = B2Serial.readInt (_in);
			Name = B2Serial.readString (_in);
			TID = B2Serial.readString (_in);
			InfoTID = B2Serial.readString (_in);
			TimeH = B2Serial.readInt (_in);
			Diamonds = B2Serial.readInt (_in);
			IconSWF = B2Serial.readString (_in);
			IconExportName = B2Serial.readString (_in);
			CooldownS = B2Serial.readInt (_in);
		}
		
		/// <summary>
		/// Wraps the bytes and defers to the B2Input overload.
		/// </summary>
		public static Shield readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Wraps the stream and defers to the B2Input overload.
		/// </summary>
		public static Shield readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new Shield on each call.
		/// </summary>
		public static Shield readInstance (B2Input _in) {
			Shield _out = new Shield ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Lists all nine fields in write order.
		/// </summary>
		public override string ToString () {
			return "Shield[" 
				+ "ID=" + ID + ", "
				+ "Name=" + Name + ", "
				+ "TID=" + TID + ", "
				+ "InfoTID=" + InfoTID + ", "
				+ "TimeH=" + TimeH + ", "
				+ "Diamonds=" + Diamonds + ", "
				+ "IconSWF=" + IconSWF + ", "
				+ "IconExportName=" + IconExportName + ", "
				+ "CooldownS=" + CooldownS + "]";
		}
	}
}
namespace Database
{
	/// <summary>
	/// List wrapper for Shield records.
	/// </summary>
	public class Shields : B2Serial
	{
		public const int _CID = -569088502;
	
		/// <summary>
		/// Null until read or assigned.
		/// </summary>
		public ArrayList datas;
		public Shields () {
		}
		public static Shields _G = new Shields ();
		
		/// <summary>
		/// Writes only datas.
		/// </summary>
		public override void writeObject (B2Output _out) {
			B2Serial.writeList (_out, datas);
		}
		
		/// <summary>
		/// Shield._G fixes the element kind, so the bytes must come from a list of Shield records.
		/// </summary>
		public override void readObject (B2Input _in) {
			datas = B2Serial.readList (_in, Shield._G);
		}
		
		public static Shields readInstance (byte[] _in) {
			return readInstance (new B2Input (_in));
		}
		
		public static Shields readInstance (Stream _in) {
			return readInstance (new B2Input (_in));
		}
		
		/// <summary>
		/// Returns a new wrapper filled by readObject.
		/// </summary>
		public static Shields readInstance (B2Input _in) {
			Shields _out = new Shields ();
			_out.readObject (_in);
			return _out;
		}
		
		/// <summary>
		/// Prints the ArrayList type name, or nothing after "datas=" when datas is null.
		/// </summary>
		public override string ToString () {
			return "Shields[" 
				+ "datas=" + datas + "]";
		}
	}
}
