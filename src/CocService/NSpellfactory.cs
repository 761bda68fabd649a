/*
 * Records a spell id with a count and carries both as ints through the Toolkit binary format; the
 * readInstance overloads decode a new instance from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NSpellfactory : B2Serial
{
	public const int _CID = -833265072 ;

	public int spellId ;
	public int num ;

	public NSpellfactory ()
	{
	}

	public static NSpellfactory _G = new NSpellfactory ();

	public override void writeObject (B2Output _out)
	{
		writeInt (_out, spellId);
		writeInt (_out, num);
	}
	/// <summary>
	/// Must read spellId then num, the order writeObject emits them.
	/// </summary>
	public override void readObject (B2Input _in)
	{
		spellId = readInt (_in);
		num = readInt (_in);
	}

	public static NSpellfactory readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpellfactory readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpellfactory readInstance (B2Input _in)
	{
		NSpellfactory q = new NSpellfactory ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NSpellfactory[spellId=" + spellId + ", num=" + num + "]" ;
	}
}
}
