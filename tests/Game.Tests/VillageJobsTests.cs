/*
 * Drives the village scene with clicks, taps and drags as a player would. Each result is checked
 * in StorageStruct.my, and again after ReturnHome's fresh login has reloaded it from the server.
 * The helpers build on one another: Click lets each UI step settle, and Select taps a tile until
 * its unit is selected with the action bar showing. BarClick then finds a bar button by its
 * handler name, Shop opens a tab and buys a cell, and Place drags the new unit to a free spot and
 * confirms it. Stock edits the server's user record and logs in again, and Start keeps resources
 * inside a band the tests rely on.
 */
extern alias server;
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs here: building the village, through the shop, the map and the bottom action bar as a user
// would, each checked again after a fresh login (return home). Build and upgrade timers are a
// minute of game time: the tests run that minute as frames without waiting for it.
public class VillageJobsTests
{
    const string Panels = "NPanelManager/uiPanelRoot/";
    /// <summary>
    /// BarClick addresses the buttons under this path by child index with '#'.
    /// </summary>
    const string Bar = Panels + "UIMainBotAnchor/botOffsetObj/Btn_Box/";
    const string Table = "UIRoot/listOffsetObj/UITableView/";

    static void Click(string path, string method = null)
    {
        // Anything Scene.Do prints for the click fails the assertion and appears in its message.
        // The 0.2 s of frames that follow let the click's effects show before the next step.
        Assert.Equal("", Scene.Do("click " + path + (method == null ? "" : " " + method)));
        Scene.Run(0.2f);
    }

    static StBuilding Building(int gid)
    {
        // Only an idle building of that GID, with cooldown 0, is picked, so an upgrade can start
        // on it. First throws if there is none.
        return StorageStruct.my.buildings.Cast<StBuilding>().First(b => b.buildingId == gid && b.cooldown == 0);
    }

    /// <summary>A tap on the unit at map tile x,y: it is selected and its action bar shows.</summary>
    static void Select(int x, int y)
    {
        // a tap on a selected unit lets it go, a tap on a full mine collects: tap again
        SMapUnit u = GLVar.lattices[x, y];
        // At most three taps are made. The loop stops as soon as u is selected and the bar is
        // active, and the assertion below reports which unit got selected instead.
        for (int i = 0; i < 3 && (GLVar.selectedUnit != u || !UIMainBotAnchor.self.isActive); i++)
        {
            Assert.Equal("", Scene.Do("press @" + x + "," + y));
            Scene.Run(0.3f);
        }
        Assert.True(u == GLVar.selectedUnit, "selected " + (GLVar.selectedUnit == null ? "none" : ((SMapUnit)GLVar.selectedUnit).mapXY.ToString()) + " not " + u.mapXY + " at " + x + "," + y);
    }

    /// <summary>Clicks the action bar's button whose handler is fun.</summary>
    static void BarClick(string fun)
    {
        Transform box = UIMainBotAnchor.self.BotWrapBox;
        for (int i = 0; i < box.GetChildCount(); i++)
        {
            CellMainBotBtn b = box.GetChild(i).GetComponent<CellMainBotBtn>();
            // Buttons are matched on their handler among active children only. The child index i
            // is then used in the Bar path, which names this same box.
            if (b != null && b.gameObject.activeInHierarchy && b.clickFunStr == fun)
            {
                Click(Bar + "#" + i);
                return;
            }
        }
        // The failure lists the handler of every button in the box and the top panel, to show what
        // was offered instead.
        Assert.Fail("no " + fun + " on the action bar: " + string.Join(",", box.GetComponentsInChildren<CellMainBotBtn>().Select(b => b.clickFunStr)) + " top " + NPanelManager.topPanel.name);
    }

    /// <summary>Opens the shop's tab (0 treasure, 1 army, 2 resources, 3 defense, 4 decorations) and buys the cell that matches.</summary>
    static void Shop(int tab, Func<UISubstanceDataEntity, bool> which)
    {
        // The tab button's name is the tab number after four zeros, so this works for tabs 0 to 9.
        Click(Panels + "UIPMyAnchor", "clickShop");
        Click(Panels + "UIPShop/firstWrap/0000" + tab);
        Transform t = UIRootCameraScroll.self.curListTable.transform;
        for (int i = 0; i < t.GetChildCount(); i++)
        {
            CellShop2 c = t.GetChild(i).GetComponent<CellShop2>();
            // Inactive cells are skipped. which receives each cell's data entity, and only the
            // first match is bought.
            if (c.gameObject.activeSelf && which(c.uide))
            {
                Click(Table + c.name);
                return;
            }
        }
        Assert.Fail("no such cell in shop tab " + tab);
    }

