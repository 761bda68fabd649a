/*
 * Wraps a list of top alliance entries for the Toolkit binary format; the field is named topUsers,
 * but readObject decodes its elements with NTopAlliance._G.
 */
using System.Collections;
using Toolkit ;

namespace CocService
{

public class NTopAlliances : B2Serial
{
	public const int _CID = 599301301 ;

	public ArrayList topUsers ;

	public NTopAlliances ()
	{
	}

	public static NTopAlliances _G = new NTopAlliances ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, topUsers);
	}
	public override void readObject (B2Input _in)
	{
		topUsers = readList (_in, NTopAlliance._G);
	}

	public static NTopAlliances readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTopAlliances readInstance (System.IO.Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	/// <summary>
	/// The byte-array and stream overloads end here; each call returns a new instance.
	/// </summary>
	public static NTopAlliances readInstance (B2Input _in)
	{
		NTopAlliances q = new NTopAlliances ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NTopAlliances[topUsers=" + topUsers + "]" ;
	}
}
}
