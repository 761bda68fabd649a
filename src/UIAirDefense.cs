/// <summary>
/// Air defense panel whose constructor stores its newest instance in the static self field.
/// </summary>
public class UIAirDefense : UIDefenseBuild
{
	public static UIAirDefense self = null;
	
	public UIAirDefense()
	{
		self = this;
	}
}
