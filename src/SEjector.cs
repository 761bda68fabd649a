/// <summary>
/// A trap whose panel stays hidden until it fires: the first palyAttack shows the panel and plays
/// the attack through show, later calls only attack, hide re-arms it, and palyDial plays the idle
/// pose.
/// </summary>
public class SEjector : STrap
{
    private bool isShow;

    public void palyDial()
    {
        this.sRole.trapldle();
    }

    public void palyAttack()
    {
        if (!isShow)
        {
            show();
        }
        else
        {
            this.sRole.trapAttack();
        }
    }

    public void show()
    {
        if (!isShow)
        {
            NGUITools.SetActive(mainPanel.gameObject, true);
            isShow = true;
            this.sRole.trapAttack();
        }
    }

    public void hide()
    {
        isShow = false;
        NGUITools.SetActive(mainPanel.gameObject, false);
    }
}
