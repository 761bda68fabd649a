// Stands in for the game's server: villages (the starter village, building, upgrading, moving,
// selling, obstacles, collecting), the army (training, spells, research) and battles (finding a
// target, the npc bases, the battle report, loot, trophies and the defence log).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CocService;
using Toolkit;

namespace GameServer
{
    public partial class Game
    {
        // ---- villages ------------------------------------------------------------------------

        /// <summary>Free 6x6 slots of the 40x40 map for the starter buildings, Town_Hall first.</summary>
        static readonly int[][] slots = {
            new[] {17, 17}, new[] {11, 17}, new[] {23, 17}, new[] {17, 11}, new[] {17, 23}, new[] {11, 11},
            new[] {23, 11}, new[] {11, 23}, new[] {23, 23}, new[] {5, 17}, new[] {29, 17}, new[] {17, 5},
            new[] {17, 29}, new[] {5, 5}, new[] {29, 29} };

        void starterVillage(User x)
        {
            int[] gids = { DataGid.TownHall, DataGid.WorkerBuilding, DataGid.GoldMine, DataGid.ElixirPump,
                DataGid.GoldStorage, DataGid.ElixirStorage, DataGid.Barrack, DataGid.TroopHousing,
                DataGid.Laboratory, DataGid.Cannon, DataGid.SpellForge };
            int slot = 0;
            foreach (int gid in gids)
            {
                if (tables.buildings.Count > 0 && tables.Building(gid, 1) == null) continue;
                while (slot < slots.Length && overlapsCastle(slots[slot])) slot++;
                if (slot >= slots.Length) break;
                addBuilding(x, gid, slots[slot][0], slots[slot][1]);
                slot++;
            }
            List<int> obs = tables.ObstacleIds();
            int[][] places = { new[] {35, 3}, new[] {3, 35}, new[] {34, 34}, new[] {9, 2}, new[] {2, 9}, new[] {2, 2} };
            int i = 0;
            foreach (int[] p in places)
            {
                if (i == 4) break;
                if (overlapsCastle(p, 3)) continue;
                Obs b = new Obs();
                b.n = new NObstacle { id = NextId(), obstacleId = obs[i % obs.Count], uid = x.u.id, x = p[0], y = p[1] };
                x.obstacles.Add(b);
                i++;
            }
            x.troops[1] = 10;
            x.troops[2] = 5;
        }

        /// <summary>The village the guide starts from; its steps build on fixed tiles right of and below the Town_Hall.</summary>
        void guideVillage(User x)
        {
            addBuilding(x, DataGid.TownHall, 17, 17);
            addBuilding(x, DataGid.WorkerBuilding, 12, 18);
            addBuilding(x, DataGid.GoldMine, 11, 12);
            addBuilding(x, DataGid.TroopHousing, 5, 18);       // the camp step 8 fills with troops
            if (tables.npcs.Count > 0) x.u.lastNpcId = tables.npcs[0].ID;   // step 9 attacks the first campaign level
            List<int> obs = tables.ObstacleIds();
            int[][] places = { new[] {35, 3}, new[] {3, 35}, new[] {34, 34}, new[] {9, 2} };
            for (int i = 0; i < places.Length; i++)
                x.obstacles.Add(new Obs { n = new NObstacle { id = NextId(), obstacleId = obs[i % obs.Count], uid = x.u.id, x = places[i][0], y = places[i][1] } });
        }

        /// <summary>A starter slot that no building of the village covers yet.</summary>
        int[] freeSlot(User x)
        {
            foreach (int[] s in slots)
                if (!overlapsCastle(s) && !x.buildings.Any(b => b.n.x < s[0] + 6 && s[0] < b.n.x + 6 && b.n.y < s[1] + 6 && s[1] < b.n.y + 6))
                    return s;
            return null;
        }

        /// <summary>The client puts a broken clan castle at globals 101/102 when the village has none.</summary>
        bool overlapsCastle(int[] s, int size = 6)
        {
            int gx = tables.Global(101, -100), gy = tables.Global(102, -100);
            return gx + 4 > s[0] && s[0] + size > gx && gy + 4 > s[1] && s[1] + size > gy;
        }

        Bld addBuilding(User x, int gid, int px, int py)
        {
            Bld b = new Bld();
            b.n = new NBuilding { id = NextId(), bid = gid, uid = x.u.id, lvl = 1, x = px, y = py };
            x.buildings.Add(b);
            addFactory(x, b, Now());
            return b;
        }

        /// <summary>A mine or pump gets its harvest record once it stands (as SBuilding's build end adds it), a barracks its training queue.</summary>
        void addFactory(User x, Bld b, long now)
        {
            int gid = b.n.bid;
            if (b.end == 0 && (gid == DataGid.GoldMine || gid == DataGid.ElixirPump || gid == 24))
                x.resourceFactorys.Add(new NResourceFactory { clientId = b.n.id, lastHarvestDate = now });
            if (gid == DataGid.Barrack)
                x.characterFactorys.Add(new NCharacterFactory { userBuildingId = b.n.id, items = new ArrayList() });
        }

        int startingStock(string res)
        {
            if (tables.buildings.Count == 0) return 1000;
            int cap = 0;
            foreach (int gid in new[] { DataGid.TownHall, DataGid.GoldStorage, DataGid.ElixirStorage })
            {
                Database.Building b = tables.Building(gid, 1);
                if (b != null) cap += res == "Gold" ? b.MaxStoredGold : b.MaxStoredElixir;
            }
            return Math.Min(Math.Max(cap, 0), 5000);
        }

        /// <summary>Timers that ran out while nobody was looking are finished as the client would.</summary>
        void finishDue(User x, long now)
        {
            foreach (Bld b in x.buildings)
                if (b.end > 0 && b.end <= now) finishBuilding(x, b);
            foreach (Obs b in x.obstacles.ToList())
                if (b.end > 0 && b.end <= now) clearObstacle(x, b.n.id);
        }