    /// <summary>The first free square of the map of the given size, with a free border around it.</summary>
    static Vector2 FreeSpot(int size, params Vector2[] taken)
    {
        // Origins run from 2 to 37 - size, so every tile checked, border included, lies from 1 to
        // 37. For size 3, x and y try 2 to 34.
        for (int x = 2; x < 38 - size; x++)
            for (int y = 2; y < 38 - size; y++)
            {
                bool free = true;
                for (int i = -1; i <= size && free; i++)
                    for (int j = -1; j <= size && free; j++)
                        free = GLVar.lattices[x + i, y + j] == null && !taken.Any(t => x + i >= t.x && x + i < t.x + 4 && y + j >= t.y && y + j < t.y + 4);
                if (free) return new Vector2(x, y);
            }
        throw new InvalidOperationException("the map is full");
    }

    /// <summary>Drags the unit being placed from tile (fx, fy) to (x, y): one map tile is (27, -21) screen pixels along x, (-27, -21) along y.</summary>
    static void DragTo(float fx, float fy, float x, float y)
    {
        float dx = x - fx, dy = y - fy;
        // Map axes run diagonally on screen. dx = 1, dy = 0 drags 27, -21; dx = 2, dy = 0 drags
        // 54, -42; dx = 1, dy = 1 drags 0, -42.
        Assert.Equal("", Scene.Do("drag selected " + 27 * (dx - dy) + " " + -21 * (dx + dy)));
    }

    /// <summary>Drags the new unit (started at tile from) to a free spot and clicks its tick; returns the spot.</summary>
    static Vector2 Place(Vector2 from, int size)
    {
        Vector2 to = FreeSpot(size);
        DragTo(from.x, from.y, to.x, to.y);
        // If the unit cannot be put down at the free spot, the test stops here rather than at the
        // tick.
        Assert.True(((SMapUnit)GLVar.selectedUnit).IsPutDownState);
        Click("selected/panelAdd", "addClick");
        return to;
    }

    /// <summary>Goes home as the return-home buttons do: a fresh login that reloads the village.</summary>
    static void ReturnHome()
    {
        // The session id is kept before leaving. A new, non-zero __uid shows that the fresh login
        // happened, and the test waits up to 15 seconds for it. The failure message reports the
        // panel, the cloud animation and the mode to show where it stuck.
        int session = CocService.CallCocServiceI.__uid;
        UIDataUtil.goToSelfView();
        Assert.True(Scene.RunUntil(() => CocService.CallCocServiceI.__uid != session && CocService.CallCocServiceI.__uid != 0, 15), "no fresh login: top " + NPanelManager.topPanel.name
            + " cloud " + UIPCloud.self.gameObject.activeInHierarchy + " " + UIPCloud.self.clound.movieClip.getSymbolName() + " " + UIPCloud.self.clound.movieClip.currentFrame
            + " mode " + GLVar.currMode + " state " + GLVar.state);
        // The test then waits up to 15 more seconds for home in load state with a town hall and
        // the cloud gone. The last second of frames lets the reloaded village settle.
        Assert.True(Scene.RunUntil(() => Scene.Home && GLVar.state == STown.State.load && GLVar.town_Hall != null
            && !UIPCloud.self.gameObject.activeInHierarchy, 15), "not home");
        Scene.Run(1);
    }

    /// <summary>Sets the stock the server holds for this user (a poorer or richer village), then logs in again.</summary>
    static void Stock(Action<server::CocService.NUser> set)
    {
        server::GameServer.Game g = server::GameServer.Server.Shared().game;
        // The server's user record is changed under a lock on the game object. ReturnHome then
        // logs in again so the client reads the new values.
        lock (g) set(g.UserById(StorageStruct.my.id).u);
        ReturnHome();
    }

    static void Start()
    {
        Scene.Start();
        // When the scene is not home in load state, a fresh login brings it there before the stock
        // check.
        if (!Scene.Home || GLVar.state != STown.State.load) ReturnHome();
        // Tests spend a few thousand gold or elixir and some gems, and they check refunds that
        // must still fit the storages. Stock outside these bounds is reset to 6000 gold, 6000
        // elixir and 500 gems through a fresh login.
        if (StorageStruct.my.gold < 4000 || StorageStruct.my.elixir < 4000 || StorageStruct.my.diamond < 300
            || StorageStruct.my.gold > StorageStruct.my.getMaxGold() - 1000 || StorageStruct.my.elixir > StorageStruct.my.getMaxElixir() - 1000)
            Stock(u => { u.gold = 6000; u.elixir = 6000; u.diamond = 500; });
        Assert.True(Scene.Home);
    }

    // ---- build -----------------------------------------------------------------------------

