/*
 * Plays the battle side of the game end to end by feeding scripted clicks and map taps to the
 * running client through Scene.Do and waiting on UI state with Scene.RunUntil. Begin brings each
 * test to the home village whatever the last one left open. Arm edits the in-process server's user
 * record under a lock, then forces a relogin so the client loads the new army. FindMatch and
 * InBattle wait until a target village is fully loaded, and GoHome waits for the home view after
 * each flow. Checks compare client balances taken before a battle with those after the relogin,
 * and some read the server's records to confirm what the client reported.
 */
extern alias server;
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs here: find a match, the battle, campaign, return home, revenge, replay, visit.
public class BattleJobsTests
{
    /// <summary>
    /// Prefix of the UI panel root that every click path and Label lookup is built on.
    /// </summary>
    const string P = "NPanelManager/uiPanelRoot/";

    /// <summary>
    /// Each read goes through Server.Shared(), the server object living in this test process; the
    /// tests lock its game object before reading or writing user records.
    /// </summary>
    static server::GameServer.Game Server { get { return server::GameServer.Server.Shared().game; } }

    /// <summary>Attack, then the normal search, up to the target village with its scouting time running.</summary>
    static void FindMatch()
    {
        Scene.Do("click " + P + "UIPMyAnchor clickAttack");
        // The attack button only opens the map; the normal search is a second click on it.
        Assert.True(Scene.RunUntil(() => UIPAttackMap.self.isActive, 3), "no attack map");
        Scene.Do("click " + P + "UIPAttackMap clickLtNormalBtn");
        // Only does anything when the player holds a shield, so it is called after every search or
        // revenge.
        ConfirmShieldLoss();
        // Waiting for the target panel alone is not enough: InBattle also waits for the cloud
        // transition to close and the target to be stored.
        Assert.True(InBattle(), "no target village");
    }

    /// <summary>With a shield up (bought in the shop), attacking asks first whether to drop it.</summary>
    static void ConfirmShieldLoss()
    {
        // Returning at once keeps the helper harmless for callers without a shield.
        if (StorageStruct.my.shield <= 0) return;
        Assert.True(Scene.RunUntil(() => UIPAlert.self.isActive, 2), "no shield question");
        Scene.Do("click " + P + "UIPAlert clickSureBtn");
    }

    /// <summary>Starts at the home village, whatever an earlier test left open.</summary>
    static void Begin()
    {
        Scene.Start();
        // A relogin is skipped only when the scene is already home with neither the attack map nor
        // the mail view open; otherwise goToSelfView reloads the home village.
        if (Scene.Home && !UIPAttackMap.self.isActive && !UIPMail.self.isActive) return;
        UIDataUtil.goToSelfView();
        GoHome();
    }

    static bool InBattle()
    {
        // All three must hold: target panel shown, cloud transition closed and
        // StorageStruct.targert set, within 20 seconds.
        return Scene.RunUntil(() => UIPAttackTarget.self.isActive && !GLVar.isOpenCloud && StorageStruct.targert != null, 20);
    }

    static void GoHome()
    {
        // The cloud check makes sure the home village has finished loading, not just started.
        Assert.True(Scene.RunUntil(() => Scene.Home && !GLVar.isOpenCloud, 20), "not home again");
    }

    /// <summary>The stand-in server gives the player an army (and lightning spells); a fresh login (home again) shows it.</summary>
    static void Arm(int spells = 0)
    {
        server::GameServer.Game g = Server;
        lock (g)
        {
            // The record is found by the client's own player id, so client and server agree on the
            // user.
            server::GameServer.User u = g.UserById(StorageStruct.my.id);
            // Troop counts are overwritten, not added; kind 2 is the Archer in the shipped tables,
            // and the tests drop 10 of kind 1 and 5 archers.
            u.troops[1] = 10;
            u.troops[2] = 5;
            int had;
            // Spells are added to what the user had, a missing key counting as 0; for example 2
            // held and spells = 1 gives 3.
            u.spells[1] = (u.spells.TryGetValue(1, out had) ? had : 0) + spells;
        }
        // The client only sees the server's change after this relogin.
        UIDataUtil.goToSelfView();
        GoHome();
    }