        /// <summary>The level goes up for an upgrade; the experience is two per minute of the build time.</summary>
        void finishBuilding(User x, Bld b)
        {
            if (b.upgrading && (tables.buildings.Count == 0 || tables.Building(b.n.bid, b.n.lvl + 1) != null)) b.n.lvl++;
            long built = b.upgrading || b.end == 0 ? 0 : Math.Min(b.end, Now());
            b.upgrading = false;
            b.end = 0;
            if (built > 0 && b.n.bid != DataGid.Barrack) addFactory(x, b, built);   // a new mine or pump produces from then on
            b.n.upgradeTm = 0;
            addExp(x, (int)(tables.BuildMs(b.n.bid, b.n.lvl) / 60000) * 2);
        }

        ArrayList buildingsOf(User x, long now)
        {
            ArrayList l = new ArrayList();
            Bld th = x.buildings.Find(b => b.n.bid == DataGid.TownHall);
            if (th != null) l.Add(th.n);
            foreach (Bld b in x.buildings)
            {
                b.n.upgradeTm = b.end > 0 ? Math.Max(1, b.end - now) : 0;
                if (b != th) l.Add(b.n);
            }
            return l;
        }

        ArrayList obstaclesOf(User x, long now)
        {
            ArrayList l = new ArrayList();
            foreach (Obs b in x.obstacles)
            {
                b.n.cooldown = b.end > 0 ? Math.Max(1, b.end - now) : 0;
                l.Add(b.n);
            }
            return l;
        }

        ArrayList troopsOf(User x)
        {
            ArrayList l = new ArrayList();
            foreach (var p in x.troops)
                if (p.Value > 0) l.Add(new NCharacter { id = p.Key, uid = x.u.id, num = p.Value, lvl = x.Lvl(x.troopLvls, p.Key) });
            return l;
        }

        ArrayList spellsOf(User x)
        {
            ArrayList l = new ArrayList();
            foreach (var p in x.spells)
                if (p.Value > 0) l.Add(new NSpell { id = p.Key, uid = x.u.id, num = p.Value, lvl = x.Lvl(x.spellLvls, p.Key) });
            return l;
        }

        /// <summary>Storage capacity as StUser.getMaxGold/getMaxElixir count it: the Town_Hall and the finished storages.</summary>
        int capacity(User x, string res)
        {
            int max = 0;
            foreach (Bld b in x.buildings)
            {
                bool isNew = b.end > 0 && !b.upgrading;
                Database.Building row = tables.Building(b.n.bid, Math.Max(1, b.n.lvl));
                if (row == null) continue;
                if (b.n.bid == DataGid.TownHall || (!isNew && b.n.bid == (res == "Gold" ? DataGid.GoldStorage : DataGid.ElixirStorage)))
                    max += res == "Gold" ? row.MaxStoredGold : row.MaxStoredElixir;
            }
            return max;
        }

        void spend(User x, string res, int amount)
        {
            add(x, res, -amount);
        }

        /// <summary>Gold and elixir stop at the storages' capacity, as UIDataUtil.getResAfterReCount caps them.</summary>
        void add(User x, string res, int amount)
        {
            int cap = tables.buildings.Count == 0 ? int.MaxValue : capacity(x, res);
            switch (res)
            {
                case "Gold": x.u.gold = Math.Min(cap, Math.Max(0, x.u.gold + amount)); break;
                case "Elixir": x.u.elixir = Math.Min(cap, Math.Max(0, x.u.elixir + amount)); break;
                case "DarkElixir": x.u.darkElixir = Math.Max(0, x.u.darkElixir + amount); break;
                case "Diamonds": x.u.diamond = Math.Max(0, x.u.diamond + amount); break;
            }
        }

        /// <summary>Housing left in the army camps, as the client counts it (a camp still being built holds none).</summary>
        int troopRoom(User x)
        {
            int room = 0;
            foreach (Bld b in x.buildings)
                if (b.n.bid == DataGid.TroopHousing && (b.upgrading || b.end == 0 || b.n.lvl > 1))
                {
                    Database.Building d = tables.Building(b.n.bid, b.n.lvl);
                    room += d == null ? 20 : d.HousingSpace;
                }
            foreach (var p in x.troops) room -= p.Value * tables.Space(p.Key, false);
            return room;
        }

        /// <summary>Room left in the (first) spell factory for brewed spells.</summary>
        int spellRoom(User x)
        {
            Bld forge = x.buildings.Find(b => b.n.bid == DataGid.SpellForge);
            Database.Building d = forge == null ? null : tables.Building(forge.n.bid, forge.n.lvl);
            int room = d == null ? 0 : d.HousingSpace;
            foreach (var p in x.spells) room -= p.Value * tables.Space(p.Key, true);
            return room;
        }

        Bld bld(User x, int id) { return x.buildings.Find(b => b.n.id == id); }

        /// <summary>A boost costs the building's BoostCost in gems, as the client takes it.</summary>
        void boostCost(User x, int id)
        {
            Bld b = bld(x, id);
            Database.Building row = b == null ? null : tables.Building(b.n.bid, Math.Max(1, b.n.lvl));
            if (row != null) spend(x, "Diamonds", row.BoostCost);
        }

        static readonly int[] gemBands = { 100, 1000, 10000, 100000, 1000000, 10000000, 100000000 };
        static readonly int[] gemGlobals = { 20, 21, 22, 23, 24, 25, 100 };

