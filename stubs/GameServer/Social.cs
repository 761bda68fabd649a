// Stands in for the game's server: chat (world, private, clan), mail, clans (members, join and
// help requests, events, donated troops) and the rankings. Each change flags the heartbeat type
// that makes the recipients' clients fetch it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CocService;
using Toolkit;

namespace GameServer
{
    public class ChatMsg
    {
        public NChat n;
        public int to;            // the recipient of a private message
        public int clan;          // the clan of a clan message
    }

    public class Clan
    {
        public NAlliance a;
        public List<NJoinAllianceRequest> requests = new List<NJoinAllianceRequest>();
        public List<NAllianceEvent> events = new List<NAllianceEvent>();
        public List<NeedHelpRequest> helps = new List<NeedHelpRequest>();
        public bool closed;       // takes no join requests (nothing in the protocol sets it)
    }

    public partial class Game
    {
        public const int PostLeader = 1, PostElder = 2, PostMember = 3;
        public readonly List<ChatMsg> chats = new List<ChatMsg>();
        public readonly List<NMail> serviceMails = new List<NMail>();
        public readonly Dictionary<int, Clan> clans = new Dictionary<int, Clan>();
        int nextClanId = 1;

        NAlliance alliance(int id)
        {
            Clan c;
            return id > 0 && clans.TryGetValue(id, out c) ? c.a : null;
        }

        NAlliance allianceOf(User x)
        {
            return alliance(x.allianceId) ?? new NAlliance { allianceMembers = new ArrayList() };
        }

        Clan clanOf(User x)
        {
            Clan c;
            return x.allianceId > 0 && clans.TryGetValue(x.allianceId, out c) ? c : null;
        }

        IEnumerable<User> members(Clan c)
        {
            foreach (NAllianceMember m in c.a.allianceMembers)
            {
                User x = UserById(m.userId);
                if (x != null) yield return x;
            }
        }

        NAllianceMember member(Clan c, int userId)
        {
            foreach (NAllianceMember m in c.a.allianceMembers) if (m.userId == userId) return m;
            return null;
        }

        void addMember(Clan c, User x, int post)
        {
            c.a.allianceMembers.Add(new NAllianceMember { userId = x.u.id, userName = x.u.name, userLvl = x.u.lvl, createDate = Now(), point = x.u.points, post = post });
            c.a.memberCount = c.a.allianceMembers.Count;
            x.allianceId = c.a.id;
        }

        void removeMember(Clan c, User x)
        {
            NAllianceMember m = member(c, x.u.id);
            if (m != null) c.a.allianceMembers.Remove(m);
            c.a.memberCount = c.a.allianceMembers.Count;
            x.allianceId = 0;
            if (c.a.allianceMembers.Count == 0) { clans.Remove(c.a.id); return; }
            if (m != null && m.post == PostLeader)
            {
                NAllianceMember next = (NAllianceMember)c.a.allianceMembers[0];
                next.post = PostLeader;
                c.a.createUserId = next.userId;
                c.a.createUserName = next.userName;
            }
        }

        void clanEvent(Clan c, string from, string to, int type)
        {
            c.events.Add(new NAllianceEvent { id = NextId(), fromName = from, toName = to, eventType = type, createDate = Now() });
            foreach (User x in members(c)) x.Notify(4);
        }

        NChats chatList(IEnumerable<ChatMsg> l)
        {
            return new NChats { chats = new ArrayList(l.Select(z => z.n).ToList()) };
        }

        ChatMsg chat(User me, string content, int topic)
        {
            ChatMsg m = new ChatMsg();
            m.n = new NChat { id = NextId(), fromUser = me.u.id, fromUserName = me.u.name, fromUserLvl = me.u.lvl, content = content, createDate = Now(), topic = topic };
            chats.Add(m);
            return m;
        }

        NMail mail(User from, User to, string title, string content)
        {
            NMail m = new NMail { id = NextId(), fromUserId = from.u.id, fromUserName = from.u.name, createDate = Now(), title = title, content = content };
            if (to == null) { serviceMails.Add(m); return m; }
            to.mails.Insert(0, m);
            to.Notify(1);
            return m;
        }

