/*
 * Wraps a list of spell levels for the Toolkit binary format; readInstance accepts bytes, a
 * System.IO.Stream or a B2Input, and the first two delegate to the last.
 */
using System.Collections;
using Toolkit ;

namespace CocService
{

public class NSpellLvls : B2Serial
{
	public const int _CID = -1874126549 ;

	public ArrayList spellLvls ;

	public NSpellLvls ()
	{
	}

	public static NSpellLvls _G = new NSpellLvls ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, spellLvls);
	}
	public override void readObject (B2Input _in)
	{
		// Passes NSpellLvl._G to readList for decoding the elements; the previous list is
		// replaced.
		spellLvls = readList (_in, NSpellLvl._G);
	}

	public static NSpellLvls readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpellLvls readInstance (System.IO.Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpellLvls readInstance (B2Input _in)
	{
		NSpellLvls q = new NSpellLvls ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NSpellLvls[spellLvls=" + spellLvls + "]" ;
	}
}
}