    [Fact]
    public void BuildsAPumpFromTheShopWithATimerAndItStaysAfterReturningHome()
    {
        Start();
        // Gold and the number of GID 3 buildings are noted before buying, so they can be compared
        // after the build and after the reload.
        int gold = StorageStruct.my.gold, pumps = StorageStruct.my.buildings.Cast<StBuilding>().Count(b => b.buildingId == 3);
        Shop(2, u => u.bEntity.GID == 3);
        SBuilding sb = (SBuilding)GLVar.selectedUnit;
        Assert.Equal(STown.State.add, GLVar.state);
        // The new unit starts at its own stBuilding position, and Place drags it from there to a
        // free 3-tile spot.
        Vector2 at = Place(new Vector2(sb.stBuilding.x, sb.stBuilding.y), 3);
        // The 150 gold is taken as soon as the tick is clicked, while the build timer is still
        // running.
        Assert.Equal(gold - 150, StorageStruct.my.gold);
        Assert.True(sb.stBuilding.cooldown > 0 && sb.timeLabel.gameObject.activeInHierarchy);
        // The time before the timer runs is kept, so the production start date can be checked
        // against it after the reload.
        long building = Toolkit.DateEx.newDateLong();
        // GameHost.Run(61) moves game time past the one-minute build, and one second of frames
        // lets the client show the finished level 1.
        GameHost.Run(61);
        Scene.Run(1);
        Assert.Equal(0, sb.stBuilding.cooldown);
        Assert.Equal(1, sb.stBuilding.lvl);
        ReturnHome();
        StBuilding b = StorageStruct.my.buildings.Cast<StBuilding>().Single(z => z.x == (int)at.x && z.y == (int)at.y);
        Assert.Equal(3, b.buildingId);
        Assert.Equal(1, b.lvl);
        Assert.Equal(0, b.cooldown);
        Assert.Equal(pumps + 1, StorageStruct.my.buildings.Cast<StBuilding>().Count(z => z.buildingId == 3));
        Assert.Equal(gold - 150, StorageStruct.my.gold);
        Assert.True(StorageStruct.my.getresourceFactorys(b.id).lastHarvestDate >= building);     // it produces once built
    }

    [Fact]
    public void BuildsATrapAndADecoAndSellsThem()
    {
        Start();
        int gold = StorageStruct.my.gold;
        Shop(3, u => u.tEntity != null && u.tEntity.Name == "Mine");
        STrap trap = (STrap)GLVar.selectedUnit;
        Vector2 t = Place(new Vector2(trap.stTrap.x, trap.stTrap.y), 1);
        Shop(4, u => u.dEntity != null && u.dEntity.Name == "Flag");
        SDeco deco = (SDeco)GLVar.selectedUnit;
        Vector2 d = Place(new Vector2(deco.stDeco.x, deco.stDeco.y), 1);
        // Both purchases are paid when placed, 1400 gold together, 400 plus 1000.
        Assert.Equal(gold - 400 - 1000, StorageStruct.my.gold);
        ReturnHome();
        Assert.Contains(StorageStruct.my.traps.Cast<StTrap>(), z => z.x == (int)t.x && z.y == (int)t.y);
        Assert.Contains(StorageStruct.my.decos.Cast<StDeco>(), z => z.x == (int)d.x && z.y == (int)d.y);

        // each is moved one tile along x
        foreach (Vector2 p in new[] { t, d })
        {
            Select((int)p.x, (int)p.y);
            // 27, -21 is one tile along x (dx = 1, dy = 0 in DragTo's arithmetic), which matches
            // t.x++ and d.x++ below.
            Assert.Equal("", Scene.Do("drag selected 27 -21"));
            Scene.Run(0.3f);
        }
        t.x++;
        d.x++;
        ReturnHome();
        Assert.Contains(StorageStruct.my.traps.Cast<StTrap>(), z => z.x == (int)t.x && z.y == (int)t.y);
        Assert.Contains(StorageStruct.my.decos.Cast<StDeco>(), z => z.x == (int)d.x && z.y == (int)d.y);

        // selling asks first (refund below 100 %), then pays back the refund percentage, up to the storages' capacity
        int max = StorageStruct.my.getMaxGold();
        // Gold is set 250 below capacity. The trap's refund of 200 leaves max - 50, and the deco's
        // refund then fills the storage to max, which the reload confirms.
        Stock(u => u.gold = max - 250);
        Select((int)t.x, (int)t.y);
        BarClick("clickSellBtn");
        Assert.True(UIPAlert.self.isActive);
        Click(Panels + "UIPAlert", "clickSureBtn");
        Assert.Equal(max - 250 + 200, StorageStruct.my.gold);
        Select((int)d.x, (int)d.y);
        BarClick("clickSellBtn");
        Click(Panels + "UIPAlert", "clickSureBtn");
        Assert.Equal(max, StorageStruct.my.gold);
        ReturnHome();
        Assert.DoesNotContain(StorageStruct.my.traps.Cast<StTrap>(), z => z.x == (int)t.x && z.y == (int)t.y);
        Assert.DoesNotContain(StorageStruct.my.decos.Cast<StDeco>(), z => z.x == (int)d.x && z.y == (int)d.y);
        Assert.Equal(max, StorageStruct.my.gold);
        // Gold goes back to its amount at the start of the test.
        Stock(u => u.gold = gold);
    }

    // ---- missing resources or builder --------------------------------------------------

