/*
 * Holds a help request of ints, a long createDate and a userName string for the Toolkit binary
 * format; readInstance builds a new instance from bytes, a stream or a B2Input.
 */
using System.IO;
using Toolkit ;

namespace CocService
{

public class NeedHelpRequest : B2Serial
{
	public const int _CID = 2108095864 ;

	public int id ;
	public int needCharacter ;
	public int existingCharacter ;
	public long createDate ;
	public int userId ;
	/// <summary>
	/// Starts empty rather than null, so a new request has a name to write.
	/// </summary>
	public string userName = "" ;
	public int lvl ;

	public NeedHelpRequest ()
	{
	}

	public static NeedHelpRequest _G = new NeedHelpRequest ();

	public override void writeObject (B2Output _out)
	{
		writeInt (_out, id);
		writeInt (_out, needCharacter);
		writeInt (_out, existingCharacter);
		writeLong (_out, createDate);
		writeInt (_out, userId);
		writeString (_out, userName) ;
		writeInt (_out, lvl);
	}
	public override void readObject (B2Input _in)
	{
		id = readInt (_in);
		needCharacter = readInt (_in);
		existingCharacter = readInt (_in);
		// createDate is the only long, read after the two character ints and before userId; the
		// string follows userId, and lvl closes the record.
		createDate = readLong (_in);
		userId = readInt (_in);
		userName = readString (_in) ;
		lvl = readInt (_in);
	}

	public static NeedHelpRequest readInstance (byte[] _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NeedHelpRequest readInstance (Stream _in)
	{
		return readInstance (new B2Input (_in));
	}
	public static NeedHelpRequest readInstance (B2Input _in)
	{
		NeedHelpRequest q = new NeedHelpRequest ();
		q.readObject (_in);
		return q;
	}

	public string ToString ()
	{
		return "NeedHelpRequest[id=" + id + ", needCharacter=" + needCharacter + ", existingCharacter=" + existingCharacter + ", createDate=" + createDate + ", userId=" + userId + ", userName=" + userName + ", lvl=" + lvl + "]" ;
	}
}
}
