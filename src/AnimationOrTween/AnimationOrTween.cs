/*
 * Enums for play direction and enable/disable rules; reverse is -1, forward 1, toggle 0.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
}