        /// <summary>Gems for a missing amount of a resource, as UIDataUtil.getDiamondsCostByRes prices it.</summary>
        int gemsForRes(int amount)
        {
            if (amount <= 0) return 0;
            if (amount <= gemBands[0]) return tables.Global(gemGlobals[0], 1);
            for (int i = 1; i < gemBands.Length; i++)
                if (amount <= gemBands[i])
                {
                    double lo = tables.Global(gemGlobals[i - 1], 0), hi = tables.Global(gemGlobals[i], 0);
                    return (int)Math.Ceiling((hi - lo) / (gemBands[i] - gemBands[i - 1]) * (amount - gemBands[i - 1]) + lo);
                }
            return tables.Global(gemGlobals[gemGlobals.Length - 1], 0);
        }
        Obs obs(User x, int id) { return x.obstacles.Find(b => b.n.id == id); }

        void seen(User x, int clientId) { x.u.maxBuildId = Math.Max(x.u.maxBuildId, clientId); }

        bool Village(string name, Session s, Req r, ReturnStatus rs, List<B2Serial> o)
        {
            User me = s.user;
            long now = Now();
            switch (name)
            {
                // ---- buildings -----------------------------------------------------------------
                case "buildBuilding":
                {
                    bool dia = r.B(); int id = r.I(), gid = r.I(); string res = r.S(); int cost = r.I(), surplus = r.I();
                    int px = r.I(), py = r.I(); r.I();
                    seen(me, id);
                    if (bld(me, id) != null) return true;      // sent again after a reconnect
                    spend(me, gid == DataGid.WorkerBuilding ? "Diamonds" : res, cost);
                    Database.Building row = tables.Building(gid, 1);
                    if (dia && row != null) spend(me, "Diamonds", gemsForRes(row.BuildCost - cost));
                    Bld b = new Bld { n = new NBuilding { id = id, bid = gid, uid = me.u.id, lvl = 1, x = px, y = py } };
                    me.buildings.Add(b);
                    long ms = tables.BuildMs(gid, 1);
                    b.end = ms > 0 ? now + ms : 0;
                    addFactory(me, b, now);
                    if (b.end == 0) finishBuilding(me, b);
                    return true;
                }
                case "upgradeBuilding":
                {
                    bool dia = r.B(); int id = r.I(); string res = r.S(); int cost = r.I(), surplus = r.I();
                    Bld b = bld(me, id);
                    if (b == null) { rs.succ = -2; return true; }
                    if (b.end > 0) return true;                // sent again after a reconnect
                    spend(me, res, cost);
                    Database.Building next = tables.Building(b.n.bid, b.n.lvl + 1);
                    if (dia && next != null) spend(me, "Diamonds", gemsForRes(next.BuildCost - cost));
                    b.upgrading = true;
                    long ms = tables.BuildMs(b.n.bid, b.n.lvl + 1);
                    b.end = now + Math.Max(ms, 0);
                    if (ms <= 0) finishBuilding(me, b);
                    return true;
                }
                case "buildFinish":
                {
                    Bld b = bld(me, r.I());
                    if (b != null && b.end > 0) finishBuilding(me, b);
                    return true;
                }
                case "finishNow":
                {
                    int id = r.I(), left = r.I(), gems = r.I(), surplus = r.I();
                    Bld b = bld(me, id);
                    spend(me, "Diamonds", gems);
                    if (b != null && b.end > 0) finishBuilding(me, b);
                    return true;
                }
                case "cancelBuilding":
                {
                    int id = r.I(); string res = r.S(); int back = r.I(), surplus = r.I();
                    Bld b = bld(me, id);
                    if (b == null) return true;
                    // the client sends no amount: it refunds the cost times the cancel percentage (globals 81)
                    Database.Building row = tables.Building(b.n.bid, b.upgrading ? b.n.lvl + 1 : Math.Max(1, b.n.lvl));
                    if (b.end > 0 && row != null) add(me, row.BuildResource, (int)(row.BuildCost * (tables.Global(81, 50) / 100f)));
                    if (b.upgrading) { b.upgrading = false; b.end = 0; b.n.upgradeTm = 0; }
                    else
                    {
                        me.buildings.Remove(b);
                        me.resourceFactorys.RemoveAll(f => f.clientId == id);
                        me.characterFactorys.RemoveAll(f => f.userBuildingId == id);
                    }
                    return true;
                }
                case "moveBuilding":
                {
                    Bld b = bld(me, r.I());
                    int px = r.I(), py = r.I();
                    if (b != null) { b.n.x = px; b.n.y = py; }
                    return true;
                }
                case "moveBuildings":
                {
                    MoveItems m = r.O<MoveItems>();
                    if (m.items != null)
                        foreach (MoveItem i in m.items)
                        {
                            Bld b = bld(me, i.client);
                            if (b != null) { b.n.x = i.x; b.n.y = i.y; }
                        }
                    return true;
                }
                // ---- traps and decos ---------------------------------------------------------------
                case "buildTrap":
                {
                    bool dia = r.B(); int id = r.I(), trapId = r.I(); string res = r.S(); int cost = r.I();
                    int px = r.I(), py = r.I(); r.I();
                    seen(me, id);
                    spend(me, res, cost);
                    Database.Trap row = tables.traps.Find(z => z.ID == trapId);
                    if (dia && row != null) spend(me, "Diamonds", gemsForRes(row.BuildCost - cost));
                    me.traps.Add(new NTrap { id = id, trapId = trapId, uid = me.u.id, x = px, y = py });
                    return true;
                }
                case "sellTrap":
                {
                    int id = r.I(); string res = r.S(); int back = r.I(); r.I();
                    add(me, res, back);
                    me.traps.RemoveAll(t => t.id == id);
                    return true;
                }
                case "moveTrap":
                {
                    int id = r.I(), px = r.I(), py = r.I();
                    NTrap t = me.traps.Find(z => z.id == id);
                    if (t != null) { t.x = px; t.y = py; }
                    return true;
                }
                case "buildDeco":
                {
                    bool dia = r.B(); int id = r.I(), decoId = r.I(); string res = r.S(); int cost = r.I(), surplus = r.I();
                    int px = r.I(), py = r.I(); r.I();
                    seen(me, id);
                    spend(me, res, cost);
                    Database.Deco row = tables.decos.Find(z => z.ID == decoId);
                    if (dia && row != null) spend(me, "Diamonds", gemsForRes(row.BuildCost - cost));
                    me.decos.Add(new NDeco { id = id, decoId = decoId, uid = me.u.id, x = px, y = py });
                    return true;
                }
                case "sellDeco":
                {
                    int id = r.I(); string res = r.S(); int back = r.I(); r.I(); r.I();
                    add(me, res, back);
                    me.decos.RemoveAll(t => t.id == id);
                    return true;
                }
                case "moveDeco":
                {
                    int id = r.I(), px = r.I(), py = r.I();
                    NDeco t = me.decos.Find(z => z.id == id);
                    if (t != null) { t.x = px; t.y = py; }
                    return true;
                }
                // ---- obstacles -----------------------------------------------------------------
                case "buildObstacle":
                {
                    int id = r.I(), obstacleId = r.I(), px = r.I(), py = r.I();
                    seen(me, id);
                    me.obstacles.Add(new Obs { n = new NObstacle { id = id, obstacleId = obstacleId, uid = me.u.id, x = px, y = py } });
                    me.u.lastBuildObstaclesDate = now;
                    return true;
                }
                case "removeObstacle":
                {
                    bool dia = r.B(); int id = r.I(); string res = r.S(); int cost = r.I(), surplus = r.I();
                    Obs b = obs(me, id);
                    spend(me, res, cost);
                    Database.Obstacle row = b == null ? null : tables.Obstacle(b.n.obstacleId);
                    if (dia && row != null) spend(me, "Diamonds", gemsForRes(row.ClearCost - cost));
                    if (b != null) b.end = now + tables.ClearMs(b.n.obstacleId);
                    return true;
                }
                case "removeObstacleFinish": clearObstacle(me, r.I()); return true;
                case "removeObstacleFinishNow":
                {
                    int id = r.I(), gems = r.I(), surplus = r.I();
                    spend(me, "Diamonds", gems);
                    clearObstacle(me, id);
                    return true;
                }
                case "cancelRemoveObstacle":
                {
                    Obs b = obs(me, r.I());
                    Database.Obstacle row = b == null ? null : tables.Obstacle(b.n.obstacleId);
                    if (b != null && b.end > 0 && row != null) add(me, row.ClearResource, (int)(row.ClearCost * (tables.Global(81, 50) / 100f)));
                    if (b != null) { b.end = 0; b.n.cooldown = 0; }
                    return true;
                }
                case "destoryTombStone":
                {
                    int count = r.I();
                    List<Obs> tombs = me.obstacles.Where(b => isTomb(b.n.obstacleId)).Take(count).ToList();
                    foreach (Obs b in tombs) me.obstacles.Remove(b);
                    Database.Obstacle row = tables.obstacles.Find(z => z.Name == "TombStone");
                    if (row != null) add(me, row.LootResource, row.LootCount * tombs.Count);   // the client adds the loot of each
                    return true;
                }
                // ---- resources -----------------------------------------------------------------
                case "harvestResource":
                {
                    int id = r.I(), num = r.I();
                    me.u.gold = r.I(); me.u.elixir = r.I(); me.u.darkElixir = r.I();
                    NResourceFactory f = me.resourceFactorys.Find(z => z.clientId == id);
                    if (f != null) f.lastHarvestDate = now;
                    return true;
                }
                case "quickenResource":
                case "quickenCharacter":
                {
                    int id = r.I();
                    boostCost(me, id);
                    long end = now + 60000L * tables.Global(name == "quickenResource" ? 72 : 73, 10);
                    NResourceFactory f = me.resourceFactorys.Find(z => z.clientId == id);
                    if (f != null) { f.quickenBeginDate = now; f.quickenEndDate = end; }
                    NCharacterFactory c = me.characterFactorys.Find(z => z.userBuildingId == id);
                    if (c != null) { c.quickenBeginDate = now; c.quickenEndDate = end; }
                    return true;
                }
                case "quickenSpell":
                    boostCost(me, r.I());
                    me.u.spellQuickenBeginDate = now;
                    me.u.spellQuickenEndDate = now + 60000L * tables.Global(74, 10);
                    return true;
                case "buyResource":
                {
                    int packId = r.I(), gems = r.I(), num = r.I();
                    Database.ResourcePack p = tables.resourcePacks.Find(z => z.ID == packId);
                    if (p == null || gems < 0 || gems > me.u.diamond) { rs.succ = -2; return true; }
                    spend(me, "Diamonds", gems);
                    // the pack fills the storages at most
                    int have = p.Resource == "Gold" ? me.u.gold : me.u.elixir;
                    add(me, p.Resource, Math.Max(0, Math.Min(num, capacity(me, p.Resource) - have)));
                    return true;
                }
                case "buyShield":
                {
                    // the client sends the shield's price here (UIPShop.buyShield); the table's price is charged
                    int shieldId = r.I(); r.I();
                    Database.Shield sh = tables.shields.Find(z => z.ID == shieldId);
                    if (sh == null || sh.Diamonds > me.u.diamond) { rs.succ = -2; return true; }
                    spend(me, "Diamonds", sh.Diamonds);
                    me.shieldEnd = Math.Max(me.shieldEnd, now) + 3600000L * sh.TimeH;
                    me.shields.RemoveAll(z => z.shieldId == shieldId);
                    me.shields.Add(new NShield { shieldId = shieldId, buyDate = now });
                    return true;
                }
                // ---- army ----------------------------------------------------------------------
                case "buildCharacter":
                {
                    int id = r.I(); bool dia = r.B();
                    BuildCharacter bc = r.O<BuildCharacter>();
                    NCharacterFactory f = me.characterFactorys.Find(z => z.userBuildingId == id);
                    if (f == null) { rs.succ = -2; return true; }
                    if (f.items == null) f.items = new ArrayList();
                    if (f.items.Count == 0) f.cooldown = bc.beginDate > 0 ? bc.beginDate : now;
                    if (bc.items != null)
                        foreach (BuildCharacterItem i in bc.items)
                        {
                            spend(me, i.resourceType, i.spendCost);
                            NCharacterFactoryItem q = null;
                            foreach (NCharacterFactoryItem z in f.items) if (z.characterId == i.characterId) q = z;
                            if (q == null) { q = new NCharacterFactoryItem { id = NextId(), characterId = i.characterId }; f.items.Add(q); }
                            q.num += i.buildNum;
                        }
                    return true;
                }
                case "buildCharacterFinish":
                {
                    int fid = r.I();
                    NCharacterFactory f = me.characterFactorys.Find(z => z.userBuildingId == fid);
                    if (f == null || f.items == null || f.items.Count == 0) return true;
                    NCharacterFactoryItem q = (NCharacterFactoryItem)f.items[0];
                    q.num--;
                    if (q.num <= 0) f.items.RemoveAt(0);
                    me.troops[q.characterId] = count(me.troops, q.characterId) + 1;
                    f.cooldown = now;
                    return true;
                }
                case "fastBuildCharacter":
                {
                    int fid = r.I();
                    NCharacterFactory f = me.characterFactorys.Find(z => z.userBuildingId == fid);
                    int gems = r.I(), surplus = r.I();
                    spend(me, "Diamonds", gems);
                    if (f == null || f.items == null) return true;
                    // as the client: in queue order, as many as the army camps still hold
                    int room = troopRoom(me), done = 0;
                    foreach (NCharacterFactoryItem q in f.items.Cast<NCharacterFactoryItem>().ToList())
                    {
                        int space = tables.Space(q.characterId, false), n = Math.Min(q.num, Math.Max(0, room / space));
                        me.troops[q.characterId] = count(me.troops, q.characterId) + n;
                        room -= n * space; done += n; q.num -= n;
                        if (q.num > 0) break;
                        f.items.Remove(q);
                    }
                    if (done > 0) f.cooldown = now;
                    return true;
                }
                case "cancelCharacter":
                {
                    int id = r.I();
                    BuildCharacter bc = r.O<BuildCharacter>();
                    string res = r.S(); int back = r.I();
                    add(me, res, back);
                    NCharacterFactory f = me.characterFactorys.Find(z => z.userBuildingId == id);
                    if (f == null || f.items == null || bc.items == null) return true;
                    foreach (BuildCharacterItem i in bc.items)
                        foreach (NCharacterFactoryItem q in f.items.Cast<NCharacterFactoryItem>().ToList())
                            if (q.characterId == i.characterId)
                            {
                                if (f.items.IndexOf(q) == 0 && q.num <= i.buildNum) f.cooldown = now;
                                q.num -= i.buildNum;
                                if (q.num <= 0) f.items.Remove(q);
                            }
                    return true;
                }
                case "buildSpell":
                {
                    int gid = r.I(); bool dia = r.B(); int num = r.I(); string res = r.S(); int cost = r.I();
                    spend(me, res, cost);
                    if (me.spellQueue.Count == 0) me.u.lastBuildSpellDate = now;
                    NSpellfactory q = me.spellQueue.Find(z => z.spellId == gid);
                    if (q == null) { q = new NSpellfactory { spellId = gid }; me.spellQueue.Add(q); }
                    q.num += num;
                    return true;
                }
                case "buildSpellFinish":
                {
                    int gid = r.I();
                    NSpellfactory q = me.spellQueue.Find(z => z.spellId == gid);
                    if (q != null) { q.num--; if (q.num <= 0) me.spellQueue.Remove(q); }
                    me.spells[gid] = count(me.spells, gid) + 1;
                    me.u.lastBuildSpellDate = now;
                    return true;
                }
                case "fastBuildSpell":
                {
                    int gems = r.I(), surplus = r.I();
                    spend(me, "Diamonds", gems);
                    // as the client: in queue order, as many as the spell factory still holds
                    int room = spellRoom(me), done = 0;
                    foreach (NSpellfactory q in me.spellQueue.ToList())
                    {
                        int space = tables.Space(q.spellId, true), n = Math.Min(q.num, Math.Max(0, room / space));
                        if (n == 0) break;
                        me.spells[q.spellId] = count(me.spells, q.spellId) + n;
                        room -= n * space; done += n; q.num -= n;
                        if (q.num <= 0) me.spellQueue.Remove(q);
                    }
                    if (done > 0) me.u.lastBuildSpellDate = now;
                    return true;
                }
                case "cancelSpell":
                {
                    int gid = r.I(), num = r.I(); string res = r.S(); int back = r.I();
                    add(me, res, back);
                    NSpellfactory q = me.spellQueue.Find(z => z.spellId == gid);
                    if (q != null)
                    {
                        if (me.spellQueue.IndexOf(q) == 0 && q.num <= num) me.u.lastBuildSpellDate = now;
                        q.num -= num;
                        if (q.num <= 0) me.spellQueue.Remove(q);
                    }
                    return true;
                }
                case "upgradeCharacter":
                case "upgradeSpell":
                {
                    int gid = r.I(); bool dia = r.B(); string res = r.S(); int cost = r.I();
                    spend(me, res, cost);
                    me.lab = new NLaboratoryfactory { objectType = name == "upgradeSpell" ? 1 : 2, objectId = gid, upgradeDate = now };
                    return true;
                }
                case "upgradeCharacterFinish":
                case "upgradeSpellFinish":
                    r.I();
                    finishResearch(me);
                    return true;
                case "upgradeLvlFinishNow":
                    spend(me, "Diamonds", r.I());
                    finishResearch(me);
                    return true;
                // ---- battle --------------------------------------------------------------------
                case "findOthers":
                {
                    bool special = r.B(); int surplus = r.I(); bool isNew = r.B();
                    if (special) me.u.diamond = Math.Max(0, surplus); else me.u.gold = Math.Max(0, surplus);
                    me.shieldEnd = 0;     // attacking removes the attacker's shield
                    User t = findTarget(s);
                    s.target = t;
                    s.npcId = 0;
                    targetReply(t, o, true);
                    return true;
                }
                case "pve":
                {
                    int npcId = r.I();
                    s.npcId = npcId;
                    s.target = null;
                    User t = npcBase(npcId);
                    o.Add(userRecord(t, now));
                    o.Add(new NBuildings { buildings = buildingsOf(t, now) });
                    o.Add(new NResourceFactorys { resourceFactorys = new ArrayList(t.resourceFactorys) });
                    o.Add(new NTraps { traps = new ArrayList() });
                    o.Add(new NObstacles { obstacles = new ArrayList() });
                    o.Add(new NDecos { decos = new ArrayList() });
                    o.Add(new NHeros { heros = new ArrayList() });
                    return true;
                }
                case "revenge":
                {
                    int mailId = r.I();
                    NAttackMail m = me.attackMails.Find(z => z.id == mailId);
                    User t = m == null ? null : UserById(m.enemyUserId);
                    if (t == null) { rs.succ = -2; return true; }
                    me.shieldEnd = 0;
                    m.canRevenge = false;
                    s.target = t;
                    s.npcId = 0;
                    targetReply(t, o, false);
                    return true;
                }
                case "viewUser":
                {
                    User t = UserById(r.I());
                    if (t == null) { rs.succ = -2; return true; }
                    o.Add(userRecord(t, now));
                    o.Add(new NBuildings { buildings = buildingsOf(t, now) });
                    o.Add(new NObstacles { obstacles = obstaclesOf(t, now) });
                    o.Add(new NDecos { decos = new ArrayList(t.decos) });
                    o.Add(new NCharacters { characters = troopsOf(t) });
                    o.Add(new NCharacterLvls { characterLvls = new ArrayList(t.troopLvls.Select(p => new NCharacterLvl { characterId = p.Key, lvl = p.Value }).ToList()) });
                    o.Add(allianceOf(t));
                    o.Add(new NAllianceCharacters { characters = new ArrayList(t.clanTroops) });
                    return true;
                }
                case "viewReport":
                {
                    int id = r.I();
                    Report rep;
                    if (!reports.TryGetValue(id, out rep) || rep.defender == null) { rs.succ = -2; return true; }
                    User t = rep.defender;
                    NAttackReport nr = new NAttackReport { id = rep.id, attackPoints = new ArrayList(rep.points) };
                    foreach (NAttackPoint p in rep.points) nr.sumMs = Math.Max(nr.sumMs, p.lazyTimeMs);
                    nr.sumMs += 30000;
                    o.Add(nr);
                    o.Add(userRecord(t, now));
                    o.Add(new NBuildings { buildings = buildingsOf(t, now) });
                    o.Add(new NObstacles { obstacles = obstaclesOf(t, now) });
                    o.Add(new NTraps { traps = new ArrayList(t.traps) });
                    o.Add(new NDecos { decos = new ArrayList(t.decos) });
                    o.Add(allianceOf(t));
                    o.Add(new NAllianceCharacters { characters = new ArrayList(t.clanTroops) });
                    o.Add(new NAllianceCharacters { characters = new ArrayList() });
                    return true;
                }
                case "beginAttack":
                case "beginAttack2":
                case "beginAttack3":
                {
                    Report rep = new Report();
                    int clientReport = r.I(), target = r.I();
                    if (name != "beginAttack") { rep.subPoint = r.I(); rep.addPoint = r.I(); }
                    rep.canRevenge = name == "beginAttack3" ? r.B() : true;
                    me.u.lastAttackReportId = Math.Max(me.u.lastAttackReportId, clientReport);
                    rep.id = NextId();
                    rep.attacker = me;
                    rep.start = now;
                    if (s.npcId > 0) rep.npcId = s.npcId;
                    else rep.defender = s.target ?? UserById(target);
                    if (rep.defender != null) rep.defender.attackedUntil = now + 1000L * (tables.Global(37, 180) + tables.Global(38, 30));
                    reports[rep.id] = rep;
                    s.report = rep;
                    return true;
                }
                case "dropCharacter":
                {
                    r.I();
                    NAttackPoints ps = r.O<NAttackPoints>();
                    if (ps.attackPoints == null) return true;
                    foreach (NAttackPoint p in ps.attackPoints)
                    {
                        if (p.objType == 0) p.objType = 1;
                        if (p.lvl == 0) p.lvl = me.Lvl(me.troopLvls, p.objId);
                        me.troops[p.objId] = Math.Max(0, count(me.troops, p.objId) - 1);
                        if (s.report != null) s.report.points.Add(p);
                    }
                    return true;
                }
                case "fireSpell":
                {
                    r.I();
                    NAttackPoint p = new NAttackPoint { objType = 2, objId = r.I(), lazyTimeMs = r.I(), x = r.D(), y = r.D() };
                    p.lvl = me.Lvl(me.spellLvls, p.objId);
                    me.spells[p.objId] = Math.Max(0, count(me.spells, p.objId) - 1);
                    if (s.report != null) s.report.points.Add(p);
                    return true;
                }
                case "dropAlliance":
                    r.I(); r.I(); r.D(); r.D();
                    me.clanTroops.Clear();
                    return true;
                case "destroyAllianceCharacter":
                    r.I();
                    if (s.report != null && s.report.defender != null) s.report.defender.clanTroops.Clear();
                    return true;
                case "destroyBuilding": r.I(); r.O<DestroyBuildings>(); return true;
                case "destroyTrap":
                {
                    r.I();
                    DestroyTraps d = r.O<DestroyTraps>();
                    return true;
                }
                case "dead":
                {
                    r.I();
                    Deads d = r.O<Deads>();
                    User t = s.report == null ? null : s.report.defender;
                    int tomb = tombId();
                    if (t == null || tomb == 0 || d.deads == null) return true;
                    foreach (Dead z in d.deads)
                    {
                        if (t.obstacles.Count(b => isTomb(b.n.obstacleId)) >= 10) break;
                        if (z.x < 0 || z.y < 0 || z.x > 39 || z.y > 39 || occupied(t, z.x, z.y)) continue;
                        t.obstacles.Add(new Obs { n = new NObstacle { id = ++t.u.maxBuildId, obstacleId = tomb, uid = t.u.id, x = z.x, y = z.y } });
                    }
                    return true;
                }
                case "harvest":
                {
                    r.I();
                    RobResource rr = r.O<RobResource>();
                    if (s.report == null || rr.items == null) return true;
                    foreach (RobResourceItem i in rr.items)
                    {
                        if (i.resourceType == "Gold") s.report.gold += i.num;
                        else if (i.resourceType == "Elixir") s.report.elixir += i.num;
                        else if (i.resourceType == "DarkElixir") s.report.dark += i.num;
                    }
                    return true;
                }
                case "attackGetPoint":
                {
                    r.I();
                    int star = r.I(), point = r.I(), exp = r.I();
                    if (s.report == null) return true;
                    s.report.star += star;
                    s.report.point += point;
                    s.report.exp += exp;
                    return true;
                }
                case "attackSchedule":
                    r.I();
                    if (s.report != null) s.report.schedule = Math.Max(s.report.schedule, r.D());
                    return true;
                case "attackFinish":
                {
                    r.I();
                    int point = r.I(), exp = r.I(), star = r.I();
                    if (s.report != null) { s.report.point = point; s.report.exp = exp; s.report.star = star; }
                    endAttack(s);
                    return true;
                }
                case "attackEnd":
                    r.I();
                    endAttack(s);
                    return true;
                case "mails":
                    o.Add(new NAttackMails { attackMails = new ArrayList(me.attackMails) });
                    return true;
            }
            return false;
        }

