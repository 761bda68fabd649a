/*
 * Wraps a list of traps for the Toolkit binary format; readObject replaces it with a list decoded
 * through NTrap._G, and each readInstance overload returns a new instance.
 */
using System.Collections;
using Toolkit ;

namespace CocService
{

public class NTraps : B2Serial
{
	public const int _CID = -1980824776 ;

	public ArrayList traps ;

	public NTraps ()
	{
	}

	public static NTraps _G = new NTraps ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, traps);
	}
	public override void readObject (B2Input _in)
	{
		traps = readList (_in, NTrap._G);
	}

	public static NTraps readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTraps readInstance (System.IO.Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTraps readInstance (B2Input _in)
	{
		NTraps q = new NTraps ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		// A null list prints as nothing after the equals sign.
		return "NTraps[traps=" + traps + "]" ;
	}
}
}
