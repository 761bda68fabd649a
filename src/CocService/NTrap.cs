/*
 * Serializes a trap record of five ints, including x and y, to and from the Toolkit binary format;
 * readInstance builds a new instance from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NTrap : B2Serial
{
	public const int _CID = 74649755 ;

	public int id ;
	public int trapId ;
	public int uid ;
	public int x ;
	public int y ;

	public NTrap ()
	{
	}

	public static NTrap _G = new NTrap ();

	public override void writeObject (B2Output _out)
	{
		writeInt (_out, id);
		writeInt (_out, trapId);
		writeInt (_out, uid);
		writeInt (_out, x);
		writeInt (_out, y);
	}
	/// <summary>
	/// Reads id, trapId, uid, x, y in writeObject's order; swapping x and y in only one method
	/// would exchange those two values on decode.
	/// </summary>
	public override void readObject (B2Input _in)
	{
		id = readInt (_in);
		trapId = readInt (_in);
		uid = readInt (_in);
		x = readInt (_in);
		y = readInt (_in);
	}

	public static NTrap readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTrap readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTrap readInstance (B2Input _in)
	{
		NTrap q = new NTrap ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NTrap[id=" + id + ", trapId=" + trapId + ", uid=" + uid + ", x=" + x + ", y=" + y + "]" ;
	}
}
}
