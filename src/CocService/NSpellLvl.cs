/*
 * Pairs a spell id with a level and moves them through the Toolkit binary format as two ints;
 * readInstance builds a fresh instance, leaving the shared _G untouched.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NSpellLvl : B2Serial
{
	public const int _CID = -1307381688 ;

	public int spellId ;
	public int lvl ;

	public NSpellLvl ()
	{
	}

	public static NSpellLvl _G = new NSpellLvl ();

	public override void writeObject (B2Output _out)
	{
		writeInt (_out, spellId);
		writeInt (_out, lvl);
	}
	/// <summary>
	/// Reads spellId then lvl, the order writeObject writes them in.
	/// </summary>
	public override void readObject (B2Input _in)
	{
		spellId = readInt (_in);
		lvl = readInt (_in);
	}

	public static NSpellLvl readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpellLvl readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpellLvl readInstance (B2Input _in)
	{
		NSpellLvl q = new NSpellLvl ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NSpellLvl[spellId=" + spellId + ", lvl=" + lvl + "]" ;
	}
}
}
