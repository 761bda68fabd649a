namespace CEnum
{
    /// <summary>
    /// Building GIDs that the bottom bar titles differently. SUN matches no GID.
    /// </summary>
    public enum BType {
        SUN = -1,
        WALL = 11
    }

    /// <summary>
    /// Values of GLVar.currMode; Mode_World is the home village (GLVar.Mode.normal).
    /// </summary>
    public enum ViewMode {
        Mode_World = 0
    }
}
