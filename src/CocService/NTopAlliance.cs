/*
 * Holds an alliance entry made of an int id, a name and six more ints for the Toolkit binary
 * format; readInstance builds a new instance from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NTopAlliance : B2Serial
{
	public const int _CID = 1820447614 ;

	public int aid ;
	/// <summary>
	/// Starts empty rather than null, so a fresh instance has a name to write.
	/// </summary>
	public string name = "" ;
	public int top ;
	public int points ;
	public int yesterdayTop ;
	public int members ;
	public int maxMembers ;
	public int icon ;

	public NTopAlliance ()
	{
	}

	public static NTopAlliance _G = new NTopAlliance ();

	public override void writeObject (B2Output _out)
	{
		writeInt (_out, aid);
		writeString (_out, name) ;
		writeInt (_out, top);
		writeInt (_out, points);
		writeInt (_out, yesterdayTop);
		writeInt (_out, members);
		writeInt (_out, maxMembers);
		writeInt (_out, icon);
	}
	public override void readObject (B2Input _in)
	{
		aid = readInt (_in);
		// The name sits second, between aid and top; moving it in only one of the two methods
		// shifts every later field.
		name = readString (_in) ;
		top = readInt (_in);
		points = readInt (_in);
		yesterdayTop = readInt (_in);
		members = readInt (_in);
		maxMembers = readInt (_in);
		icon = readInt (_in);
	}

	public static NTopAlliance readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTopAlliance readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTopAlliance readInstance (B2Input _in)
	{
		NTopAlliance q = new NTopAlliance ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NTopAlliance[aid=" + aid + ", name=" + name + ", top=" + top + ", points=" + points + ", yesterdayTop=" + yesterdayTop + ", members=" + members + ", maxMembers=" + maxMembers + ", icon=" + icon + "]" ;
	}
}
}
