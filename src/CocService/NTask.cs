/*
 * Tracks an achievement id, a schedule value and a completion flag, serialized as int, int, bool
 * in the Toolkit binary format; readInstance overloads build new instances from bytes, a stream or
 * a B2Input.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NTask : B2Serial
{
	public const int _CID = 74633971 ;

	public int achievementId ;
	public int schedule ;
	public bool complate ;

	public NTask ()
	{
	}

	public static NTask _G = new NTask ();

	public override void writeObject (B2Output _out)
	{
		writeInt (_out, achievementId);
		writeInt (_out, schedule);
		writeBool (_out, complate);
	}
	/// <summary>
	/// Reading must follow writeObject's int, int, bool order, with the bool last.
	/// </summary>
	public override void readObject (B2Input _in)
	{
		achievementId = readInt (_in);
		schedule = readInt (_in);
		complate = readBool (_in);
	}

	public static NTask readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTask readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTask readInstance (B2Input _in)
	{
		NTask q = new NTask ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NTask[achievementId=" + achievementId + ", schedule=" + schedule + ", complate=" + complate + "]" ;
	}
}
}
