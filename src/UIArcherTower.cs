/// <summary>
/// Archer tower panel whose constructor stores its newest instance in the static self field.
/// </summary>
public class UIArcherTower : UIDefenseBuild
{
	public static UIArcherTower self = null;

	public UIArcherTower()
	{
		self = this;
	}
}
