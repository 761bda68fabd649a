/// <summary>
/// Cannon panel that stores its newest instance in static self, which infoAndUpgrade fills and
/// shows. Each override here passes straight through to the UIDefenseBuild implementation.
/// </summary>
public class UICannon : UIDefenseBuild
{
	public static UICannon self = null;
	
	public UICannon()
	{
		self = this;
	}

	public override void preInitView(bool isUp)
	{
		base.preInitView(isUp);
	}

	public override void specialInfoView()
	{
		base.specialInfoView();
	}

	public override void specialUpgradeView()
	{
		base.specialUpgradeView();
	}

	public override void specialOperateWhenCloseView()
	{
		base.specialOperateWhenCloseView();
	}

	public override void handleNetwork(NAbsPanel.OnNetWorkData netData)
	{
		base.handleNetwork(netData);
	}
}