    [Fact]
    public void TooLittleGoldAsksForGemsAndPayingThemBuildsOn()
    {
        Start();
        // 100 gold is too little for GID 9, so the tick brings up the gem offer while the unit
        // stays in add state.
        Stock(u => u.gold = 100);
        int gems = StorageStruct.my.diamond;
        Shop(3, u => u.bEntity != null && u.bEntity.GID == 9);
        SBuilding sb = (SBuilding)GLVar.selectedUnit;
        Vector2 at = Place(new Vector2(sb.stBuilding.x, sb.stBuilding.y), 3);
        Assert.True(UIPAlert.self.isActive);
        Assert.Equal(UIPAlert.AlertViewType.CostDiaBuy, UIPAlert.self.viewType);
        int cost = UIPAlert.self.costDia;
        Assert.True(cost > 0);
        Assert.Equal(STown.State.add, GLVar.state);
        // Buying the shortfall with gems spends all the gold, leaving 0, and starts the build.
        Click(Panels + "UIPAlert", "clickCostDiaBuyResBtn");
        Assert.Equal(0, StorageStruct.my.gold);
        Assert.Equal(gems - cost, StorageStruct.my.diamond);
        Assert.True(sb.stBuilding.cooldown > 0);
        // Buildings are tapped at x + 1, y + 1, inside their footprint, rather than at the stored
        // corner x, y.
        Select((int)at.x + 1, (int)at.y + 1);
        BarClick("clickFinishNowBtn");
        ReturnHome();
        Assert.Contains(StorageStruct.my.buildings.Cast<StBuilding>(), z => z.x == (int)at.x && z.y == (int)at.y && z.buildingId == 9 && z.lvl == 1);
        Assert.Equal(0, StorageStruct.my.gold);
        // Finishing the build right after it started cost one gem more.
        Assert.Equal(gems - cost - 1, StorageStruct.my.diamond);
        // Gold is reset to 5000 for later tests.
        Stock(u => u.gold = 5000);
    }

    [Fact]
    public void NoFreeBuilderAsksForGemsThatFinishTheRunningJob()
    {
        Start();
        // every builder goes to work on an upgrade
        var busy = new System.Collections.Generic.List<StBuilding>();
        // Idle level-1 buildings of these GIDs are upgraded one after another until isEnoughOrder
        // reports no free builder. GIDs not found are skipped.
        foreach (int gid in new[] { 4, 3, 5, 7, 6 })
        {
            StBuilding b = StorageStruct.my.buildings.Cast<StBuilding>().FirstOrDefault(z => z.buildingId == gid && z.cooldown == 0 && z.lvl == 1);
            if (b == null || !UIDataUtil.isEnoughOrder()) continue;
            Select(b.x + 1, b.y + 1);
            BarClick("clickUpgradeBtn");
            // The second clickUpgradeBtn goes to whichever upgrade panel opened, found by the top
            // panel's name.
            Click(Panels + NPanelManager.topPanel.name, "clickUpgradeBtn");
            Assert.True(b.cooldown > 0);
            busy.Add(b);
        }
        // Every builder must be busy, or the gem offer below would not appear.
        Assert.False(UIDataUtil.isEnoughOrder());
        int gems = StorageStruct.my.diamond, elixir = StorageStruct.my.elixir;
        Shop(2, u => u.bEntity.GID == 5);
        SBuilding mine = (SBuilding)GLVar.selectedUnit;
        Vector2 at = Place(new Vector2(mine.stBuilding.x, mine.stBuilding.y), 3);
        Assert.True(UIPAlert.self.isActive);
        Assert.Equal(UIPAlert.AlertViewType.CostDiaBuy, UIPAlert.self.viewType);
        // Elixir is untouched while the alert waits for an answer.
        Assert.Equal(elixir, StorageStruct.my.elixir);
        Click(Panels + "UIPAlert", "clickCostDiaBuyResBtn");
        // One gem finishes one of the running upgrades, which reaches level 2 and frees its
        // builder.
        Assert.Equal(gems - 1, StorageStruct.my.diamond);
        Assert.Contains(busy, b => b.cooldown == 0 && b.lvl == 2);
        // a builder is free again: the tick goes on with the build
        Assert.Same(mine, GLVar.selectedUnit);
        // Only this second tick starts the build, and only then are its 150 elixir taken.
        Click("selected/panelAdd", "addClick");
        Assert.Equal(elixir - 150, StorageStruct.my.elixir);
        // Every upgrade still running is finished, one gem each. With the first finish and the new
        // building's finish, the total comes to 1 + (busy.Count - 1) + 1 gems, which is the gems -
        // 1 - busy.Count checked below.
        foreach (StBuilding b in busy.Where(z => z.cooldown > 0))
        {
            Select(b.x + 1, b.y + 1);
            BarClick("clickFinishNowBtn");
        }
        Select((int)at.x + 1, (int)at.y + 1);
        BarClick("clickFinishNowBtn");
        ReturnHome();
        foreach (StBuilding b in busy) Assert.Equal(2, StorageStruct.my.buildings.Cast<StBuilding>().Single(z => z.id == b.id).lvl);
        Assert.Contains(StorageStruct.my.buildings.Cast<StBuilding>(), z => z.x == (int)at.x && z.y == (int)at.y && z.buildingId == 5 && z.lvl == 1);
        Assert.Equal(gems - 1 - busy.Count, StorageStruct.my.diamond);
    }