        static int count(SortedDictionary<int, int> d, int k)
        {
            int v;
            return d.TryGetValue(k, out v) ? v : 0;
        }

        void clearObstacle(User me, int id)
        {
            Obs b = obs(me, id);
            if (b == null) return;
            me.obstacles.Remove(b);
            Database.Obstacle row = tables.Obstacle(b.n.obstacleId);
            if (row == null) return;
            add(me, row.LootResource, row.LootCount);
            addExp(me, row.ClearCost <= 1000 ? 3 : row.ClearCost <= 10000 ? 5 : 7);
        }

        /// <summary>Whether a building's footprint or another obstacle covers tile x,y.</summary>
        bool occupied(User t, int x, int y)
        {
            foreach (Bld b in t.buildings)
            {
                Database.Building row = tables.Building(b.n.bid, Math.Max(1, b.n.lvl));
                int w = row == null || row.Width <= 0 ? 3 : row.Width;
                if (x >= b.n.x && x < b.n.x + w && y >= b.n.y && y < b.n.y + w) return true;
            }
            foreach (Obs o in t.obstacles)
            {
                Database.Obstacle row = tables.Obstacle(o.n.obstacleId);
                int w = row == null || row.Width <= 0 ? 1 : row.Width;
                if (x >= o.n.x && x < o.n.x + w && y >= o.n.y && y < o.n.y + w) return true;
            }
            return t.traps.Any(z => z.x == x && z.y == y) || t.decos.Any(z => z.x == x && z.y == y);
        }

