/*
 * Holds a user entry of ints and two strings for the Toolkit binary format; writeObject fixes the
 * field order and readObject must follow it, and readInstance builds a new instance from bytes, a
 * stream or a B2Input.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NTopUser : B2Serial
{
	public const int _CID = -974933358 ;

	public int uid ;
	/// <summary>
	/// Starts empty rather than null; allianceName below does the same.
	/// </summary>
	public string name = "" ;
	public int lvl ;
	public int top ;
	public int points ;
	public int yesterdayTop ;
	public int allianceId ;
	public string allianceName = "" ;
	public int icon ;

	public NTopUser ()
	{
	}

	public static NTopUser _G = new NTopUser ();

	public override void writeObject (B2Output _out)
	{
		writeInt (_out, uid);
		writeString (_out, name) ;
		writeInt (_out, lvl);
		writeInt (_out, top);
		writeInt (_out, points);
		writeInt (_out, yesterdayTop);
		writeInt (_out, allianceId);
		writeString (_out, allianceName) ;
		writeInt (_out, icon);
	}
	public override void readObject (B2Input _in)
	{
		uid = readInt (_in);
		name = readString (_in) ;
		lvl = readInt (_in);
		top = readInt (_in);
		points = readInt (_in);
		yesterdayTop = readInt (_in);
		allianceId = readInt (_in);
		// allianceName is read after allianceId and before icon; both strings must keep their
		// positions relative to the ints around them.
		allianceName = readString (_in) ;
		icon = readInt (_in);
	}

	public static NTopUser readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTopUser readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTopUser readInstance (B2Input _in)
	{
		NTopUser q = new NTopUser ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NTopUser[uid=" + uid + ", name=" + name + ", lvl=" + lvl + ", top=" + top + ", points=" + points + ", yesterdayTop=" + yesterdayTop + ", allianceId=" + allianceId + ", allianceName=" + allianceName + ", icon=" + icon + "]" ;
	}
}
}