    /// <summary>Opens the defence log and returns the cell of the stored village's attack (the server's start gives each user one).</summary>
    static CellEmail DefenceLog()
    {
        Scene.Do("click " + P + "UIPMyAnchor clickMail");
        // Filled inside the RunUntil lambda, so the cell found on the last poll is the one
        // returned.
        CellEmail cell = null;
        // The defence log is matched by the server's stored rival id rather than by position in
        // the list.
        int rival = Server.rival.u.id;
        // Only cells active in the hierarchy count, so a hidden cell with the same attacker is
        // never picked.
        Assert.True(Scene.RunUntil(() => (cell = UIPMail.self.GetComponentsInChildren<CellEmail>().FirstOrDefault(c => c.gameObject.activeInHierarchy && c.oneAttackMail.enemyUserId == rival)) != null, 5), "no defence log");
        return cell;
    }

    static string Label(string path)
    {
        // Reads the label text at the full path; the asserts compare it with numbers turned into
        // strings.
        return Engine.FindPath(P + path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void FindAMatchPaysTheSearchShowsTheTargetsLootAndNextSearchesAgain()
    {
        Begin();
        // The search cost is read before searching, since each search, first or next, charges it
        // once.
        int gold = StorageStruct.my.gold, cost = UIDataUtil.getMatchCost();
        FindMatch();
        Assert.Equal(gold - cost, StorageStruct.my.gold);
        Assert.Equal(StorageStruct.attLoot.lootGold + "", Label("UIPAttackTarget/lootGold"));
        Assert.True(StorageStruct.attLoot.lootGold > 0);
        Scene.Do("click " + P + "UIPAttackTarget clickNextPlayer");
        Assert.True(InBattle(), "no next target");
        // Two searches cost twice; for example 1000 gold with a cost of 10 leaves 980.
        Assert.Equal(gold - 2 * cost, StorageStruct.my.gold);
        // before any troop is down, going home is free and the server keeps the paid balance
        Scene.Do("click " + P + "UIPAttackTarget clickGoToHome");
        GoHome();
        // After the relogin the server's balance shows the same two charges.
        Assert.Equal(gold - 2 * cost, StorageStruct.my.gold);
    }

    [Fact]
    public void WithoutTroopsTheAttackMapStaysShut()
    {
        Begin();
        ArrayList troops = StorageStruct.my.characters;
        // Only the client's list is emptied; the server still holds the troops.
        StorageStruct.my.characters = new ArrayList();
        try
        {
            Scene.Do("click " + P + "UIPMyAnchor clickAttack");
            Scene.Run(0.5f);
            // Without troops the attack button neither opens the map nor leaves the home view.
            Assert.False(UIPAttackMap.self.isActive);
            Assert.True(Scene.Home);
        }
        finally
        {
            // Restored in finally so later tests, sharing the static state, see the army again
            // even if an assert failed.
            StorageStruct.my.characters = troops;
        }
    }

    /// <summary>A free tile (no placing edge) near building b, nearer its middle than any other building's.</summary>
    static Vector2 DropBeside(SMapUnit b)
    {
        // Every defending building, to compare distances from a candidate tile.
        SMapUnit[] all = SCfg.self.battle.defense.buildings.Cast<SMapUnit>().ToArray();
        int n = b.tiled._num, mx = (int)b.mapXY.x, my = (int)b.mapXY.y;
        // Rings d = 1 to 5 grow outward from the n x n footprint at mapXY; a ring covers x from mx
        // - d to mx + n + d - 1, and likewise y.
        for (int d = 1; d < 6; d++)
            for (int x = mx - d; x < mx + n + d; x++)
                for (int y = my - d; y < my + n + d; y++)
                {
                    Vector2 t = new Vector2(x, y);
                    // Tiles off the 40 x 40 map or marked in GLVar.edges are skipped.
                    if (x < 0 || y < 0 || x > 39 || y > 39 || GLVar.edges[x, y] != null) continue;
                    // A tile is taken when b is the building whose centre (mapXY plus n/2) lies
                    // closest to the tile's centre; for b at (10,10) with n = 3, tile (9,11) has
                    // centre (9.5,11.5) and lies 2 from b's centre (11.5,11.5).
                    if (all.OrderBy(u => Vector2.Distance(u.mapXY + Vector2.one * (u.tiled._num / 2f), t + Vector2.one * 0.5f)).First() == b) return t;
                }
        // Returned when no tile in the rings qualifies.
        return new Vector2(-1, -1);
    }

    [Fact]
    public void TroopsDestroyTheTownHallForAStarLootItAndTheLootIsHomeAfterTheEnd()
    {
        Begin();
        Arm();
        FindMatch();
        SMapUnit hall = GLVar.town_Hall;
        // Kept to look up the defender's mail on the server after the battle.
        int target = StorageStruct.targert.id;
        Vector2 drop = DropBeside(hall);
        int gold = StorageStruct.my.gold, elixir = StorageStruct.my.elixir, points = StorageStruct.my.points;
        // on a building's footprint the drop is refused; beside the Town_Hall it is taken
        Scene.Do("tap " + (hall.mapXY.x + 1) + " " + (hall.mapXY.y + 1));
        // The tap on the footprint deployed nothing, so the run list is still empty.
        Assert.Empty(SCfg.self.battle.offense.runCharacters);
        // Each tap drops one of the 10 troops of kind 1 that Arm gave.
        for (int i = 0; i < 10; i++) Scene.Do("tap " + drop.x + " " + drop.y);
        Assert.Equal(10, SCfg.self.battle.offense.runCharacters.Count);
        // and the archers, that shoot from a distance
        Scene.Do("click " + PathOf(Troop("Archer").transform));
        for (int i = 0; i < 5; i++) Scene.Do("tap " + drop.x + " " + drop.y);
        // Five archers on top of the ten earlier give 15 deployed.
        Assert.Equal(15, SCfg.self.battle.offense.runCharacters.Count);
        Assert.True(Scene.RunUntil(() => hall.isDead, 30), "the Town_Hall stands");
        // A destroyed building leaves the defence's building list.
        Assert.DoesNotContain(hall, SCfg.self.battle.defense.buildings.Cast<SMapUnit>());
        Assert.True(StorageStruct.attLoot.attStarNum >= 1);
        Assert.True(StorageStruct.attLoot.attGetGold > 0 && StorageStruct.attLoot.attGetElixir > 0);
        int lootGold = StorageStruct.attLoot.attGetGold, lootElixir = StorageStruct.attLoot.attGetElixir;
        // the end by the user: confirm, then the end panel with the stars, loot and trophies
        Scene.Do("click " + P + "UIPAttackTarget clickGoToHome");
        // Once troops are down, leaving asks for confirmation, unlike the free return before any
        // drop.
        Scene.Do("click " + P + "UIPAlert clickSureBtn");
        Assert.True(Scene.RunUntil(() => UIPAttackEnd.self.isActive, 5), "no end panel");
        Assert.Equal(lootGold + "", Label("UIPAttackEnd/boxGet1"));
        Assert.Equal(lootElixir + "", Label("UIPAttackEnd/boxGet2"));
        int won = StorageStruct.attLoot.attPoint;
        Assert.True(won > 0);
        Assert.Equal(won + "", Label("UIPAttackEnd/boxGet3"));
        // The show dump of the scene carries the stars line of the end panel.
        Assert.Contains("starsObj: " + StorageStruct.attLoot.attStarNum + " of 3 stars", Scene.Do("show"));
        // home again is a fresh login: the server gave the loot and the trophies
        Scene.Do("click " + P + "UIPAttackEnd clickOverAttackBtn");
        GoHome();
        // Loot is capped at storage capacity; for example 900 gold, 300 looted and a maximum of
        // 1000 give 1000.
        Assert.Equal(System.Math.Min(gold + lootGold, StorageStruct.my.getMaxGold()), StorageStruct.my.gold);
        Assert.Equal(System.Math.Min(elixir + lootElixir, StorageStruct.my.getMaxElixir()), StorageStruct.my.elixir);
        Assert.Equal(points + won, StorageStruct.my.points);
        // the batched reports made the defender's log: the troops dropped, the star and the loot
        lock (Server)
        {
            // The first mail in the defender's list must be this attack.
            var m = Server.UserById(target).attackMails[0];
            Assert.Equal(StorageStruct.my.id, m.enemyUserId);
            Assert.Equal(1, m.star);
            Assert.Equal(lootGold, m.robGold);
            // The first character entry of the mail holds the 10 troops dropped first.
            Assert.Equal(10, ((server::CocService.NAttackMailObject)m.attackMailCharacters[0]).num);
        }
    }

    [Fact]
    public void TheCampaignAttacksAnNpcBaseWhoseLootComesHome()
    {
        Begin();
        // One lightning spell on top of the army, for the cast below.
        Arm(1);
        Scene.Do("click " + P + "UIPMyAnchor clickAttack");
        Assert.True(Scene.RunUntil(() => UIPAttackMap.self.isActive, 3), "no attack map");
        // The first campaign base is chosen first, then attacked from the same cell.
        Scene.Do("click " + P + "UIPAttackMap/pveBtnBoxObj/000 clickToChoosePvE");
        Scene.Do("click " + P + "UIPAttackMap/pveBtnBoxObj/000 clickToAttackPvE");
        Assert.True(InBattle(), "no npc base");
        Assert.True(UIPAttackTarget.self.isPVE);
        // A campaign base shows no scouting time.
        Assert.Equal("", Label("UIPAttackTarget/timeVal"));
        SMapUnit storage = SCfg.self.battle.defense.buildings.Cast<SMapUnit>().First(u => u is SGold_Storage);
        Vector2 drop = DropBeside(storage);
        int gold = StorageStruct.my.gold, points = StorageStruct.my.points;
        // a lightning spell on the storage, then the troops beside it
        CellAttArmy spell = UIPAttackTarget.self.GetComponentsInChildren<CellAttArmy>().First(c => c.vwType == 1 && c.uade.StAttA.dataType == UIDataUtil.DataType.Magic);
        // Count before the cast, to check that one is used.
        int spells = spell.uade.StAttA.num;
        Scene.Do("click " + PathOf(spell.transform));
        Scene.Do("tap " + (storage.mapXY.x + 1) + " " + (storage.mapXY.y + 1));
        Assert.Equal(spells - 1, spell.uade.StAttA.num);
        // The spell must lower the storage below the table's full Hitpoints for its level.
        Assert.True(Scene.RunUntil(() => storage.currHitpoints < ((SBuilding)storage).stBuilding.building().Hitpoints, 5), "the spell did no harm");
        Scene.Do("click " + PathOf(Troop("Barbarian").transform));
        for (int i = 0; i < 10; i++) Scene.Do("tap " + drop.x + " " + drop.y);
        Assert.True(Scene.RunUntil(() => storage.isDead, 25), "the storage stands");
        int loot = StorageStruct.attLoot.attGetGold;
        Assert.True(loot > 0);
        Scene.Do("click " + P + "UIPAttackTarget clickGoToHome");
        Scene.Do("click " + P + "UIPAlert clickSureBtn");
        Assert.True(Scene.RunUntil(() => UIPAttackEnd.self.isActive, 5), "no end panel");
        Scene.Do("click " + P + "UIPAttackEnd clickOverAttackBtn");
        GoHome();
        Assert.Equal(System.Math.Min(gold + loot, StorageStruct.my.getMaxGold()), StorageStruct.my.gold);   // up to the storages' capacity
        Assert.Equal(points, StorageStruct.my.points);                              // a campaign battle takes no trophies
        // After the relogin the player holds a record for the first NPC in the table.
        Assert.NotNull(StorageStruct.my.getMyNPCById(((Database.Npc)data.DNpcs.getAll()[0]).ID));
        // The server's count is one less than before, so the cast reached it.
        lock (Server) Assert.Equal(spells - 1, Server.UserById(StorageStruct.my.id).spells[1]);     // the cast was reported
    }

    [Fact]
    public void RevengeFromTheDefenceLogAttacksTheAttacker()
    {
        Begin();
        Arm();
        CellEmail cell = DefenceLog();
        string attacker = cell.oneAttackMail.enemyUserName;
        // Revenge starts from the log cell and may also ask about the shield.
        Scene.Do("click " + PathOf(cell.transform) + " clickRevengeBtn");
        ConfirmShieldLoss();
        Assert.True(InBattle(), "no revenge target");
        Assert.True(UIPAttackTarget.self.isRevenge);
        // The revenge target is the attacker named in the log.
        Assert.Equal(attacker, StorageStruct.targert.name);
        Assert.False(Engine.FindPath(P + "UIPAttackTarget/botRight").activeSelf);   // no next match in a revenge
        Scene.Do("click " + P + "UIPAttackTarget clickGoToHome");
        GoHome();
    }

    [Fact]
    public void ReplayFromTheDefenceLogDeploysTheRecordedTroops()
    {
        // No Arm here: a replay needs no troops of the player.
        Begin();
        CellEmail cell = DefenceLog();
        Scene.Do("click " + PathOf(cell.transform) + " clickReplayBtn");
        Assert.True(Scene.RunUntil(() => UIPReplayAttack.self.isActive && !GLVar.isOpenCloud, 20), "no replay");
        Assert.Equal(GLVar.Mode.playBack, GLVar.currMode);
        // The replay is done once as many troops are deployed as the recording holds attack
        // points.
        int recorded = SCfg.self.battle.fData.attackPoints.Count;
        Assert.True(recorded > 0);
        Assert.True(Scene.RunUntil(() => SCfg.self.battle.offense.runCharacters.Count == recorded, 10), "the recorded troops were not deployed");
        Scene.Do("click " + P + "UIPReplayAttack clickToGoHome");
        GoHome();
    }

    [Fact]
    public void VisitingTheAttackerFromTheDefenceLogShowsTheirVillage()
    {
        Begin();
        CellEmail cell = DefenceLog();
        string attacker = cell.oneAttackMail.enemyUserName;
        // Clicking the cell itself, not a button on it, opens the visit popup.
        Scene.Do("click " + PathOf(cell.transform));
        Assert.True(Scene.RunUntil(() => UIPVisit.self.isActive, 3), "no visit popup");
        Scene.Do("click " + P + "UIPVisit clickBtn1");
        Assert.True(Scene.RunUntil(() => UIPVisitTarget.self.isActive && !GLVar.isOpenCloud, 20), "no visited village");
        Assert.Equal(GLVar.Mode.visit, GLVar.currMode);
        Assert.Equal(attacker, StorageStruct.targert.name);
        // The visited village is loaded with its own town hall.
        Assert.NotNull(GLVar.town_Hall);
        Scene.Do("click " + P + "UIPVisitTarget clickGotoHome");
        GoHome();
    }

    /// <summary>The battle panel's cell of a troop kind.</summary>
    static CellAttArmy Troop(string name)
    {
        // Spell cells have no character data, so dc != null skips them before comparing the name.
        return UIPAttackTarget.self.GetComponentsInChildren<CellAttArmy>().First(c => c.vwType == 1 && c.uade.StAttA.dc != null && c.uade.StAttA.dc.Name == name);
    }

    static string PathOf(Transform t)
    {
        // Builds the slash path from the root down to t, the form Scene.Do clicks take; for
        // example root, grid, 000 gives "root/grid/000".
        string p = t.name;
        for (Transform x = t.parent; x != null; x = x.parent) p = x.name + "/" + p;
        return p;
    }
}
