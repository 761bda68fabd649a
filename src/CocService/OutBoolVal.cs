/*
 * Carries a single bool through the Toolkit binary format with writeBool and readBool;
 * readInstance builds a new instance from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class OutBoolVal : B2Serial
{
	public const int _CID = -1626553143 ;

	/// <summary>
	/// Defaults to false until readObject or a caller sets it.
	/// </summary>
	public bool val ;

	public OutBoolVal ()
	{
	}

	public static OutBoolVal _G = new OutBoolVal ();

	public override void writeObject (B2Output _out)
	{
		writeBool (_out, val);
	}
	public override void readObject (B2Input _in)
	{
		val = readBool (_in);
	}

	public static OutBoolVal readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static OutBoolVal readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static OutBoolVal readInstance (B2Input _in)
	{
		OutBoolVal q = new OutBoolVal ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "OutBoolVal[val=" + val + "]" ;
	}
}
}
