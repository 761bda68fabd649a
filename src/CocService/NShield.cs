/*
 * Carries a shield id and a long buy date through the Toolkit binary format; each readInstance
 * overload wraps its source in a B2Input and fills a new instance.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NShield : B2Serial
{
	public const int _CID = -1313662633 ;

	public int shieldId ;
	public long buyDate ;

	public NShield ()
	{
	}

	public static NShield _G = new NShield ();

	public override void writeObject (B2Output _out)
	{
		writeInt (_out, shieldId);
		writeLong (_out, buyDate);
	}
	/// <summary>
	/// Reads the int before the long, mirroring writeObject; swapping them would misread both
	/// fields.
	/// </summary>
	public override void readObject (B2Input _in)
	{
		shieldId = readInt (_in);
		buyDate = readLong (_in);
	}

	public static NShield readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NShield readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NShield readInstance (B2Input _in)
	{
		NShield q = new NShield ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NShield[shieldId=" + shieldId + ", buyDate=" + buyDate + "]" ;
	}
}
}