        bool isTomb(int obstacleId)
        {
            Database.Obstacle row = tables.Obstacle(obstacleId);
            return row != null && row.Name == "TombStone";
        }

        int tombId()
        {
            Database.Obstacle row = tables.obstacles.Find(z => z.Name == "TombStone");
            return row == null ? 0 : row.ID;
        }

        void finishResearch(User me)
        {
            NLaboratoryfactory l = me.lab;
            if (l.objectType == 2) me.troopLvls[l.objectId] = me.Lvl(me.troopLvls, l.objectId) + 1;
            if (l.objectType == 1) me.spellLvls[l.objectId] = me.Lvl(me.spellLvls, l.objectId) + 1;
            me.lab = new NLaboratoryfactory();
        }

        /// <summary>Another player's village in turn (not one under attack), else the stored one.</summary>
        User findTarget(Session s)
        {
            long now = Now();
            List<User> all = users.Values.Where(x => x != s.user && x.attackedUntil < now && x.shieldEnd < now).ToList();
            if (all.Count == 0) return rival;
            int i = s.target == null ? -1 : all.IndexOf(s.target);
            return all[(i + 1) % all.Count];
        }

        void targetReply(User t, List<B2Serial> o, bool heros)
        {
            long now = Now();
            o.Add(userRecord(t, now));
            o.Add(new NBuildings { buildings = buildingsOf(t, now) });
            o.Add(new NResourceFactorys { resourceFactorys = new ArrayList(t.resourceFactorys) });
            o.Add(new NTraps { traps = new ArrayList(t.traps) });
            o.Add(new NObstacles { obstacles = obstaclesOf(t, now) });
            o.Add(new NDecos { decos = new ArrayList(t.decos) });
            if (heros) o.Add(new NHeros { heros = new ArrayList() });
            o.Add(allianceOf(t));
            o.Add(new NAllianceCharacters { characters = new ArrayList(t.clanTroops) });
        }

