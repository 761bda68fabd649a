/*
 * Wraps a list of spell factory entries for the Toolkit binary format, writing it with writeList
 * and reading it with readList over NSpellfactory._G; the three readInstance overloads converge on
 * the B2Input one.
 */
using System.Collections;
using Toolkit ;

namespace CocService
{

public class NSpellfactorys : B2Serial
{
	public const int _CID = -61413341 ;

	public ArrayList spellfactorys ;

	public NSpellfactorys ()
	{
	}

	public static NSpellfactorys _G = new NSpellfactorys ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, spellfactorys);
	}
	public override void readObject (B2Input _in)
	{
		spellfactorys = readList (_in, NSpellfactory._G);
	}

	public static NSpellfactorys readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpellfactorys readInstance (System.IO.Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	/// <summary>
	/// Builds a new instance per call, so the static _G is not filled by this method.
	/// </summary>
	public static NSpellfactorys readInstance (B2Input _in)
	{
		NSpellfactorys q = new NSpellfactorys ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NSpellfactorys[spellfactorys=" + spellfactorys + "]" ;
	}
}
}
