/*
 * Wraps a list of shields for the Toolkit binary format; the byte-array and stream readInstance
 * overloads wrap their input in a B2Input and defer to the third overload.
 */
using System.Collections;
using System.IO;
using Toolkit ;

namespace CocService
{

public class NShields : B2Serial
{
	public const int _CID = -2068835844 ;

	public ArrayList shields ;

	public NShields ()
	{
	}

	public static NShields _G = new NShields ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, shields);
	}
	public override void readObject (B2Input _in)
	{
		// Replaces the list reference outright; the elements are decoded with NShield._G handed to
		// readList.
		shields = readList (_in, NShield._G);
	}

	public static NShields readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NShields readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NShields readInstance (B2Input _in)
	{
		NShields q = new NShields ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NShields[shields=" + shields + "]" ;
	}
}
}