        /// <summary>A campaign base: a small village whose stock is the npc row's loot.</summary>
        User npcBase(int npcId)
        {
            User t = new User();
            t.u.id = npcId;
            t.u.name = "npc" + npcId;
            Database.Npc row = tables.Npc(npcId);
            t.u.lvl = row == null ? 1 : Math.Max(1, row.ExpLevel);
            t.u.gold = row == null ? 500 : row.Gold;
            t.u.elixir = row == null ? 500 : row.Elixir;
            int[] gids = { DataGid.TownHall, DataGid.GoldStorage, DataGid.ElixirStorage, DataGid.Cannon, DataGid.GoldMine };
            for (int i = 0; i < gids.Length; i++)
            {
                if (tables.buildings.Count > 0 && tables.Building(gids[i], 1) == null) continue;
                Bld b = new Bld { n = new NBuilding { id = i + 1, bid = gids[i], uid = npcId, lvl = 1, x = slots[i][0], y = slots[i][1] } };
                t.buildings.Add(b);
                if (gids[i] == DataGid.GoldMine) t.resourceFactorys.Add(new NResourceFactory { clientId = b.n.id, lastHarvestDate = Now() - 3600000L });
            }
            return t;
        }

        /// <summary>
        /// An attack of the stored village on a new user, an hour before it first logs in: its
        /// defence log then has a battle to replay and a village to revenge on.
        /// </summary>
        void seedDefence(User x)
        {
            Report rep = new Report { id = NextId(), attacker = rival, defender = x, start = Now() - 3600000L, star = 1, point = 8, gold = 200, elixir = 200, canRevenge = true, ended = true };
            int tomb = tombId();
            for (int i = 0; i < 5; i++)
            {
                // world x,z of tile (-1, 17+i) just off the map's edge: the inverse of STown.getByMapXy2
                int tx = -1, ty = 17 + i;
                rep.points.Add(new NAttackPoint { objType = 1, objId = 1, lvl = 1, x = 27 * (tx - ty), y = 777 + 21 * (-tx - ty), lazyTimeMs = i == 0 ? 0 : 500 });
                // it fell on the map's edge and left a tombstone there, as "dead" records one
                if (tomb > 0 && !occupied(x, 0, ty)) x.obstacles.Add(new Obs { n = new NObstacle { id = NextId(), obstacleId = tomb, uid = x.u.id, x = 0, y = ty } });
            }
            reports[rep.id] = rep;
            NAttackMail m = new NAttackMail { id = rep.id, attackReportId = rep.id, enemyUserId = rival.u.id, enemyUserName = rival.u.name, enemyUserLvl = rival.u.lvl, robGold = rep.gold, robElixir = rep.elixir, robPoint = rep.point, star = rep.star, createTime = rep.start, point = rival.u.points, canRevenge = true };
            m.attackMailCharacters = new ArrayList { new NAttackMailObject { objType = 1, objId = 1, lvl = 1, num = 5 } };
            x.attackMails.Add(m);
        }

