extern alias server;
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Xunit;
using GameServer = server::GameServer;

// The client's own Net.Client() and CocServiceImpl against the stand-in game server.
public class ServerTests
{
    static GameServer.Server Start()
    {
        if (Environment.GetEnvironmentVariable("GAME_SERVER_HOST") == null) Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
        return GameServer.Server.Shared();
    }

    static StUser Login(string uuid)
    {
        StorageStruct.my = new StUser();
        Net.Client().login(uuid, uuid, "none", "pc", 0, "H_W", "0.98");
        Stopwatch w = Stopwatch.StartNew();
        // tasks is the last thing the login reply fills in
        while ((StorageStruct.my.uuid != uuid || StorageStruct.my.tasks == null) && w.ElapsedMilliseconds < 15000) Thread.Sleep(20);
        Assert.Equal(uuid, StorageStruct.my.uuid);
        return StorageStruct.my;
    }

    [Fact]
    public void LoginReturnsTheStoredVillage()
    {
        GameServer.Game game = Start().game;
        StUser my = Login("test-login");
        server::CocService.NUser stored;
        lock (game) stored = game.users["test-login"].u;
        Assert.Equal(stored.id, my.id);
        Assert.Equal(stored.gold, my.gold);
        Assert.Equal(2, ((StBuilding)my.buildings[0]).buildingId);   // the Town_Hall comes first
        Assert.Equal(game.users["test-login"].buildings.Count, my.buildings.Count);
        Assert.NotEmpty(my.obstacles);
    }

    [Fact]
    public void ABuildAndAMoveShowInTheNextLogin()
    {
        Start();
        StUser my = Login("test-build");
        int gold = my.gold, count = my.buildings.Count, id = my.maxBuildId + 1;
        StBuilding mine = my.buildings.Cast<StBuilding>().First(b => b.buildingId == 5);
        Net.Client().buildBuilding(false, id, 9, "Gold", 100, gold - 100, 30, 30, 0);
        Net.Client().moveBuilding(mine.id, 33, 3);
        my = Login("test-build");
        Assert.Equal(count + 1, my.buildings.Count);
        Assert.Equal(gold - 100, my.gold);
        StBuilding cannon = my.buildings.Cast<StBuilding>().First(b => b.id == id);
        Assert.Equal(9, cannon.buildingId);
        Assert.Equal(30, cannon.x);
        StBuilding moved = my.buildings.Cast<StBuilding>().First(b => b.id == mine.id);
        Assert.Equal(33, moved.x);
        Assert.True(my.maxBuildId >= id);
    }
}