    // ---- upgrade, finish now, cancel ------------------------------------------------

    [Fact]
    public void UpgradesABuildingAndTheTimerRaisesItsLevel()
    {
        Start();
        StBuilding b = Building(6);
        int elixir = StorageStruct.my.elixir;
        Select(b.x + 1, b.y + 1);
        BarClick("clickUpgradeBtn");
        // GID 6 opens the UIGoldStorage panel, and its upgrade takes 750 elixir at once.
        Assert.Equal("UIGoldStorage", NPanelManager.topPanel.name);
        Click(Panels + "UIGoldStorage", "clickUpgradeBtn");
        Assert.Equal(elixir - 750, StorageStruct.my.elixir);
        Assert.True(b.cooldown > 0);
        // Run(61) moves past the one-minute timer, and one second of frames lets the level change
        // show.
        GameHost.Run(61);
        Scene.Run(1);
        Assert.Equal(2, b.lvl);
        ReturnHome();
        Assert.Equal(2, StorageStruct.my.buildings.Cast<StBuilding>().Single(z => z.id == b.id).lvl);
        Assert.Equal(elixir - 750, StorageStruct.my.elixir);
    }

    [Fact]
    public void ATownHallTooLowRefusesTheUpgrade()
    {
        Start();
        StBuilding cannon = Building(9);
        int gold = StorageStruct.my.gold;
        Select(cannon.x + 1, cannon.y + 1);
        BarClick("clickUpgradeBtn");
        // The refused upgrade changes nothing: gold, cooldown and level stay as they were, and the
        // panel has to be closed by hand.
        Click(Panels + NPanelManager.topPanel.name, "clickUpgradeBtn");
        Assert.Equal(gold, StorageStruct.my.gold);
        Assert.Equal(0, cannon.cooldown);
        Assert.Equal(1, cannon.lvl);
        Click(Panels + NPanelManager.topPanel.name, "clickCloseView");
    }

    [Fact]
    public void EveryBuildingsInfoAndUpgradePanelsOpenWithoutThrowing()
    {
        Start();
        // beside the starter village and its clan castle, the shop's other kinds as if built, each on a free spot
        server::GameServer.Game g = server::GameServer.Server.Shared().game;
        var added = new System.Collections.Generic.List<server::GameServer.Bld>();
        // Each kind gets a 4x4 spot that avoids both the map and the spots picked so far. The
        // added buildings reach the client's map only after ReturnHome.
        foreach (int kind in new[] { 10, 11, 12, 13, 14, 20, 22 })
        {
            Vector2 at = FreeSpot(4, added.Select(b => new Vector2(b.n.x, b.n.y)).ToArray());
            // Ids of 99000 plus the kind keep these records apart from the user's own buildings.
            // The finally block removes the same objects again through added.Contains.
            added.Add(new server::GameServer.Bld { n = new server::CocService.NBuilding { id = 99000 + kind, bid = kind, uid = StorageStruct.my.id, lvl = 1, x = (int)at.x, y = (int)at.y } });
        }
        lock (g) g.UserById(StorageStruct.my.id).buildings.AddRange(added);
        ReturnHome();
        try
        {
            Func<Vector2, SBuilding> unit = p => GLVar.lattices[(int)p.x, (int)p.y] as SBuilding;
            // one unit of each kind, an idle one of the lowest level first
            var kinds = Enumerable.Range(0, 1600).Select(i => new Vector2(i / 40, i % 40)).Where(p => unit(p) != null).GroupBy(p => unit(p).GetType())
                .Select(k => k.OrderBy(p => unit(p).stBuilding != null && unit(p).stBuilding.cooldown > 0).ThenBy(p => unit(p).lvl).First()).ToList();
            // The count covers the starter village, its castle and the seven added kinds together.
            Assert.Equal(19, kinds.Count);
            foreach (Vector2 p in kinds)
                foreach (string fun in new[] { "clickInfoBtn", "clickUpgradeBtn" })
                {
                    // Errors are cleared before each panel, so a failure names the building and
                    // handler that logged it.
                    Engine.Errors.Clear();
                    Select((int)p.x, (int)p.y);
                    // a broken castle (repair), a busy or a top-level building has no upgrade
                    if (!UIMainBotAnchor.self.BotWrapBox.GetComponentsInChildren<CellMainBotBtn>().Any(b => b.gameObject.activeInHierarchy && b.clickFunStr == fun)) continue;
                    BarClick(fun);
                    string shown = Scene.Do("show");
                    Assert.True(Engine.Errors.Count == 0, unit(p).name + " " + fun + ": " + string.Join("\n", Engine.Errors));
                    // A "not found" in the printed scene fails the panel as well.
                    Assert.DoesNotContain("not found", shown);
                    Click(Panels + NPanelManager.topPanel.name, "clickCloseView");
                }
        }
        finally
        {
            // The added buildings are removed and the user logs in again even when an assertion
            // failed, so later tests see the usual village.
            lock (g) g.UserById(StorageStruct.my.id).buildings.RemoveAll(added.Contains);
            ReturnHome();
        }
    }

