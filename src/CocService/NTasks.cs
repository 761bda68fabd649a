/*
 * Wraps a list of tasks for the Toolkit binary format, decoding elements through NTask._G; each
 * readInstance overload yields a new NTasks instance.
 */
using System.Collections;
using Toolkit ;

namespace CocService
{

public class NTasks : B2Serial
{
	public const int _CID = -1981314080 ;

	public ArrayList tasks ;

	public NTasks ()
	{
	}

	public static NTasks _G = new NTasks ();

	public override void writeObject (B2Output _out)
	{
		writeList (_out, tasks);
	}
	public override void readObject (B2Input _in)
	{
		tasks = readList (_in, NTask._G);
	}

	public static NTasks readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTasks readInstance (System.IO.Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NTasks readInstance (B2Input _in)
	{
		NTasks q = new NTasks ();
		q.readObject (_in);
		return q;
	}

	/// <summary>
	/// A null list prints as nothing after the equals sign, since string concatenation treats null
	/// as empty.
	/// </summary>
	public string ToString ()
	{
		return "NTasks[tasks=" + tasks + "]" ;
	}
}
}
