// Stands in for the game's server: the state it keeps in memory (users keyed by the login's uuid,
// their villages, a second village to attack and visit, battle reports, chat, mail, clans) and
// the login, heartbeat and account commands. Village, army and battle commands are in
// Village.cs, the social ones in Social.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CocService;
using Toolkit;

namespace GameServer
{
    public class Bld
    {
        public NBuilding n;
        public long end;          // epoch ms when the running build or upgrade ends, 0 = none
        public bool upgrading;    // the running timer raises the level when it ends
    }

    public class Obs
    {
        public NObstacle n;
        public long end;          // epoch ms when the running clear ends, 0 = none
    }

    public class User
    {
        public NUser u = new NUser();
        public List<Bld> buildings = new List<Bld>();
        public List<NResourceFactory> resourceFactorys = new List<NResourceFactory>();
        public List<NCharacterFactory> characterFactorys = new List<NCharacterFactory>();
        public List<NSpellfactory> spellQueue = new List<NSpellfactory>();
        public NLaboratoryfactory lab = new NLaboratoryfactory();
        public List<NTrap> traps = new List<NTrap>();
        public List<Obs> obstacles = new List<Obs>();
        public List<NDeco> decos = new List<NDeco>();
        public SortedDictionary<int, int> troops = new SortedDictionary<int, int>();
        public SortedDictionary<int, int> troopLvls = new SortedDictionary<int, int>();
        public SortedDictionary<int, int> spells = new SortedDictionary<int, int>();
        public SortedDictionary<int, int> spellLvls = new SortedDictionary<int, int>();
        public List<NAllianceCharacter> clanTroops = new List<NAllianceCharacter>();
        public List<NAttackMail> attackMails = new List<NAttackMail>();
        public List<NMail> mails = new List<NMail>();
        public List<NNpc> npcs = new List<NNpc>();
        public List<NTask> tasks = new List<NTask>();
        public List<NShield> shields = new List<NShield>();
        public List<NOrderNotify> orders = new List<NOrderNotify>();
        public Dictionary<int, string> unpaid = new Dictionary<int, string>();   // order id -> billing package asked for
        public HashSet<int> activitiesDone = new HashSet<int>();
        public HashSet<string> codesUsed = new HashSet<string>();
        public List<int> pending = new List<int>();   // heartbeat types not yet told
        public int allianceId;
        public long shieldEnd;
        public long attackedUntil;                    // someone attacks this village until then
        public long lastLogin;
        public int seenGlobalChat, seenPrivateChat, seenMail;

        public int Lvl(SortedDictionary<int, int> lvls, int gid)
        {
            int l;
            return lvls.TryGetValue(gid, out l) ? l : 1;
        }

        public void Notify(int type)
        {
            if (!pending.Contains(type)) pending.Add(type);
        }
    }

    public class Session
    {
        public int key;
        public User user;
        public User target;       // the village found, revenged or visited last
        public int npcId;         // the npc base fetched last (pve), 0 = none
        public Report report;     // the battle this session runs
    }

    public class Report
    {
        public int id;
        public User attacker, defender;
        public int npcId;
        public long start;
        public int subPoint, addPoint, star, point, exp, gold, elixir, dark;
        public double schedule;
        public bool canRevenge, ended;
        public List<NAttackPoint> points = new List<NAttackPoint>();
    }

    public partial class Game
    {
        public const string Version = "0.98";
        /// <summary>The client version that login accepts; another gets -5 (wrong client version).</summary>
        public string acceptedVersion = Version;
        public readonly Tables tables;
        public readonly Dictionary<string, User> users = new Dictionary<string, User>();
        public readonly Dictionary<int, Session> sessions = new Dictionary<int, Session>();
        public readonly Dictionary<int, Report> reports = new Dictionary<int, Report>();
        /// <summary>The stored second village, always there to find, attack and visit.</summary>
        public readonly User rival;
        /// <summary>
        /// New users start the new-user guide (step 1) in a village with only a Town_Hall, a
        /// builder hut, a gold mine and obstacles: set by GAME_SERVER_GUIDE=1.
        /// </summary>
        public bool guided = Environment.GetEnvironmentVariable("GAME_SERVER_GUIDE") == "1";
        int nextUserId = 1001, nextId = 1;
        readonly Random rnd = new Random(7);

        public Game(Tables tables = null)
        {
            this.tables = tables ?? new Tables();
            rival = NewUser("rival-village", "Rival");
            rival.u.lvl = 3;
            rival.u.points = 400;
            rival.u.gold = 4000;
            rival.u.elixir = 4000;
            int[] free = freeSlot(rival);
            if (free != null && (this.tables.buildings.Count == 0 || this.tables.Building(DataGid.ArcherTower, 1) != null))
                addBuilding(rival, DataGid.ArcherTower, free[0], free[1]);
        }

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        int NextId() { return nextId++; }