    [Fact]
    public void FinishNowPaysGemsForTheTimeLeft()
    {
        Start();
        StBuilding b = Building(1);
        int gems = StorageStruct.my.diamond;
        Select(b.x + 1, b.y + 1);
        BarClick("clickUpgradeBtn");
        Click(Panels + NPanelManager.topPanel.name, "clickUpgradeBtn");
        Assert.True(b.cooldown > 0);
        // The price is computed from the cooldown left just before the finish click.
        int price = (int)UIDataUtil.getDiamondsCostByTime(b.cooldown);
        BarClick("clickFinishNowBtn");
        Assert.Equal(0, b.cooldown);
        Assert.Equal(2, b.lvl);
        Assert.Equal(gems - price, StorageStruct.my.diamond);
        ReturnHome();
        Assert.Equal(2, StorageStruct.my.buildings.Cast<StBuilding>().Single(z => z.id == b.id).lvl);
        Assert.Equal(gems - price, StorageStruct.my.diamond);
    }

    [Fact]
    public void FinishNowWithTooFewGemsLeadsToTheShop()
    {
        Start();
        int gems = StorageStruct.my.diamond;
        // With no gems, the finish click below gets the DiaNotEnough alert instead of finishing.
        Stock(u => u.diamond = 0);
        StBuilding b = Building(8);
        Select(b.x + 1, b.y + 1);
        BarClick("clickUpgradeBtn");
        Click(Panels + NPanelManager.topPanel.name, "clickUpgradeBtn");
        BarClick("clickFinishNowBtn");
        Assert.Equal(UIPAlert.AlertViewType.DiaNotEnough, UIPAlert.self.viewType);
        Assert.True(b.cooldown > 0);
        Click(Panels + "UIPAlert", "clickDiaNotEnoughView");
        Assert.Same(UIPShop.self, NPanelManager.topPanel);
        // The alert's button leads to the shop with VW_Type 2.
        Assert.Equal(2, UIPShop.self.VW_Type);
        Click(Panels + "UIPShop", "clickCloseView");
        // cancelling the upgrade gives back half its cost
        int elixir = StorageStruct.my.elixir;
        Select(b.x + 1, b.y + 1);
        BarClick("clickCancelBtn");
        Click(Panels + "UIPAlert", "clickSureBtn");
        Assert.Equal(0, b.cooldown);
        // The upgrade's 2500 elixir were taken at the start, and half of it, 1250, comes back.
        Assert.Equal(elixir + 2500 / 2, StorageStruct.my.elixir);
        // Restoring the gems logs in again, so the level and the elixir below are checked after
        // the reload.
        Stock(u => u.diamond = gems);
        Assert.Equal(1, StorageStruct.my.buildings.Cast<StBuilding>().Single(z => z.id == b.id).lvl);
        Assert.Equal(elixir + 2500 / 2, StorageStruct.my.elixir);
    }

    [Fact]
    public void CancellingANewBuildingRemovesItAndRefundsHalf()
    {
        Start();
        int gold = StorageStruct.my.gold;
        Shop(3, u => u.bEntity != null && u.bEntity.GID == 10);
        SBuilding sb = (SBuilding)GLVar.selectedUnit;
        Vector2 at = Place(new Vector2(sb.stBuilding.x, sb.stBuilding.y), 3);
        // GID 10 costs 1000 gold when placed. Cancelling returns 500 and hides the unit.
        Assert.Equal(gold - 1000, StorageStruct.my.gold);
        Select((int)at.x + 1, (int)at.y + 1);
        BarClick("clickCancelBtn");
        Click(Panels + "UIPAlert", "clickSureBtn");
        Assert.Equal(gold - 500, StorageStruct.my.gold);
        Assert.False(sb.gameObject.activeSelf);
        ReturnHome();
        Assert.DoesNotContain(StorageStruct.my.buildings.Cast<StBuilding>(), z => z.x == (int)at.x && z.y == (int)at.y);
        Assert.Equal(gold - 500, StorageStruct.my.gold);
    }

    // ---- boost and collect -----------------------------------------------------------

    [Fact]
    public void BoostingAMineCostsGemsAndSpeedsItUp()
    {
        Start();
        StBuilding mine = Building(5);
        int gems = StorageStruct.my.diamond;
        Select(mine.x + 1, mine.y + 1);
        BarClick("clickBoostBtn");
        // The boost takes 5 gems at once.
        Assert.Equal(gems - 5, StorageStruct.my.diamond);
        // A fresh UISubstanceDataEntity pointed at the mine's tile reports its speed multiple,
        // which must be above 1 while the boost lasts.
        UISubstanceDataEntity u = new UISubstanceDataEntity();
        u.sfObject = GLVar.lattices[mine.x + 1, mine.y + 1];
        Assert.True(u.getSpeedMultiple() > 1);
        ReturnHome();
        Assert.Equal(gems - 5, StorageStruct.my.diamond);
        // After the reload the stored boost end must still lie after the current time.
        Assert.True(StorageStruct.my.getresourceFactorys(mine.id).speedEnd > Toolkit.DateEx.newDateLong(false));
    }