        void endAttack(Session s)
        {
            Report rep = s.report;
            if (rep == null || rep.ended) return;
            rep.ended = true;
            s.report = null;
            User me = rep.attacker;
            // trophies as the end panel counts them (FData.endAttacking): a third of the win a star
            int delta = rep.star > 0 ? (int)Math.Ceiling(rep.addPoint / 3.0 * Math.Min(rep.star, 3)) : -rep.subPoint;
            add(me, "Gold", rep.gold);
            add(me, "Elixir", rep.elixir);
            me.u.darkElixir += rep.dark;
            addExp(me, rep.exp);
            if (rep.npcId > 0)
            {
                NNpc n = me.npcs.Find(z => z.npcId == rep.npcId);
                if (n == null) { n = new NNpc { npcId = rep.npcId }; me.npcs.Add(n); }
                n.star = Math.Max(n.star, rep.star);
                n.robG += rep.gold;
                n.robE += rep.elixir;
                if (rep.star > 0) me.u.lastNpcId = Math.Max(me.u.lastNpcId, rep.npcId);
                return;
            }
            me.u.points = Math.Max(0, me.u.points + delta);     // a campaign battle takes no trophies
            User t = rep.defender;
            if (t == null) return;
            t.attackedUntil = 0;
            t.u.gold = Math.Max(0, t.u.gold - rep.gold);
            t.u.elixir = Math.Max(0, t.u.elixir - rep.elixir);
            t.u.darkElixir = Math.Max(0, t.u.darkElixir - rep.dark);
            t.u.points = Math.Max(0, t.u.points - delta);
            NAttackMail m = new NAttackMail();
            m.id = rep.id;
            m.attackReportId = rep.id;
            m.enemyUserId = me.u.id;
            m.enemyUserName = me.u.name;
            m.enemyUserLvl = me.u.lvl;
            m.robGold = rep.gold;
            m.robElixir = rep.elixir;
            m.robDarkElixir = rep.dark;
            m.robPoint = Math.Abs(delta);       // lost on a defeat, won on a defence: the mail shows the sign
            m.star = rep.star;
            m.createTime = Now();
            m.point = me.u.points;
            NAlliance a = alliance(me.allianceId);
            if (a != null) { m.allianceId = a.id; m.allianceIcon = a.icon; m.allianceName = a.name; }
            m.canRevenge = rep.canRevenge;
            m.attackMailCharacters = new ArrayList();
            foreach (var g in rep.points.GroupBy(p => new { p.objType, p.objId, p.lvl }))
                m.attackMailCharacters.Add(new NAttackMailObject { objType = g.Key.objType, objId = g.Key.objId, lvl = g.Key.lvl, num = g.Count() });
            t.attackMails.Insert(0, m);
        }
    }
}