        public User UserById(int id)
        {
            foreach (User x in users.Values) if (x.u.id == id) return x;
            return null;
        }

        public User UserByName(string name)
        {
            foreach (User x in users.Values) if (x.u.name == name) return x;
            return null;
        }

        /// <summary>
        /// Credits a paid order as the billing side would: the client learns of it through the
        /// heartbeat (type 3, getDiamond). Nothing in the protocol calls this: only a test does,
        /// and only for an order that the client opened (newOrder) and that is not paid yet.
        /// </summary>
        public void MarkPaid(string uuid, int orderId, int diamonds)
        {
            lock (this)
            {
                User x = users[uuid];
                if (!x.unpaid.Remove(orderId)) return;
                x.u.diamond += diamonds;
                NOrderNotify n = new NOrderNotify();
                n.id = NextId();
                n.orderId = orderId;
                n.diamond = diamonds;
                x.orders.Add(n);
                x.Notify(3);
            }
        }

        public void Dispatch(string name, int key, Req r, ReturnStatus rs, List<B2Serial> o)
        {
            if (name == null) return;              // an id no client sends: the status alone
            if (name == "login") { login(key, r, rs, o); return; }
            Session s;
            if (!sessions.TryGetValue(key, out s))
            {
                rs.succ = -1;                     // the client goes back to loading and logs in again
                rs.msg = "session expired";
                return;
            }
            User me = s.user;
            switch (name)
            {
                case "heartbeat": heartbeat(me, o); break;
                case "setName": setName(me, r.S(), rs); break;
                case "randomName": o.Add(new OutStrVal { val = randomName() }); break;
                case "guide": me.u.guide = r.I(); break;
                case "systemSet": me.u.music = r.B(); me.u.soundEffect = r.B(); me.u.language = r.I(); break;
                case "refreshResource":
                    o.Add(new OutIntVal { val = me.u.gold });
                    o.Add(new OutIntVal { val = me.u.elixir });
                    o.Add(new OutIntVal { val = me.u.diamond });
                    break;
                case "ping": o.Add(new OutBoolVal { val = true }); break;
                case "sessionTimeOut": sessions.Remove(key); break;
                case "complateTask": completeTask(me, r.I()); break;
                case "getActivity": o.Add(activities(me)); break;
                case "completeActivity": completeActivity(me, r.I()); break;
                case "activationCode": activationCode(me, r.I(), r.S(), rs); break;
                // billing: an order is opened unpaid (the channel's pay credits nothing); only MarkPaid credits it
                case "newOrder": { int id = NextId(); me.unpaid[id] = r.S(); o.Add(new OutIntVal { val = id }); } break;
                case "buyDiamond": r.I(); rs.succ = -2; break;
                case "buy": r.I(); rs.succ = -2; break;
                case "getDiamond":
                case "getOrderNotifys": o.Add(orders(me)); break;
                case "deleteOrderNotifys": { int id = r.I(); me.orders.RemoveAll(x => x.id == id); } break;
                default:
                    if (!Village(name, s, r, rs, o)) Social(name, s, r, rs, o);
                    break;
            }
        }

        // ---- account -------------------------------------------------------------------------

        User NewUser(string uuid, string name)
        {
            User x = new User();
            x.u.id = nextUserId++;
            x.u.uuid = uuid;
            x.u.name = name;
            x.u.lvl = 1;
            x.u.exp = 0;
            x.u.gold = startingStock("Gold");
            x.u.elixir = startingStock("Elixir");
            x.u.diamond = 500;
            x.u.points = 100;
            x.u.music = true;
            x.u.soundEffect = true;
            x.u.guide = guided && uuid != "rival-village" ? 1 : 0;
            x.u.randomName = randomName();
            x.u.lastBuildObstaclesDate = Now();
            x.lastLogin = Now();
            if (x.u.guide > 0) guideVillage(x); else starterVillage(x);
            firstTasks(x);
            if (rival != null) seedDefence(x);
            users[uuid] = x;
            return x;
        }

