/*
 * Wraps a list of help requests for the Toolkit binary format, decoding elements through
 * NeedHelpRequest._G; the byte-array and stream readInstance overloads wrap their input and defer
 * to the B2Input one.
 */
using System.Collections;
using Toolkit ;

namespace CocService
{

public class NeedHelpRequests : B2Serial
{
	public const int _CID = 926462459 ;

	public ArrayList requests ;

	public NeedHelpRequests ()
	{
	}

	public static NeedHelpRequests _G = new NeedHelpRequests ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, requests);
	}
	public override void readObject (B2Input _in)
	{
		requests = readList (_in, NeedHelpRequest._G);
	}

	public static NeedHelpRequests readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NeedHelpRequests readInstance (System.IO.Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	/// <summary>
	/// Each call builds a new instance and fills it, leaving the shared _G as constructed.
	/// </summary>
	public static NeedHelpRequests readInstance (B2Input _in)
	{
		NeedHelpRequests q = new NeedHelpRequests ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NeedHelpRequests[requests=" + requests + "]" ;
	}
}
}