    /// <summary>Selects the pump (a tap on its full bubble collects first) and collects with its Collect button; returns the elixir before and the yield.</summary>
    static int[] Collect(StBuilding pump)
    {
        Select(pump.x + 1, pump.y + 1);
        // Up to 5 seconds of frames are run until a Collect button shows on the bar.
        Assert.True(Scene.RunUntil(() => UIMainBotAnchor.self.BotWrapBox.GetComponentsInChildren<CellMainBotBtn>().Any(b => b.clickFunStr == "clickCollectBtn"), 5));
        // The elixir and the yield shown are read just before the click and returned for the
        // caller to check.
        int[] r = { StorageStruct.my.elixir, ((SBuilding)GLVar.selectedUnit).getResourcesYield() };
        BarClick("clickCollectBtn");
        return r;
    }

    [Fact]
    public void CollectingAPumpAddsItsYieldCappedByTheStorage()
    {
        Start();
        StBuilding pump = Building(3);
        int[] c = Collect(pump);
        Assert.True(c[1] > 0);
        // Up to 2 extra elixir is allowed for what the pump adds during the click's 0.2 s of
        // frames.
        Assert.InRange(StorageStruct.my.elixir, c[0] + c[1], c[0] + c[1] + 2);
        int elixir = StorageStruct.my.elixir;
        ReturnHome();
        Assert.Equal(elixir, StorageStruct.my.elixir);

        // near full: the yield stops at the storage's capacity
        Stock(u => u.elixir = StorageStruct.my.getMaxElixir() - 2);
        SBuilding sb = (SBuilding)GLVar.lattices[pump.x + 1, pump.y + 1];
        Assert.True(Scene.RunUntil(() => sb.getResourcesYield() > 4, 10));
        Collect(pump);
        Assert.Equal(StorageStruct.my.getMaxElixir(), StorageStruct.my.elixir);
        Stock(u => u.elixir = 5000);
    }

    // ---- move -----------------------------------------------------------------------------

    [Fact]
    public void MovesABuildingAndAWallRow()
    {
        Start();
        StBuilding lab = Building(8);
        Vector2 to = FreeSpot(4);
        Select(lab.x + 1, lab.y + 1);
        // This is DragTo's arithmetic, applied from the stored corner to the free spot.
        Assert.Equal("", Scene.Do("drag selected " + 27 * ((to.x - lab.x) - (to.y - lab.y)) + " " + -21 * ((to.x - lab.x) + (to.y - lab.y))));
        Scene.Run(0.5f);
        Assert.Equal((int)to.x, lab.x);
        Assert.Equal((int)to.y, lab.y);

        // three walls in a row (a wall is built at once), then the row is selected and moved down one tile
        Vector2 w = FreeSpot(3);
        Shop(3, u => u.bEntity != null && u.bEntity.GID == 11);
        for (int i = 0; i < 3; i++)
        {
            // a finished wall offers the next segment at once
            SBuilding sb = (SBuilding)GLVar.selectedUnit;
            Assert.Equal(STown.State.add, GLVar.state);
            DragTo(sb.stBuilding.x, sb.stBuilding.y, w.x + i, w.y);
            Click("selected/panelAdd", "addClick");
        }
        // delClick dismisses the extra wall that is offered after the third.
        Click("selected/panelAdd", "delClick");
        // The middle wall is tapped on its own tile, without the +1 used for larger buildings.
        Select((int)w.x + 1, (int)w.y);
        BarClick("clickBtnSelectWall");
        Assert.Equal(3, STown.self.selectWalls.Count);
        // turned about the middle wall (along y now), then moved one tile along y
        BarClick("clickBtnWallRotate");
        // -27, -21 is one tile along y (dx = 0, dy = 1). After the turn the walls run along y at x
        // = w.x + 1, and the move puts them at y = w.y to w.y + 2, as checked below.
        Assert.Equal("", Scene.Do("drag selected " + -27 + " " + -21));
        Scene.Run(0.5f);
        ReturnHome();
        Assert.Contains(StorageStruct.my.buildings.Cast<StBuilding>(), z => z.id == lab.id && z.x == (int)to.x && z.y == (int)to.y);
        for (int i = 0; i < 3; i++)
            Assert.True(StorageStruct.my.buildings.Cast<StBuilding>().Any(z => z.buildingId == 11 && z.x == (int)w.x + 1 && z.y == (int)w.y + i),
                "walls at " + string.Join(";", StorageStruct.my.buildings.Cast<StBuilding>().Where(z => z.buildingId == 11).Select(z => z.x + "," + z.y)) + " row from " + w);
    }

    // ---- obstacles ----------------------------------------------------------------------------

