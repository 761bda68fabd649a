/*
 * Holds a user record of 29 fields (13 ints, 10 longs, 3 strings and 3 bools) and carries them
 * through the Toolkit binary format in one fixed sequence; readInstance builds a new instance from
 * bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NUser : B2Serial
{
	public const int _CID = 74680633 ;

	public int id ;
	/// <summary>
	/// uuid, name and randomName start empty rather than null, so a new instance has all three
	/// strings set before writing.
	/// </summary>
	public string uuid = "" ;
	public string name = "" ;
	public int lvl ;
	public int exp ;
	public int gold ;
	public int elixir ;
	public int darkElixir ;
	public int diamond ;
	public int points ;
	public int language ;
	public bool music ;
	public bool soundEffect ;
	/// <summary>
	/// shield is a long, unlike the ints around it, so it goes through writeLong and readLong.
	/// </summary>
	public long shield ;
	public int lastAttackReportId ;
	public int guide ;
	public int maxBuildId ;
	public long systemTime ;
	public long lastBuildSpellDate ;
	public int lastNpcId ;
	public long previousLoginDate ;
	public long spellQuickenBeginDate ;
	public long spellQuickenEndDate ;
	public string randomName = "" ;
	public long lastMailId ;
	public bool isGM ;
	public long lastBuildObstaclesDate ;
	public long lastNeedHelpDate ;
	public long topAllianceTime ;

	public NUser ()
	{
	}

	public static NUser _G = new NUser ();

	/// <summary>
	/// The write order is the wire layout: after id come the two strings, then eight ints, then two
	/// bools, and from shield onward a mix of longs, ints, one string and one bool; readObject must
	/// match it exactly.
	/// </summary>
	public override void writeObject (B2Output _out)
	{
		writeInt (_out, id);
		writeString (_out, uuid) ;
		writeString (_out, name) ;
		writeInt (_out, lvl);
		writeInt (_out, exp);
		writeInt (_out, gold);
		writeInt (_out, elixir);
		writeInt (_out, darkElixir);
		writeInt (_out, diamond);
		writeInt (_out, points);
		writeInt (_out, language);
		writeBool (_out, music);
		writeBool (_out, soundEffect);
		// Widths alternate from here: a long, then three ints, then two longs; a field handled
		// with the wrong width shifts every field after it.
		writeLong (_out, shield);
		writeInt (_out, lastAttackReportId);
		writeInt (_out, guide);
		writeInt (_out, maxBuildId);
		writeLong (_out, systemTime);
		writeLong (_out, lastBuildSpellDate);
		writeInt (_out, lastNpcId);
		writeLong (_out, previousLoginDate);
		writeLong (_out, spellQuickenBeginDate);
		writeLong (_out, spellQuickenEndDate);
		writeString (_out, randomName) ;
		writeLong (_out, lastMailId);
		writeBool (_out, isGM);
		writeLong (_out, lastBuildObstaclesDate);
		writeLong (_out, lastNeedHelpDate);
		writeLong (_out, topAllianceTime);
	}
	/// <summary>
	/// Must read the 29 fields in writeObject's sequence and widths; a new field has to be added at
	/// the same point in both methods.
	/// </summary>
	public override void readObject (B2Input _in)
	{
		id = readInt (_in);
		uuid = readString (_in) ;
		name = readString (_in) ;
		lvl = readInt (_in);
		exp = readInt (_in);
		gold = readInt (_in);
		elixir = readInt (_in);
		darkElixir = readInt (_in);
		diamond = readInt (_in);
		points = readInt (_in);
		language = readInt (_in);
		music = readBool (_in);
		soundEffect = readBool (_in);
		shield = readLong (_in);
		lastAttackReportId = readInt (_in);
		guide = readInt (_in);
		maxBuildId = readInt (_in);
		systemTime = readLong (_in);
		lastBuildSpellDate = readLong (_in);
		lastNpcId = readInt (_in);
		previousLoginDate = readLong (_in);
		spellQuickenBeginDate = readLong (_in);
		spellQuickenEndDate = readLong (_in);
		// randomName is the only string after the first three fields, and it is read between
		// spellQuickenEndDate and lastMailId.
		randomName = readString (_in) ;
		lastMailId = readLong (_in);
		isGM = readBool (_in);
		lastBuildObstaclesDate = readLong (_in);
		lastNeedHelpDate = readLong (_in);
		// topAllianceTime is the last value on the wire; reading stops here with nothing read
		// after it.
		topAllianceTime = readLong (_in);
	}

	public static NUser readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NUser readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NUser readInstance (B2Input _in)
	{
		NUser q = new NUser ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NUser[id=" + id + ", uuid=" + uuid + ", name=" + name + ", lvl=" + lvl + ", exp=" + exp + ", gold=" + gold + ", elixir=" + elixir + ", darkElixir=" + darkElixir + ", diamond=" + diamond + ", points=" + points + ", language=" + language + ", music=" + music + ", soundEffect=" + soundEffect + ", shield=" + shield + ", lastAttackReportId=" + lastAttackReportId + ", guide=" + guide + ", maxBuildId=" + maxBuildId + ", systemTime=" + systemTime + ", lastBuildSpellDate=" + lastBuildSpellDate + ", lastNpcId=" + lastNpcId + ", previousLoginDate=" + previousLoginDate + ", spellQuickenBeginDate=" + spellQuickenBeginDate + ", spellQuickenEndDate=" + spellQuickenEndDate + ", randomName=" + randomName + ", lastMailId=" + lastMailId + ", isGM=" + isGM + ", lastBuildObstaclesDate=" + lastBuildObstaclesDate + ", lastNeedHelpDate=" + lastNeedHelpDate + ", topAllianceTime=" + topAllianceTime + "]" ;
	}
}
}
