/*
 * Exercises the shop, shield, top-up, activity and gift-code flows by sending Scene.Do commands to
 * the live scene. It then checks both the client's StorageStruct.my and the shared server's user
 * record. Home gives both sides the same gems, resources and shield before each test. Cell finds
 * the shop cell to click once a panel is open, and Notices collects the "[hud]" console lines
 * printed while commands run. Close returns to the home HUD, and every server read goes through
 * Server, which holds the game lock.
 */
extern alias server;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// The jobs here: buy resources with gems, buy a shield, top up gems (the billing answers unpaid),
// activities and gift codes; each through the panels' handlers as the host's commands give them.
public class ShopJobsTests
{
    /// <summary>
    /// This prefix joins panel names into the object paths that the host's click command takes.
    /// </summary>
    const string Panels = "NPanelManager/uiPanelRoot/";
    const string Cells = "UIRoot/listOffsetObj/UITableView";

    /// <summary>
    /// Each access fetches the shared server's game. The tests lock this object whenever they read
    /// or write server state.
    /// </summary>
    static GameServer.Game Game { get { return GameServer.Server.Shared().game; } }

    /// <summary>
    /// The home village with these gems, gold and elixir `room` below the storages' capacity and the
    /// given shield (ms), set alike on the client and on the server.
    /// </summary>
    static GameServer.User Home(int gems, int room = 1000, long shield = 0)
    {
        Scene.Start();
        Assert.True(Scene.RunUntil(() => Scene.Home, 10), "not at home");
        GameServer.User me;
        lock (Game)
        {
            me = Game.users[StorageStruct.my.uuid];
            // Gold and elixir are set `room` below capacity, on the server and the client alike.
            // With the default room of 1000, a pack that fills the storages yields exactly 1000;
            // with room 0 the storages are already full.
            me.u.gold = StorageStruct.my.gold = StorageStruct.my.getMaxGold() - room;
            me.u.elixir = StorageStruct.my.elixir = StorageStruct.my.getMaxElixir() - room;
            me.u.diamond = StorageStruct.my.diamond = gems;
            // The server keeps the shield as an end time, Now() + shield ms, where 0 means no
            // shield. The client keeps it as the remaining ms.
            me.shieldEnd = shield > 0 ? GameServer.Game.Now() + shield : 0;
            StorageStruct.my.shield = shield;
        }
        // Refreshes the home HUD so it shows the values just set.
        UIPMyAnchor.self.initVisitSelfView();
        return me;
    }

    static T Server<T>(Func<T> read)
    {
        // Every server-side read in these tests goes through here, under the game lock.
        lock (Game) return read();
    }

    /// <summary>The shop cell that the condition picks, among the cells shown.</summary>
    static string Cell(Func<CellShop2, bool> which, out CellShop2 cell)
    {
        Transform table = Engine.FindPath(Cells).transform;
        // Scans the table's children in order and takes the first active one that the condition
        // accepts. If none matches, it throws instead of returning a command.
        for (int i = 0; i < table.childCount; i++)
        {
            cell = table.GetChild(i).GetComponent<CellShop2>();
            // The result is a host command that clicks the cell by its full path.
            if (cell.gameObject.activeSelf && which(cell)) return "click " + Cells + "/" + cell.name;
        }
        throw new Exception("no such cell");
    }