        void login(int key, Req r, ReturnStatus rs, List<B2Serial> o)
        {
            string uuid = r.S(), userId = r.S(), platform = r.S(), phone = r.S();
            int language = r.I();
            string screen = r.S(), version = r.S();
            if (version != acceptedVersion)
            {
                rs.succ = -5;
                rs.msg = "wrong client version";
                return;
            }
            User me;
            if (!users.TryGetValue(uuid, out me))
            {
                me = NewUser(uuid, "玩家" + nextUserId);    // the placeholder name a new account renames (UIPSet)
                me.u.language = language;
            }
            Session s = new Session();
            do { s.key = rnd.Next(1, int.MaxValue); } while (sessions.ContainsKey(s.key));
            s.user = me;
            sessions[s.key] = s;
            long now = Now();
            finishDue(me, now);
            me.u.previousLoginDate = me.lastLogin;
            me.lastLogin = now;
            me.pending.Clear();
            me.seenGlobalChat = chats.Count == 0 ? 0 : chats[chats.Count - 1].n.id;
            me.seenPrivateChat = me.seenGlobalChat;
            o.Add(new NSession { sessionKey = s.key });
            o.Add(userRecord(me, now));
            o.Add(new NBuildings { buildings = buildingsOf(me, now) });
            o.Add(new NResourceFactorys { resourceFactorys = new ArrayList(me.resourceFactorys) });
            o.Add(new NCharacterFactorys { characterFactorys = new ArrayList(me.characterFactorys) });
            o.Add(new NSpellfactorys { spellfactorys = new ArrayList(me.spellQueue) });
            o.Add(me.lab);
            o.Add(new NTraps { traps = new ArrayList(me.traps) });
            o.Add(new NObstacles { obstacles = obstaclesOf(me, now) });
            o.Add(new NDecos { decos = new ArrayList(me.decos) });
            o.Add(new NCharacters { characters = troopsOf(me) });
            o.Add(new NHeros { heros = new ArrayList() });
            o.Add(new NSpells { spells = spellsOf(me) });
            o.Add(new NAttackMails { attackMails = new ArrayList(me.attackMails) });
            o.Add(allianceOf(me));
            o.Add(new NAllianceCharacters { characters = new ArrayList(me.clanTroops) });
            o.Add(new NCharacterLvls { characterLvls = new ArrayList(me.troopLvls.Select(p => new NCharacterLvl { characterId = p.Key, lvl = p.Value }).ToList()) });
            o.Add(new NSpellLvls { spellLvls = new ArrayList(me.spellLvls.Select(p => new NSpellLvl { spellId = p.Key, lvl = p.Value }).ToList()) });
            o.Add(new NShields { shields = new ArrayList(me.shields) });
            o.Add(new NNpcs { npcs = new ArrayList(me.npcs) });
            foreach (NTask t in me.tasks) t.schedule = progress(me, t.achievementId);
            o.Add(new NTasks { tasks = new ArrayList(me.tasks) });
            // cdTime: ms until an attack on this village ends; the client waits it out first
            o.Add(new OutIntVal { val = (int)Math.Max(0, me.attackedUntil - now) });
        }

        NUser userRecord(User x, long now)
        {
            NUser u = x.u;
            u.systemTime = now;
            u.shield = Math.Max(0, x.shieldEnd - now);
            int max = u.maxBuildId;
            foreach (Bld b in x.buildings) max = Math.Max(max, b.n.id);
            foreach (NTrap t in x.traps) max = Math.Max(max, t.id);
            foreach (Obs b in x.obstacles) max = Math.Max(max, b.n.id);
            foreach (NDeco d in x.decos) max = Math.Max(max, d.id);
            u.maxBuildId = max;
            return u;
        }

        void heartbeat(User me, List<B2Serial> o)
        {
            ArrayList types = new ArrayList();
            foreach (int t in me.pending) types.Add(t);
            me.pending.Clear();
            o.Add(new NHeartBeat { types = types });
        }

        void setName(User me, string name, ReturnStatus rs)
        {
            name = (name ?? string.Empty).Trim();
            if (name.Length < 2 || name.Length > 16) { rs.succ = -2; return; }
            User other = UserByName(name);
            if (other != null && other != me) { rs.succ = 13; return; }
            me.u.name = name;
        }

        static readonly string[] nameParts = { "Iron", "Red", "Swift", "Stone", "Gold", "Storm", "Oak", "Frost" };

        string randomName()
        {
            return nameParts[rnd.Next(nameParts.Length)] + nameParts[rnd.Next(nameParts.Length)] + rnd.Next(10, 99);
        }

        /// <summary>A claimed task gives its rewards and makes way for the ones named in its NextID.</summary>
        void completeTask(User me, int taskId)
        {
            NTask t = me.tasks.Find(x => x.achievementId == taskId);
            if (t == null) return;
            me.tasks.Remove(t);
            Database.Achievement a = tables.achievements.Find(x => x.ID == taskId);
            if (a == null) return;
            addExp(me, a.ExpReward);
            me.u.diamond += a.DiamondReward;
            foreach (string next in (a.NextID ?? string.Empty).Split(','))
            {
                int id;
                if (!int.TryParse(next.Trim(), out id) || tables.achievements.Find(x => x.ID == id) == null) break;
                if (me.tasks.Find(x => x.achievementId == id) == null) me.tasks.Add(new NTask { achievementId = id });
            }
        }