        bool Social(string name, Session s, Req r, ReturnStatus rs, List<B2Serial> o)
        {
            User me = s.user;
            Clan clan = clanOf(me);
            switch (name)
            {
                // ---- chat ----------------------------------------------------------------------
                case "sendGlobal":
                    chat(me, r.S(), 1);
                    foreach (User x in users.Values) if (x != me) x.Notify(2);
                    return true;
                case "sendPrivate":
                case "sendPrivate2":
                {
                    User to = name == "sendPrivate" ? UserById(r.I()) : UserByName(r.S());
                    string content = r.S();
                    if (to == null) { rs.succ = -2; return true; }
                    chat(me, content, 2).to = to.u.id;
                    to.Notify(7);
                    return true;
                }
                case "getChats":
                {
                    List<ChatMsg> l = chats.Where(z => z.n.topic == 1 || (z.n.topic == 2 && (z.to == me.u.id || z.n.fromUser == me.u.id))).ToList();
                    o.Add(chatList(l.Skip(Math.Max(0, l.Count - 30))));
                    if (chats.Count > 0) me.seenGlobalChat = me.seenPrivateChat = chats[chats.Count - 1].n.id;
                    return true;
                }
                case "getNewChats":
                {
                    int seenId = me.seenGlobalChat;
                    o.Add(chatList(chats.Where(z => z.n.topic == 1 && z.n.id > seenId && z.n.fromUser != me.u.id)));
                    if (chats.Count > 0) me.seenGlobalChat = chats[chats.Count - 1].n.id;
                    return true;
                }
                case "getNewPrivateChats":
                {
                    int seenId = me.seenPrivateChat;
                    o.Add(chatList(chats.Where(z => z.n.topic == 2 && z.to == me.u.id && z.n.id > seenId)));
                    if (chats.Count > 0) me.seenPrivateChat = chats[chats.Count - 1].n.id;
                    return true;
                }
                case "sendAllianceChats":
                {
                    string content = r.S();
                    if (clan == null) { rs.succ = -2; return true; }
                    chat(me, content, 3).clan = clan.a.id;
                    foreach (User x in members(clan)) if (x != me) x.Notify(10);
                    return true;
                }
                case "getAllianceChats":
                {
                    int id = me.allianceId;
                    List<ChatMsg> l = chats.Where(z => z.n.topic == 3 && id > 0 && z.clan == id).ToList();
                    o.Add(chatList(l.Skip(Math.Max(0, l.Count - 30))));
                    return true;
                }
                case "getNewAllianceChats":
                {
                    int last = r.I(), id = me.allianceId;
                    o.Add(chatList(chats.Where(z => z.n.topic == 3 && id > 0 && z.clan == id && z.n.id > last && z.n.fromUser != me.u.id)));
                    return true;
                }
                case "feedback":
                    mail(me, null, string.Empty, r.S());
                    return true;
                // ---- mail ----------------------------------------------------------------------
                case "send":
                case "send2":
                {
                    User to = name == "send" ? UserById(r.I()) : UserByName(r.S());
                    string title = r.S(), content = r.S();
                    if (to == null && name == "send2") { rs.succ = -2; return true; }
                    mail(me, to, title, content);     // send to user 0 goes to the service box
                    return true;
                }
                case "sendAllianceMail":
                {
                    string title = r.S(), content = r.S();
                    if (clan == null) { rs.succ = -2; return true; }
                    foreach (User x in members(clan).ToList()) if (x != me) mail(me, x, title, content);
                    return true;
                }
                case "getEmail":
                {
                    int page = Math.Max(0, r.I());
                    List<NMail> l = me.mails.Skip(page * 10).Take(10).ToList();
                    o.Add(new NMails { mails = l.Count == 0 ? null : new ArrayList(l) });   // none left: the client hides "more"
                    if (me.mails.Count > 0) me.seenMail = Math.Max(me.seenMail, me.mails.Max(z => z.id));
                    return true;
                }
                case "getNewEmail":
                {
                    int seenId = me.seenMail;
                    o.Add(new NMails { mails = new ArrayList(me.mails.Where(z => z.id > seenId).ToList()) });
                    if (me.mails.Count > 0) me.seenMail = Math.Max(me.seenMail, me.mails.Max(z => z.id));
                    return true;
                }
                case "viewed":
                {
                    int id = r.I();
                    NMail m = me.mails.Find(z => z.id == id);
                    if (m != null) m.viewed = true;
                    return true;
                }
                case "deleteMail":
                {
                    int id = r.I();
                    me.mails.RemoveAll(z => z.id == id);
                    return true;
                }
                // ---- rankings ------------------------------------------------------------------
                case "top":
                {
                    ArrayList l = new ArrayList();
                    int rank = 0;
                    foreach (User x in users.Values.OrderByDescending(z => z.u.points).ThenBy(z => z.u.id).Take(50))
                    {
                        NAlliance a = alliance(x.allianceId);
                        rank++;
                        l.Add(new NTopUser { uid = x.u.id, name = x.u.name, lvl = x.u.lvl, top = rank, points = x.u.points, yesterdayTop = rank, allianceId = a == null ? 0 : a.id, allianceName = a == null ? string.Empty : a.name, icon = a == null ? 0 : a.icon });
                    }
                    o.Add(new NTopUsers { topUsers = l });
                    return true;
                }
                case "topAlliance":
                {
                    ArrayList l = new ArrayList();
                    int rank = 0;
                    foreach (Clan c in clans.Values.OrderByDescending(z => clanPoints(z)).Take(50))
                    {
                        rank++;
                        l.Add(new NTopAlliance { aid = c.a.id, name = c.a.name, top = rank, points = clanPoints(c), yesterdayTop = rank, members = c.a.memberCount, maxMembers = tables.Global(86, 50), icon = c.a.icon });
                    }
                    o.Add(new NTopAlliances { topUsers = l });
                    return true;
                }
                // ---- clans ---------------------------------------------------------------------
                case "createAlliance":
                {
                    string cname = r.S().Trim(), summary = r.S(); int icon = r.I();
                    if (clan != null || cname.Length < 2) { rs.succ = -2; o.Add(allianceOf(me)); return true; }
                    if (clans.Values.Any(c => c.a.name == cname)) { rs.succ = 14; o.Add(allianceOf(me)); return true; }
                    Clan n = new Clan();
                    n.a = new NAlliance { id = nextClanId++, name = cname, summary = summary, icon = icon, createUserId = me.u.id, createUserName = me.u.name, allianceMembers = new ArrayList() };
                    clans[n.a.id] = n;
                    addMember(n, me, PostLeader);
                    spend(me, tables.GlobalText(5, "Gold"), tables.Global(6, 0));
                    o.Add(n.a);
                    return true;
                }
                case "updateAlliance":
                {
                    int icon = r.I(); string summary = r.S();
                    if (clan == null) { rs.succ = -2; return true; }
                    clan.a.icon = icon;
                    clan.a.summary = summary;
                    foreach (User x in members(clan)) if (x != me) x.Notify(9);
                    return true;
                }
                case "disbandAlliance":
                    if (clan == null) return true;
                    foreach (User x in members(clan).ToList())
                    {
                        x.allianceId = 0;
                        if (x != me) x.Notify(8);
                    }
                    clans.Remove(clan.a.id);
                    return true;
                case "searchAlliance":
                {
                    string q = r.S().Trim();
                    o.Add(new NAlliances { alliances = new ArrayList(clans.Values.Where(c => q.Length == 0 || c.a.name.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0).Select(c => c.a).Take(30).ToList()) });
                    return true;
                }
                case "viewAlliance":
                {
                    NAlliance a = alliance(r.I());
                    o.Add(a ?? new NAlliance { allianceMembers = new ArrayList() });
                    return true;
                }
                case "getAlliance":
                case "refreshAlliance":
                    o.Add(allianceOf(me));
                    return true;
                case "joinAlliance":
                {
                    Clan c;
                    if (!clans.TryGetValue(r.I(), out c) || clan != null) { rs.succ = -2; return true; }
                    if (c.closed) { rs.succ = 10; return true; }
                    if (c.a.memberCount >= tables.Global(86, 50)) { rs.succ = 12; return true; }
                    if (c.requests.Any(z => z.userId == me.u.id)) { rs.succ = 11; return true; }
                    c.requests.Add(new NJoinAllianceRequest { id = NextId(), userId = me.u.id, userName = me.u.name, lvl = me.u.lvl, createDate = Now() });
                    foreach (User x in members(c)) if (member(c, x.u.id).post != PostMember) x.Notify(6);
                    return true;
                }
                case "viewJoinRequest":
                    o.Add(new NJoinAllianceRequests { requests = clan == null ? new ArrayList() : new ArrayList(clan.requests) });
                    return true;
                case "getNewJoinRequest":
                {
                    int maxId = r.I();
                    o.Add(new NJoinAllianceRequests { requests = clan == null ? new ArrayList() : new ArrayList(clan.requests.Where(z => z.id > maxId).ToList()) });
                    return true;
                }
                case "rejectJoinAlliance":
                {
                    int id = r.I();
                    if (clan != null) clan.requests.RemoveAll(z => z.id == id);
                    return true;
                }
                case "agreeJoinAlliance":
                {
                    int id = r.I();
                    NJoinAllianceRequest q = clan == null ? null : clan.requests.Find(z => z.id == id);
                    if (q == null) { rs.succ = -2; return true; }
                    clan.requests.Remove(q);
                    User x = UserById(q.userId);
                    if (x == null || x.allianceId > 0) { rs.succ = -2; return true; }
                    if (clan.a.memberCount >= tables.Global(86, 50)) { rs.succ = 12; return true; }
                    foreach (Clan other in clans.Values) other.requests.RemoveAll(z => z.userId == x.u.id);
                    addMember(clan, x, PostMember);
                    clanEvent(clan, me.u.name, x.u.name, 2);
                    x.Notify(9);
                    return true;
                }
                case "quitAlliance":
                    if (clan == null) return true;
                    removeMember(clan, me);
                    if (clans.ContainsKey(clan.a.id)) clanEvent(clan, me.u.name, me.u.name, 3);
                    return true;
                case "expelMember":
                {
                    User x = UserById(r.I());
                    if (clan == null || x == null || x.allianceId != clan.a.id) { rs.succ = -2; return true; }
                    removeMember(clan, x);
                    x.Notify(8);
                    clanEvent(clan, me.u.name, x.u.name, 6);
                    return true;
                }
                case "upgradeMember":
                {
                    int uid = r.I(), post = r.I();
                    NAllianceMember m = clan == null ? null : member(clan, uid);
                    if (m == null) { rs.succ = -2; return true; }
                    int old = m.post;
                    m.post = post;
                    if (post == PostLeader)
                    {
                        NAllianceMember self = member(clan, me.u.id);
                        if (self != null && self != m) self.post = PostElder;
                        clan.a.createUserId = m.userId;
                        clan.a.createUserName = m.userName;
                    }
                    clanEvent(clan, me.u.name, m.userName, post < old ? 5 : 4);
                    return true;
                }
                case "getAllianceEvent":
                    o.Add(new NAllianceEvents { events = clan == null ? new ArrayList() : new ArrayList(clan.events) });
                    return true;
                case "newAllianceEvent":
                {
                    int maxId = r.I();
                    o.Add(new NAllianceEvents { events = clan == null ? new ArrayList() : new ArrayList(clan.events.Where(z => z.id > maxId).ToList()) });
                    return true;
                }
                case "requestAllianceReinforce":
                {
                    if (clan == null) { rs.succ = -2; return true; }
                    clan.helps.RemoveAll(z => z.userId == me.u.id);
                    Bld castle = me.buildings.Find(b => b.n.bid == DataGid.AllianceCastle);
                    Database.Building row = castle == null ? null : tables.Building(DataGid.AllianceCastle, Math.Max(1, castle.n.lvl));
                    int have = me.clanTroops.Sum(z => z.num);
                    clan.helps.Add(new NeedHelpRequest { id = NextId(), needCharacter = row == null || row.HousingSpace <= 0 ? 10 : row.HousingSpace, existingCharacter = have, createDate = Now(), userId = me.u.id, userName = me.u.name, lvl = me.u.lvl });
                    me.u.lastNeedHelpDate = Now();
                    foreach (User x in members(clan)) if (x != me) x.Notify(11);
                    return true;
                }
                case "reinforceAlliance":
                {
                    int id = r.I(), gid = r.I(), num = r.I();
                    NeedHelpRequest q = clan == null ? null : clan.helps.Find(z => z.id == id);
                    User to = q == null ? null : UserById(q.userId);
                    if (to == null || count(me.troops, gid) < num) { rs.succ = -2; return true; }
                    me.troops[gid] = count(me.troops, gid) - num;
                    int lvl = me.Lvl(me.troopLvls, gid);
                    NAllianceCharacter c = to.clanTroops.Find(z => z.characterId == gid && z.lvl == lvl);
                    if (c == null) { c = new NAllianceCharacter { characterId = gid, lvl = lvl }; to.clanTroops.Add(c); }
                    c.num += num;
                    q.existingCharacter += num;
                    if (q.existingCharacter >= q.needCharacter) clan.helps.Remove(q);
                    NAllianceMember dm = member(clan, me.u.id), rm = member(clan, to.u.id);
                    if (dm != null) dm.donate += num;
                    if (rm != null) rm.receive += num;
                    to.Notify(13);
                    return true;
                }
                case "getNeedHelps":
                    o.Add(new NeedHelpRequests { requests = clan == null ? new ArrayList() : new ArrayList(clan.helps) });
                    return true;
                case "getNewNeedHelps":
                {
                    int maxId = r.I();
                    o.Add(new NeedHelpRequests { requests = clan == null ? new ArrayList() : new ArrayList(clan.helps.Where(z => z.id > maxId).ToList()) });
                    return true;
                }
                case "getNAllianceCharacters":
                    o.Add(new NAllianceCharacters { characters = new ArrayList(me.clanTroops) });
                    return true;
            }
            return false;
        }

        int clanPoints(Clan c)
        {
            int sum = 0;
            foreach (User x in members(c)) sum += x.u.points;
            return sum;
        }
    }
}
