using Xunit;

// The start: the scene logs in to the stand-in server and reaches the home village.
public class StartTests
{
    [Fact]
    public void TheSceneLogsInAndShowsTheHomeVillageWithTheLoginsResources()
    {
        Scene.Start();
        string shown = Scene.Do("show");
        Assert.Contains("[UIPMyAnchor]", shown);
        Assert.Contains("goldLab: " + StorageStruct.my.gold, shown);
        Assert.Contains("elixirLab: " + StorageStruct.my.elixir, shown);
        Assert.Contains("unameLab: " + StorageStruct.my.name, shown);
        Assert.NotNull(GLVar.town_Hall);
    }
}
