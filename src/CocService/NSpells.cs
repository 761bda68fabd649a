/*
 * Wraps a list of spells for the Toolkit binary format; readObject replaces the list, using
 * NSpell._G for its elements.
 */
using System.Collections;
using Toolkit ;

namespace CocService
{

public class NSpells : B2Serial
{
	public const int _CID = -1306386887 ;

	public ArrayList spells ;

	public NSpells ()
	{
	}

	public static NSpells _G = new NSpells ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, spells);
	}
	public override void readObject (B2Input _in)
	{
		spells = readList (_in, NSpell._G);
	}

	public static NSpells readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpells readInstance (System.IO.Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	/// <summary>
	/// The byte-array and stream overloads both end here; each call returns a new instance.
	/// </summary>
	public static NSpells readInstance (B2Input _in)
	{
		NSpells q = new NSpells ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NSpells[spells=" + spells + "]" ;
	}
}
}
