/// <summary>
/// Bow panel whose constructor stores its newest instance in the static self field, for callers to
/// fill and show.
/// </summary>
public class UIBow : UIDefenseBuild
{
	public static UIBow self = null;

	public UIBow()
	{
		self = this;
	}
}