        /// <summary>
        /// A task's progress as the server knows it, counted as UserTask.checkingTask counts it: stored
        /// gold or elixir, trophies, troops donated in the clan. The client counts traps, buildings,
        /// campaign stars and the clan itself at each login; troops trained and buildings destroyed
        /// are not kept here.
        /// </summary>
        int progress(User x, int taskId)
        {
            Database.Achievement a = tables.achievements.Find(z => z.ID == taskId);
            Clan c = clanOf(x);
            NAllianceMember m = c == null ? null : member(c, x.u.id);
            switch (a == null ? 0 : a.Action)
            {
                case 3: return m == null ? 0 : m.donate;
                case 4: return x.u.points;
                case 9: return a.ActionData == "Gold" ? x.u.gold : a.ActionData == "Elixir" ? x.u.elixir : 0;
                default: return 0;
            }
        }

        /// <summary>The first task of each chain: those that no NextID names.</summary>
        void firstTasks(User x)
        {
            HashSet<int> next = new HashSet<int>();
            foreach (Database.Achievement a in tables.achievements)
                foreach (string n in (a.NextID ?? string.Empty).Split(','))
                {
                    int id;
                    if (int.TryParse(n.Trim(), out id)) next.Add(id);
                }
            foreach (Database.Achievement a in tables.achievements)
                if (!next.Contains(a.ID)) x.tasks.Add(new NTask { achievementId = a.ID });
        }

        /// <summary>Experience and levels as the client counts them (UIDataUtil.addUserExp).</summary>
        void addExp(User x, int exp)
        {
            if (exp <= 0) return;
            if (tables.expLevels.Count == 0) { x.u.exp += exp; return; }
            int max = tables.expLevels.Max(l => l.ID);
            if (x.u.lvl >= max) return;
            x.u.exp += exp;
            while (true)
            {
                Database.ExperienceLevel cur = tables.expLevels.Find(l => l.ID == x.u.lvl) ?? tables.expLevels.Find(l => l.ID == 1);
                if (cur == null || x.u.exp < cur.ExpPoints) return;
                Database.ExperienceLevel next = tables.expLevels.Where(l => l.ID > cur.ID).OrderBy(l => l.ID).FirstOrDefault();
                if (next == null) return;
                x.u.lvl = next.ID;
                x.u.exp -= cur.ExpPoints;
            }
        }

        NActivitys activities(User me)
        {
            ArrayList l = new ArrayList();
            foreach (Database.Huodong h in tables.activities)
            {
                NActivity a = new NActivity();
                a.id = h.ID;
                a.activityId = h.ID;
                a.complete = me.activitiesDone.Contains(h.ID);
                a.canComplete = !a.complete;
                a.canCompleteCount = 1;
                a.completeCount = a.complete ? 1 : 0;
                l.Add(a);
            }
            return new NActivitys { activities = l };
        }

        /// <summary>The one gift code this stand-in knows; any other is invalid (-2), a used one -3.</summary>
        public const string GiftCode = "GIFT000001";
        /// <summary>A code that stands for one another player has used already: always -3.</summary>
        public const string UsedGiftCode = "GIFT000000";

        /// <summary>A valid code fills gold and elixir to the storages' capacity, as the client shows it.</summary>
        void activationCode(User me, int id, string code, ReturnStatus rs)
        {
            if (code != GiftCode && code != UsedGiftCode) { rs.succ = -2; return; }
            if (code == UsedGiftCode || !me.codesUsed.Add(code)) { rs.succ = -3; return; }
            me.activitiesDone.Add(id);
            me.u.gold = Math.Max(me.u.gold, capacity(me, "Gold"));
            me.u.elixir = Math.Max(me.u.elixir, capacity(me, "Elixir"));
        }

        /// <summary>Another activity gives its Resource and Cost once.</summary>
        void completeActivity(User me, int id)
        {
            Database.Huodong h = tables.activities.Find(x => x.ID == id);
            if (!me.activitiesDone.Add(id) || h == null) return;
            add(me, h.Resource, h.Cost);
        }

        NOrderNotifys orders(User me)
        {
            // told once: the client credits each one it gets
            NOrderNotifys n = new NOrderNotifys { notifys = new ArrayList(me.orders) };
            me.orders.Clear();
            return n;
        }
    }

    /// <summary>Building GIDs, as data.DBuildings numbers them.</summary>
    public static class DataGid
    {
        public const int TroopHousing = 1, TownHall = 2, ElixirPump = 3, ElixirStorage = 4, GoldMine = 5,
            GoldStorage = 6, Barrack = 7, Laboratory = 8, Cannon = 9, ArcherTower = 10, Wall = 11,
            AllianceCastle = 15, WorkerBuilding = 16, SpellForge = 21;
    }
}
