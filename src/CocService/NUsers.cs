/*
 * Wraps a list of users for the Toolkit binary format, decoding each element through NUser._G;
 * readInstance accepts bytes, a System.IO.Stream or a B2Input and returns a new instance.
 */
using System.Collections;
using Toolkit ;

namespace CocService
{

public class NUsers : B2Serial
{
	public const int _CID = -1979867558 ;

	public ArrayList users ;

	public NUsers ()
	{
	}

	public static NUsers _G = new NUsers ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, users);
	}
	public override void readObject (B2Input _in)
	{
		users = readList (_in, NUser._G);
	}

	public static NUsers readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NUsers readInstance (System.IO.Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NUsers readInstance (B2Input _in)
	{
		NUsers q = new NUsers ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		// A null list prints as nothing after the equals sign.
		return "NUsers[users=" + users + "]" ;
	}
}
}