    /// <summary>What the head-up notices said while the commands ran (frames for `seconds` after).</summary>
    static string Notices(float seconds, params string[] commands)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        // The console goes to a synchronized writer while the commands and frames run. The finally
        // block restores it even if a command throws.
        Console.SetOut(TextWriter.Synchronized(w));
        try
        {
            foreach (string c in commands) Scene.Do(c);
            Scene.Run(seconds);
        }
        finally { Console.SetOut(old); }
        // Only lines that start with "[hud]" are kept, joined by newlines. An empty string means
        // no notice appeared.
        return string.Join("\n", w.ToString().Split('\n').Where(l => l.StartsWith("[hud]")));
    }

    static void Close(string panel)
    {
        // The close click is sent only when the home HUD is not already up. The test then waits up
        // to 5 s for it.
        if (!Scene.Home) Scene.Do("click " + Panels + panel + " clickCloseView");
        Assert.True(Scene.RunUntil(() => Scene.Home, 5), "not back home");
    }

    [Fact]
    public void GemsBuyGoldUpToTheStoragesCapacity()
    {
        GameServer.User me = Home(500);
        int max = StorageStruct.my.getMaxGold();
        Scene.Do("click " + Panels + "UIPMyAnchor clickAddDia");
        CellShop2 cell;
        // The gold pack whose CapacityPercentage is 100: the one meant to fill the storages.
        string click = Cell(c => c.uide.resPackEntity != null && c.uide.resPackEntity.Resource == "Gold"
            && c.uide.resPackEntity.CapacityPercentage == 100, out cell);
        Hashtable buy = cell.uide.getMapResPackBuyVal();
        int cost = (int)buy["cost"];
        Assert.Equal(1000, (int)buy["valGet"]);          // the full pack, cut to the room left
        Scene.Do(click);
        // Home left 1000 room, so gold must reach exactly max, and the scene must be back home.
        Assert.True(Scene.RunUntil(() => Scene.Home && StorageStruct.my.gold == max, 5));
        Assert.Equal(500 - cost, StorageStruct.my.diamond);
        // The server must hold the same gold and gem totals as the client.
        Assert.Equal(max, Server(() => me.u.gold));
        Assert.Equal(500 - cost, Server(() => me.u.diamond));
    }

    [Fact]
    public void AFullStorageOffersNoPack()
    {
        GameServer.User me = Home(500, 0);
        Scene.Do("click " + Panels + "UIPMyAnchor clickAddDia");
        CellShop2 cell;
        string click = Cell(c => c.uide.resPackEntity != null && c.uide.resPackEntity.Resource == "Elixir", out cell);
        // With no room left, the elixir cell is not clickable. The click below is still sent, to
        // show that nothing is charged.
        Assert.False(cell.isCanClick);
        Scene.Do(click);
        Scene.Run(1);
        Assert.Equal(500, Server(() => me.u.diamond));
        Assert.Equal(500, StorageStruct.my.diamond);
        Close("UIPShop");
    }

    [Fact]
    public void AShieldCostsGemsAndCountsDown()
    {
        GameServer.User me = Home(500);
        Scene.Do("click " + Panels + "UIPMyAnchor clickAddShield");
        CellShop2 cell;
        string click = Cell(c => c.uide.sEntity != null, out cell);
        Database.Shield shield = cell.uide.sEntity;
        Scene.Do(click);
        // The purchase counts as done once the scene is home and the client has a shield.
        Assert.True(Scene.RunUntil(() => Scene.Home && StorageStruct.my.shield > 0, 5));
        Assert.Equal(500 - shield.Diamonds, StorageStruct.my.diamond);
        Assert.Equal(500 - shield.Diamonds, Server(() => me.u.diamond));
        // The full shield is TimeH hours in ms; for example, TimeH 2 gives 7,200,000. The server's
        // remaining time may be up to one minute below that, to allow for the delay before this
        // read.
        Assert.InRange(Server(() => me.shieldEnd) - GameServer.Game.Now(), shield.TimeH * 3600000L - 60000, shield.TimeH * 3600000L);
        long left = StorageStruct.my.shield;
        Scene.Run(2.2f);
        // After 2.2 s of real-time frames, the client's remaining shield must have fallen by 2000
        // to 3000 ms. The HUD label must show that same value, formatted.
        Assert.InRange(StorageStruct.my.shield, left - 3000, left - 2000);
        Assert.Equal(UIDataUtil.getTimeStrMS(StorageStruct.my.shield, false), UIPMyAnchor.self.fydLab.text);
    }

    [Fact]
    public void TooFewGemsBuyNoShield()
    {
        GameServer.User me = Home(50);
        Scene.Do("click " + Panels + "UIPMyAnchor clickAddShield");
        CellShop2 cell;
        // The shield cell is clicked with only 50 gems, and the notices printed in the next second
        // are collected.
        string notices = Notices(1, Cell(c => c.uide.sEntity != null, out cell));
        Assert.Contains(data.DTexts.getStrByTid("TID_POPUP_NOT_ENOUGH_DIAMONDS_TITLE"), notices);
        // The server opened no shield and the client kept its 50 gems.
        Assert.Equal(0, Server(() => me.shieldEnd));
        Assert.Equal(50, StorageStruct.my.diamond);
        Close("UIPShop");
    }

    [Fact]
    public void AttackingWhileShieldedAsksFirst()
    {
        // A one-hour shield (3,600,000 ms) on both sides.
        GameServer.User me = Home(500, 1000, 3600000L);
        int gold = StorageStruct.my.gold;
        Scene.Do("click " + Panels + "UIPMyAnchor clickAttack");
        Assert.True(Scene.RunUntil(() => NPanelManager.topPanel == UIPAttackMap.self, 3));
        Scene.Do("click " + Panels + "UIPAttackMap clickLtNormalBtn");
        // Choosing a normal attack while shielded brings up the alert before any search.
        Assert.True(Scene.RunUntil(() => UIPAlert.self.gameObject.activeInHierarchy, 3));
        Assert.Contains(data.DTexts.getStrByTid("TID_POPUP_SHIELD_REMOVAL"), Scene.Do("show"));
        Scene.Do("click " + Panels + "UIPAlert clickCancelBtn");
        Scene.Run(1);
        Assert.Equal(gold, StorageStruct.my.gold);           // no search was paid for
        // After cancelling, the server's shield still ends in the future.
        Assert.True(Server(() => me.shieldEnd) > GameServer.Game.Now());
        Close("UIPAttackMap");
    }

    [Fact]
    public void ATopUpIsUnpaidUntilTheBillingSideMarksItsOrderPaid()
    {
        GameServer.User me = Home(500);
        Scene.Do("click " + Panels + "UIPMyAnchor clickAddDia");
        CellShop2 cell;
        string click = Cell(c => c.uide.billingEntity != null, out cell);
        Database.BillingPackage pack = cell.uide.billingEntity;
        Assert.Equal(SCfg.channel, pack.qudao);              // the channel's packages
        Scene.Do(click);
        // The click opens exactly one unpaid order on the server.
        Assert.True(Scene.RunUntil(() => Server(() => me.unpaid.Count) == 1, 5), "no order");
        Scene.Run(6);                                        // a heartbeat goes by: nothing is credited
        Assert.Equal(500, StorageStruct.my.diamond);
        Assert.Equal(500, Server(() => me.u.diamond));
        // MarkPaid stands in for the billing side, taking the single unpaid order's key and the
        // pack's gem count. The client must then show the credit within 12 s.
        Game.MarkPaid(StorageStruct.my.uuid, Server(() => me.unpaid.Keys.Single()), pack.Diamonds);
        Assert.True(Scene.RunUntil(() => StorageStruct.my.diamond == 500 + pack.Diamonds, 12), "not credited");
        Assert.Equal(500 + pack.Diamonds, Server(() => me.u.diamond));
        Close("UIPShop");
    }

    [Fact]
    public void OnlyAnOrderTheClientOpenedCanBePaid()
    {
        GameServer.User me = Home(500);
        // This order id was never opened by the client. The server credits nothing and records no
        // order.
        Game.MarkPaid(StorageStruct.my.uuid, 987654, 1000);
        Assert.Equal(500, Server(() => me.u.diamond));
        Assert.Empty(Server(() => me.orders));
    }

    [Fact]
    public void TheActivityListComesFromTheServerAndARewardIsClaimed()
    {
        GameServer.User me = Home(500);
        Scene.Do("click " + Panels + "UIPMyAnchor clickAcitivity");
        Transform list = UIPActivity.self.tableObj.transform;
        CellActivity[] cells = Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).GetComponent<CellActivity>()).ToArray();
        // The cells' titles must match the server's activity table in the same order, each looked
        // up by its text id.
        Assert.Equal(Game.tables.activities.Select(h => data.DTexts.getStrByTid(h.TID)), cells.Select(c => c.titLab.text));
        // The first activity with Draw 1 is the one claimed. Its Cost is the number of gems the
        // test expects it to add.
        CellActivity daily = cells.First(c => c.activity.getHD().Draw == 1);
        int gems = daily.activity.getHD().Cost;
        Scene.Do("click " + Panels + "UIPActivity/tableObj/" + daily.name);
        Scene.Do("click " + Panels + "UIPActivity clickBtnReward");
        // The client adds the gems and hides the reward button at once. The server's credit is
        // waited for afterwards.
        Assert.Equal(500 + gems, StorageStruct.my.diamond);
        Assert.False(UIPActivity.self.btnRewardObj.activeSelf);
        Assert.True(Scene.RunUntil(() => Server(() => me.u.diamond) == 500 + gems, 5));
        Close("UIPActivity");
    }

    [Fact]
    public void AGiftCodeIsRefusedWhenInvalidOrUsedAndAValidOneFillsTheStorages()
    {
        GameServer.User me = Home(500);
        string input = Panels + "UIPActivity/atInp";
        Scene.Do("click " + Panels + "UIPMyAnchor clickAcitivity");
        Assert.True(UIPActivity.self.atInp.gameObject.activeSelf);       // the code activity comes first
        string invalid = data.DTexts.getStrByTid("TID_jihuowuxiao"), used = data.DTexts.getStrByTid("TID_jihuomayiyong");
        string reward = "click " + Panels + "UIPActivity clickBtnReward";
        Assert.Contains(invalid, Notices(0.5f, "type " + input + " GIFT00001", reward));      // 9 characters
        Assert.Contains(invalid, Notices(1, "type " + input + " WRONGCODE1", reward));          // -2
        Assert.Contains(used, Notices(1, "type " + input + " " + GameServer.Game.UsedGiftCode, reward));   // -3
        // The refused codes left gold 1000 below capacity, as Home set it.
        Assert.Equal(StorageStruct.my.getMaxGold() - 1000, StorageStruct.my.gold);
        // A valid code shows no notice and fills gold and elixir to capacity on the client and on
        // the server.
        Assert.Equal("", Notices(1, "type " + input + " " + GameServer.Game.GiftCode, reward));
        Assert.Equal(StorageStruct.my.getMaxGold(), StorageStruct.my.gold);
        Assert.Equal(StorageStruct.my.getMaxElixir(), StorageStruct.my.elixir);
        Assert.Equal(StorageStruct.my.getMaxGold(), Server(() => me.u.gold));
        Close("UIPActivity");
    }
}
