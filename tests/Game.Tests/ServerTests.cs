extern alias server;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;
using GameServer = server::GameServer;
using Session = CocService.CallCocServiceI;

// The client's own Net.Client() and CocServiceImpl against the stand-in game server. The scene of
// the other tests (its user, session and top panel) is put back afterwards.
public class ServerTests
{
    static GameServer.Game Start()
    {
        Scene.Configure();
        return GameServer.Server.Shared().game;
    }

    static StUser Login(string uuid)
    {
        StorageStruct.my = new StUser();
        Net.Client().login(uuid, uuid, "none", "pc", 0, "H_W", "0.98");
        Stopwatch w = Stopwatch.StartNew();
        // tasks is the last thing the login reply fills in
        while ((StorageStruct.my.uuid != uuid || StorageStruct.my.tasks == null) && w.ElapsedMilliseconds < 15000) Thread.Sleep(20);
        // If the 15 s poll ran out, the test fails here, because the uuid still differs.
        Assert.Equal(uuid, StorageStruct.my.uuid);
        return StorageStruct.my;
    }

    static void AsAnotherUser(Action test)
    {
        StUser my = StorageStruct.my;
        // Session.__uid is the client's session id. When it was 0 before the test, the finally
        // block also calls HeartBeat.stop.
        int session = Session.__uid;
        NAbsPanel top = NPanelManager.topPanel;
        NPanelManager.topPanel = null;      // the replies then reach no panel of the scene
        try { test(); }
        finally
        {
            StorageStruct.my = my;
            Session.__uid = session;
            NPanelManager.topPanel = top;
            if (session == 0) HeartBeat.stop();
        }
    }

    [Fact]
    public void LoginReturnsTheStoredVillage() => AsAnotherUser(() =>
    {
        GameServer.Game game = Start();
        StUser my = Login("test-login");
        GameServer.User stored;
        // The server's user table is read under a lock on the game object, the same lock the other
        // test files take before they touch server state.
        lock (game) stored = game.users["test-login"];
        Assert.Equal(stored.u.id, my.id);
        Assert.Equal(stored.u.gold, my.gold);
        Assert.Equal(2, ((StBuilding)my.buildings[0]).buildingId);   // the Town_Hall comes first
        Assert.Equal(stored.buildings.Count, my.buildings.Count);
        Assert.Equal(stored.obstacles.Count, my.obstacles.Count);
    });

    [Fact]
    public void ABuildAndAMoveShowInTheNextLogin() => AsAnotherUser(() =>
    {
        Start();
        StUser my = Login("test-build");
        int gold = my.gold, count = my.buildings.Count, id = my.maxBuildId + 1;
        // An existing building with buildingId 5 is the one moved. First throws if the login's
        // village has none.
        StBuilding mine = my.buildings.Cast<StBuilding>().First(b => b.buildingId == 5);
        // The new id is one past maxBuildId, so it differs from every existing building. The 100
        // gold spent and the new total, gold - 100, are passed together.
        Net.Client().buildBuilding(false, id, 9, "Gold", 100, gold - 100, 30, 30, 0);
        Net.Client().moveBuilding(mine.id, 33, 3);
        // A second Login starts from an empty StUser, so the asserts below check what the server
        // sent back, not the client's earlier copy.
        my = Login("test-build");
        Assert.Equal(count + 1, my.buildings.Count);
        Assert.Equal(gold - 100, my.gold);
        StBuilding cannon = my.buildings.Cast<StBuilding>().First(b => b.id == id);
        Assert.Equal(9, cannon.buildingId);
        Assert.Equal(30, cannon.x);
        Assert.Equal(33, my.buildings.Cast<StBuilding>().First(b => b.id == mine.id).x);
        Assert.True(my.maxBuildId >= id);
    });
}
