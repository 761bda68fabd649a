/*
 * Holds program-wide integer code tables for language, heartbeat events, clan member posts and
 * eight facing directions. StorageStruct also keeps static state shared by every caller: the
 * current user, a target user that starts null, and an attack record.
 */
using JsonFx.Json;
public class TLanguage
{
	public const int EN = 0;
	public const int CN = 1;
}

public class THeartBeat
{
	public const int NEW_MAIL = 1;
	public const int NEW_CHAT = 2;
	public const int PAYMENT = 3;
	public const int ALLIANCE_AGREE = 4;
	public const int ALLIANCE_REFUSE = 5;
	public const int STATE_JOIN_ALLIANCE = 6;
	public const int STATE_NEW_PRIVATE_CHAT = 7;
	public const int STATE_DISBAND_ALLIANCE = 8;
	public const int STATE_LEFT_ALLIANCE = 9;
	public const int STATE_NEW_ALLIANCE_CHAT = 10;
	public const int STATE_REFRESH_NEED_HELP = 12;
	/// <summary>
	/// The codes are distinct but not listed in numeric order, and there is no 14, so check the
	/// values when adding a code.
	/// </summary>
	public const int STATE_NEW_NEED_HELP = 11;
	public const int STATE_REFRESH_Alliance_Character = 13;
	public const int STATE_REFRESH_RESOURCE = 15;
}

public class StorageStruct
{
	// Clan member posts (StAllianceMember.post).
	public const int TYPE_ZERO = 0, TYPE_ONE = 1, TYPE_TWO = 2, TYPE_THREE = 3;

	public StorageStruct()
	{
	}

	public static StUser my = new StUser();
	/// <summary>
	/// Starts null, so code reading it must handle the case where no target has been set.
	/// </summary>
	public static StUser targert = null;
	public static StAttack attLoot = new StAttack();
}


/// <summary>
/// The numbering is not one continuous rotation: after UP (4) comes LEFT (5), then LEFT_UP (6).
/// Adding 1 to a value therefore does not always give the neighbouring direction.
/// </summary>
public class TDirection {
	
	public const int DOWN = 0;
	public const int RIGHT_DOWN = 1;
	public const int RIGHT = 2;
	public const int RIGHT_UP = 3;
	public const int UP = 4;
	public const int LEFT = 5;
	public const int LEFT_UP = 6;
	public const int LEFT_DOWN = 7;
}
