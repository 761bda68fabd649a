/*
 * Holds one record of asset names, sound settings, pitch and volume values, flags and a count, and
 * moves it to and from B2 streams. writeObject and readObject walk the nineteen fields in one
 * fixed order. readInstance builds a fresh record and fills it through readObject.
 */
using System.IO;
using Toolkit;

namespace Database {
#region Effect
public class Effect:B2Serial {
	public const int _CID = 2072749489;
	public int ID;
	public string Name = string.Empty;
	public string SWF = string.Empty;
	public string ExportName = string.Empty;
	public string Sound = string.Empty;
	public int Volume;
	public int MinPitch;
	public int MaxPitch;
	public string ParticleEmitter = string.Empty;
	public int CameraShake;
	/// <summary>
	/// The bool fields use the base class's bool helpers rather than the int ones, so each field
	/// must keep its type on both the write and the read side.
	/// </summary>
	public bool AttachToParent;
	public bool Looping;
	public string IsoLayer = string.Empty;
	public bool Targeted;
	public string LowEndSound = string.Empty;
	public int LowEndVolume;
	public int LowEndMinPitch;
	public int LowEndMaxPitch;
	public int MaxCount;

	public Effect(){}

	public static Effect _G = new Effect();
	/// <summary>
	/// The layout is an int, four strings, three ints, a string, an int, two bools, a string, a
	/// bool, a string, then four ints. readObject must read the same sequence.
	/// </summary>
	public override void writeObject(B2Output _out){
		writeInt(_out, ID);
		writeString(_out, Name);
		writeString(_out, SWF);
		writeString(_out, ExportName);
		writeString(_out, Sound);
		writeInt(_out, Volume);
		writeInt(_out, MinPitch);
		writeInt(_out, MaxPitch);
		writeString(_out, ParticleEmitter);
		writeInt(_out, CameraShake);
		writeBool(_out, AttachToParent);
		writeBool(_out, Looping);
		writeString(_out, IsoLayer);
		writeBool(_out, Targeted);
		writeString(_out, LowEndSound);
		writeInt(_out, LowEndVolume);
		writeInt(_out, LowEndMinPitch);
		writeInt(_out, LowEndMaxPitch);
		writeInt(_out, MaxCount);
	}
	/// <summary>
	/// Any change to field order or type here must also be made in writeObject, or each later value
	/// decodes from the wrong position.
	/// </summary>
	public override void readObject(B2Input _in){
		ID = readInt(_in);
		Name = readString(_in);
		SWF = readString(_in);
		ExportName = readString(_in);
		Sound = readString(_in);
		Volume = readInt(_in);
		MinPitch = readInt(_in);
		MaxPitch = readInt(_in);
		ParticleEmitter = readString(_in);
		CameraShake = readInt(_in);
		AttachToParent = readBool(_in);
		Looping = readBool(_in);
		IsoLayer = readString(_in);
		Targeted = readBool(_in);
		LowEndSound = readString(_in);
		LowEndVolume = readInt(_in);
		LowEndMinPitch = readInt(_in);
		LowEndMaxPitch = readInt(_in);
		MaxCount = readInt(_in);
	}
	public static Effect readInstance(byte[] _in){
		return readInstance(new B2Input(_in));
	}
	/// <summary>
	/// Wraps the stream in a B2Input and defers to the B2Input overload, which makes a new Effect
	/// per call.
	/// </summary>
	public static Effect readInstance(Stream _in){
		return readInstance(new B2Input(_in));
	}
	public static Effect readInstance(B2Input _in){
		Effect a = new Effect();
		a.readObject(_in);
		return a;
	}

	//-------------- toString
	public string ToString(){
		return "Effect["
		+"ID="+ID
		+", Name="+Name
		+", SWF="+SWF
		+", ExportName="+ExportName
		+", Sound="+Sound
		+", Volume="+Volume
		+", MinPitch="+MinPitch
		+", MaxPitch="+MaxPitch
		+", ParticleEmitter="+ParticleEmitter
		+", CameraShake="+CameraShake
		+", AttachToParent="+AttachToParent
		+", Looping="+Looping
		+", IsoLayer="+IsoLayer
		+", Targeted="+Targeted
		+", LowEndSound="+LowEndSound
		+", LowEndVolume="+LowEndVolume
		+", LowEndMinPitch="+LowEndMinPitch
		+", LowEndMaxPitch="+LowEndMaxPitch
		+", MaxCount="+MaxCount
		+"]";
	}
}//class
#endregion
}//namespace