    [Fact]
    public void RemovesAnObstacleForItsCostAndGetsItsLoot()
    {
        Start();
        // Tombstones are left out here, because the next test clears them by a tap instead.
        StObstacle o = StorageStruct.my.obstacles.Cast<StObstacle>().First(z => z.obstacle().Name != "TombStone" && z.cooldown == 0);
        Database.Obstacle row = o.obstacle();
        // getResAfterReCount with 0 serves as the current amount of the obstacle's clear resource,
        // so the click must lower it by ClearCost.
        int before = UIDataUtil.getResAfterReCount(row.ClearResource, 0), gems = StorageStruct.my.diamond, exp = StorageStruct.my.exp;
        // Obstacles are tapped at their stored x, y.
        Select(o.x, o.y);
        BarClick("clickRemoveBtn");
        Assert.Equal(before - row.ClearCost, UIDataUtil.getResAfterReCount(row.ClearResource, 0));
        Assert.True(o.cooldown > 0);
        // Game time runs two seconds past the clear time, and one second of frames lets the tile
        // empty.
        GameHost.Run(row.ClearTimeSeconds + 2);
        Scene.Run(1);
        Assert.Null(GLVar.lattices[o.x, o.y]);
        Assert.Equal(gems + row.LootCount, StorageStruct.my.diamond);
        // The exp may have rolled over into a new level, so a level above 1 also passes.
        Assert.True(StorageStruct.my.exp > exp || StorageStruct.my.lvl > 1);
        ReturnHome();
        Assert.DoesNotContain(StorageStruct.my.obstacles.Cast<StObstacle>(), z => z.id == o.id);
        Assert.Equal(gems + row.LootCount, StorageStruct.my.diamond);
    }

    [Fact]
    public void ObstaclesGrowBackAndTombstonesAreClearedForTheirLoot()
    {
        Start();
        // the village was attacked (the defence log's battle left tombstones) and left alone for five respawn times (globals 7):
        // five tries, as each looks for room from a random tile
        server::GameServer.Game g = server::GameServer.Server.Shared().game;
        int before;
        lock (g)
        {
            server::GameServer.User me = g.UserById(StorageStruct.my.id);
            // The date goes back five respawn periods plus 60, times 1000. With a global of 600,
            // for example, 1000 * 3060 is taken off Now().
            me.u.lastBuildObstaclesDate = server::GameServer.Game.Now() - 1000L * (UIDataUtil.getGlobalById(7).NumberValue * 5 + 60);
            before = me.obstacles.Count;
        }
        ReturnHome();
        // The server's obstacle count is read under the same lock.
        lock (g) Assert.True(g.UserById(StorageStruct.my.id).obstacles.Count > before, "no obstacle grew");
        int elixir = StorageStruct.my.elixir, tombs = GLVar.tombStones.Count;
        Assert.True(tombs > 0, "no tombstone");
        // a tap on a tombstone clears them all (it is found by its path: a tombstone holds no map tile)
        SMapUnit tomb = GLVar.tombStones.Cast<SMapUnit>().First();
        string path = tomb.name;
        // The path is built from the tombstone up through its parents to the root, so press names
        // the object itself.
        for (Transform t = tomb.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        Assert.Equal("", Scene.Do("press " + path));
        Scene.Run(1);
        // Each tombstone gives 10 elixir, so 3 tombstones add 30.
        Assert.Equal(elixir + 10 * tombs, StorageStruct.my.elixir);
        Assert.Empty(GLVar.tombStones);
        ReturnHome();
        Assert.DoesNotContain(StorageStruct.my.obstacles.Cast<StObstacle>(), z => z.obstacle().Name == "TombStone");
        Assert.Equal(elixir + 10 * tombs, StorageStruct.my.elixir);
    }

    // ---- builder hut --------------------------------------------------------------------------

    [Fact]
    public void ABuilderHutCostsGemsThatGrowWithTheBuilders()
    {
        Start();
        int builders = StorageStruct.my.builder(), gems = StorageStruct.my.diamond;
        int price = UIDataUtil.getWorkerHousePrice(builders);
        // One builder makes the next hut cost 250 gems, and two builders make it cost more.
        Assert.Equal(250, UIDataUtil.getWorkerHousePrice(1));
        Assert.True(UIDataUtil.getWorkerHousePrice(2) > UIDataUtil.getWorkerHousePrice(1));
        Click(Panels + "UIPMyAnchor", "clickBuilders");
        // The first cell of the builders list gives a GID 16 unit. Placing it spends the price in
        // gems and adds one builder.
        Click(Table + "00000");
        SBuilding sb = (SBuilding)GLVar.selectedUnit;
        Assert.Equal(16, sb.stBuilding.buildingId);
        // The hut is placed in a free 2-tile spot.
        Place(new Vector2(sb.stBuilding.x, sb.stBuilding.y), 2);
        Assert.Equal(gems - price, StorageStruct.my.diamond);
        Assert.Equal(builders + 1, StorageStruct.my.builder());
        ReturnHome();
        Assert.Equal(builders + 1, StorageStruct.my.builder());
        Assert.Equal(gems - price, StorageStruct.my.diamond);
    }
}
