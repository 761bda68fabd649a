/*
 * Serializes a spell record of four ints to and from the Toolkit binary format; readInstance
 * overloads build a new instance from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NSpell : B2Serial
{
	public const int _CID = -1981804166 ;

	public int id ;
	public int uid ;
	public int num ;
	public int lvl ;

	public NSpell ()
	{
	}

	public static NSpell _G = new NSpell ();

	/// <summary>
	/// Field order here is the wire layout; readObject must read the same four ints in the same
	/// order.
	/// </summary>
	public override void writeObject (B2Output _out)
	{
		writeInt (_out, id);
		writeInt (_out, uid);
		writeInt (_out, num);
		writeInt (_out, lvl);
	}
	public override void readObject (B2Input _in)
	{
		id = readInt (_in);
		uid = readInt (_in);
		num = readInt (_in);
		lvl = readInt (_in);
	}

	public static NSpell readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpell readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NSpell readInstance (B2Input _in)
	{
		NSpell q = new NSpell ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NSpell[id=" + id + ", uid=" + uid + ", num=" + num + ", lvl=" + lvl + "]" ;
	}
}
}
