/// <summary>
/// Worker building panel that adds only a static self reference to UIBuiding.
/// </summary>
public class UIWorkBuilder : UIBuiding
{
    public static UIWorkBuilder self;

    public UIWorkBuilder()
    {
        self = this;
    }
}
