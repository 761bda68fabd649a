/*
 * Wraps a list of user entries for the Toolkit binary format, decoding each element through
 * NTopUser._G; readInstance accepts bytes, a System.IO.Stream or a B2Input.
 */
using System.Collections;
using Toolkit ;

namespace CocService
{

public class NTopUsers : B2Serial
{
	public const int _CID = -158162911 ;

	public ArrayList topUsers ;

	public NTopUsers ()
	{
	}

	public static NTopUsers _G = new NTopUsers ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, topUsers);
	}
	public override void readObject (B2Input _in)
	{
		topUsers = readList (_in, NTopUser._G);
	}

	public static NTopUsers readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTopUsers readInstance (System.IO.Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	/// <summary>
	/// The other two overloads wrap their input in a B2Input and land here; each call builds a new
	/// instance.
	/// </summary>
	public static NTopUsers readInstance (B2Input _in)
	{
		NTopUsers q = new NTopUsers ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NTopUsers[topUsers=" + topUsers + "]" ;
	}
}
}
