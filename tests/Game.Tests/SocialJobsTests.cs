extern alias server;
using System.IO;
using System.Linq;
using Xunit;
using GameServer = server::GameServer;

// The jobs here (chat, clans, clan management, troops for the clan, mail, ranking, tasks) as the host
// joins them; the stand-in server's second user (the rival village) is the other party.
public class SocialJobsTests
{
    const string Anchor = "NPanelManager/uiPanelRoot/UIPMyAnchor";
    const string Chat = Anchor + "/chatOffsetObj/Panel_Chat";

    static GameServer.Game Game { get { return GameServer.Server.Shared().game; } }

    /// <summary>The rival village sends a request, as its own client would.</summary>
    static int Rival(string method, params object[] args)
    {
        GameServer.Game game = Game;
        // The rival's requests use this fixed session key. It is registered once, on first use, so
        // the server handles every later request carrying it as coming from game.rival.
        int key = 777001;
        lock (game)
            if (!game.sessions.ContainsKey(key)) game.sessions[key] = new GameServer.Session { key = key, user = game.rival };
        MemoryStream ms = new MemoryStream();
        server::Toolkit.B2Output o = new server::Toolkit.B2Output(ms);
        server::Toolkit.B2Serial.writeInt(o, key);
        // The request is the session key, then the JavaHash of the method name, then each
        // argument. An int argument is written as an int; anything else is cast to string, so
        // other types throw.
        server::Toolkit.B2Serial.writeInt(o, GameServer.Protocol.JavaHash(method));
        foreach (object a in args)
        {
            if (a is int) server::Toolkit.B2Serial.writeInt(o, (int)a);
            else server::Toolkit.B2Serial.writeString(o, (string)a);
        }
        // The bytes go to Handle directly, with no network. The reply's first int is read and
        // dropped, and then the ReturnStatus is read. Its succ is returned, and the tests expect 1
        // for success.
        server::Toolkit.B2Input i = new server::Toolkit.B2Input(GameServer.Server.Shared().Handle(ms.ToArray()));
        server::Toolkit.B2Serial.readInt(i);
        server::CocService.ReturnStatus rs = new server::CocService.ReturnStatus();
        rs.readObject(i);
        return rs.succ;
    }

    static GameServer.ChatMsg[] Chats(string content)
    {
        // Matches the content exactly, so "too soon" sent twice is counted separately from other
        // messages.
        lock (Game) return Game.chats.Where(c => c.n.content == content).ToArray();
    }

    static string PathOf(UnityEngine.Transform t)
    {
        string p = t.name;
        // Prefixes each ancestor's name in turn, so a child B under A under the root gives "A/B".
        // The host commands take paths in this form.
        for (UnityEngine.Transform x = t.parent; x != null; x = x.parent) p = x.name + "/" + p;
        return p;
    }

    /// <summary>A touch on a map object (press and release), which selects it and opens its bottom bar.</summary>
    static void Select(SMapUnit unit)
    {
        string p = PathOf(unit.transform);
        // At most two presses, because a press on a unit that is already selected deselects it and
        // the second press selects it again. The loop returns as soon as GLVar.selectedUnit is the
        // unit; otherwise it ends without failing.
        for (int i = 0; i < 2; i++)
        {
            Scene.Do("press " + p);                                             // a second touch on a selected one deselects it
            Scene.Run(0.5f);
            if (GLVar.selectedUnit == unit) return;
        }
    }

    /// <summary>The start of each job: home, with no panel of an earlier job left open.</summary>
    static void Begin()
    {
        Scene.Start();
        // Closes up to four stacked UIPBase panels other than the two HUD anchors, waiting a
        // second after each. Then chat is closed and the village HUD is brought back on top.
        for (int i = 0; i < 4 && NPanelManager.topPanel is UIPBase && NPanelManager.topPanel != UIPMyAnchor.self && NPanelManager.topPanel != UIMainBotAnchor.self; i++)
        {
            ((UIPBase)NPanelManager.topPanel).clickCloseView();
            Scene.Run(1);
        }
        CloseChat();
        Settle();
    }

    /// <summary>A HUD button that opens a panel; the panel shows on the next frames.</summary>
    static void Open(string command, NAbsPanel panel)
    {
        Scene.Do(command);
        // The panel must be both on top and active within 5 s. The extra 0.3 s lets it finish
        // showing before the next command.
        Assert.True(Scene.RunUntil(() => NPanelManager.topPanel == panel && panel.isActive, 5), panel.name + " did not open");
        Scene.Run(0.3f);
    }

    /// <summary>Back to the village's own HUD on top: a selected map object is touched again, which deselects it.</summary>
    static void Settle()
    {
        // The bottom bar on top with a unit still selected means a map object's bar is open.
        // Pressing that object again deselects it, which lets the village HUD come back.
        Scene.RunUntil(() => NPanelManager.topPanel == UIPMyAnchor.self || NPanelManager.topPanel == UIMainBotAnchor.self, 5);
        Scene.Run(0.5f);
        if (NPanelManager.topPanel == UIMainBotAnchor.self && GLVar.selectedUnit != null)
        {
            Scene.Do("press " + PathOf(GLVar.selectedUnit.transform));
        }
        Assert.True(Scene.RunUntil(() => NPanelManager.topPanel == UIPMyAnchor.self, 5), "the village's HUD is not on top");
    }

    /// <summary>A click on the bottom bar's button that runs the given handler.</summary>
    static void Bot(string handler)
    {
        UnityEngine.Transform box = UIMainBotAnchor.self.BotWrapBox;
        // Buttons are matched by their handler name, not their position, and clicked by child
        // index with the "/#i" path form.
        for (int i = 0; i < box.GetChildCount(); i++)
        {
            CellMainBotBtn b = box.GetChild(i).GetComponent<CellMainBotBtn>();
            if (b.clickFunStr == handler) { Scene.Do("click " + PathOf(box) + "/#" + i); return; }
        }
        Assert.Fail("no bottom button " + handler);
    }

    /// <summary>The clan castle rebuilt from its ruin (level 0): repair, then finish now with gems.</summary>
    static void Castle()
    {
        // Nothing is done when the castle already has level 1 or more and no cooldown left.
        if (GLVar.allianceCastle.stBuilding.lvl >= 1 && GLVar.allianceCastle.stBuilding.cooldown <= 0) return;
        Settle();
        Select(GLVar.allianceCastle);
        // Repair is offered only while the castle is at level 0. The second selection then opens
        // the bar that has the finish-now button.
        if (GLVar.allianceCastle.stBuilding.lvl < 1) Bot("clickRepairBtn");
        Scene.Run(1);
        Select(GLVar.allianceCastle);
        Bot("clickFinishNowBtn");
        Assert.True(Scene.RunUntil(() => GLVar.allianceCastle.stBuilding.lvl >= 1 && GLVar.allianceCastle.stBuilding.cooldown <= 0, 5));
        Settle();
    }

    /// <summary>Return home: the game's own full relogin.</summary>
    static void Home(string command = null)
    {
        // The wait below needs a session id different from this one. A return home without a fresh
        // login therefore does not count.
        int session = CocService.CallCocServiceI.__uid;
        if (command != null) Scene.Do(command);
        else UIDataUtil.goToSelfView();
        // Up to 30 s for the relogin, the home HUD and a clan castle to exist again.
        Assert.True(Scene.RunUntil(() => CocService.CallCocServiceI.__uid != session && Scene.Home && NPanelManager.topPanel == UIPMyAnchor.self
            && GLVar.allianceCastle != null, 30), "not home again");
        Scene.Run(1);
    }

    static void OpenChat(int tab)
    {
        // Settles only when the chat is closed. The tabs used here are 0 for world, 1 for private
        // and 2 for clan chat.
        if (!UIPMyAnchor.self.isChatViewOpen) Settle();
        if (!UIPMyAnchor.self.isChatViewOpen) Scene.Do("click " + Anchor + " clickChat");
        Scene.Do("click " + Chat + "/chatTagWrapObj/Checkbox_0" + tab);
    }

    static void CloseChat()
    {
        // Chat is toggled by the same clickChat handler, so it is clicked only while open.
        if (UIPMyAnchor.self.isChatViewOpen) Scene.Do("click " + Anchor + " clickChat");
        Scene.Run(0.5f);
    }

    static void Say(string text)
    {
        Scene.Do("type " + Chat + "/chatInput " + text);
        Scene.Do("click " + Chat + " clickSendChat");
    }

    [Fact]
    public void WorldChatIsSentEchoedAndHeldForSixAndAHalfSeconds()
    {
        Begin();
        OpenChat(0);
        Say("   ");
        Assert.Empty(Chats("   "));                                             // an empty message is not sent
        Say("hello world");
        Assert.Contains("chatContLab: hello world", Scene.Do("show"));          // echoed at once
        Assert.True(Scene.RunUntil(() => Chats("hello world").Length == 1, 5));
        // The server stores the client's own user id as the sender.
        Assert.Equal(StorageStruct.my.id, Chats("hello world")[0].n.fromUser);
        Say("too soon");
        Scene.Run(1);
        Assert.Empty(Chats("too soon"));                                        // within the 6.5 s limit
        // Sent 7 s after the first message, which is past the 6.5 s limit, the same text now goes
        // through.
        Scene.Run(6);
        Say("too soon");
        Assert.True(Scene.RunUntil(() => Chats("too soon").Length == 1, 5));
        CloseChat();
    }

    [Fact]
    public void OthersWorldAndPrivateMessagesArriveWithTheHeartbeat()
    {
        Begin();
        OpenChat(0);
        // The rival's world and private messages are stored directly through its own requests.
        Assert.Equal(1, Rival("sendGlobal", "hello from the rival"));
        Assert.Equal(1, Rival("sendPrivate2", StorageStruct.my.name, "a word in private"));
        Assert.True(Scene.RunUntil(() => Scene.Do("show").Contains("chatContLab: hello from the rival"), 15));
        OpenChat(1);
        Assert.True(Scene.RunUntil(() => Scene.Do("show").Contains("chatContLab: a word in private"), 15));
        // The private reply goes to the name typed into the player-name field.
        Scene.Do("type " + Chat + "/chatPlayerName Rival");
        Say("my answer");
        Assert.True(Scene.RunUntil(() => Chats("my answer").Length == 1, 5));
        // The server addresses the reply to the rival's user id.
        Assert.Equal(Game.rival.u.id, Chats("my answer")[0].to);
        CloseChat();
    }

    // ---------------------------------------------------------------- clans

    const string Owner = "NPanelManager/uiPanelRoot/UIOwnerAC";
    const string OneClan = Owner + "/boxWrapObj/Panel_OneClan";

    static GameServer.Clan ServerClan(string name)
    {
        // Returns null when no clan has that name, which the tests use to check that a clan was
        // not created or was disbanded.
        lock (Game) return Game.clans.Values.FirstOrDefault(c => c.a.name == name);
    }

    /// <summary>The clan castle's bottom bar, its clan button: UIOwnerAC with its first tab.</summary>
    static void OpenClan()
    {
        // The clan button is on the castle's bottom bar, so the castle must first be rebuilt and
        // free of cooldown.
        Castle();
        Select(GLVar.allianceCastle);
        Bot("clickClanBtn");
        Assert.True(Scene.RunUntil(() => NPanelManager.topPanel == UIOwnerAC.self && UIOwnerAC.self.isActive, 5));
        Scene.Run(0.3f);
    }

    static void Sure()
    {
        Scene.Do("click NPanelManager/uiPanelRoot/UIPAlert clickSureBtn");
    }

    /// <summary>Out of any clan through the own clan's leave button (the creator's disbands it).</summary>
    static void LeaveClan()
    {
        // Returns at once when the client is in no clan, that is, when the alliance id is 0 or
        // less.
        if (StorageStruct.my.alliance.id <= 0) return;
        OpenClan();
        // On one's own clan panel the top button leaves the clan. The alert that follows is
        // confirmed.
        Scene.Do("click " + OneClan + " clickOCTopBtn");
        Sure();
        Assert.True(Scene.RunUntil(() => StorageStruct.my.alliance.id == 0 && Scene.Home, 10));
        Settle();
    }

    static void CreateClan(string name)
    {
        OpenClan();
        Scene.Do("type " + Owner + "/crACNameInp " + name);
        Scene.Do("click " + Owner + " clickBtnCreateAC");
        // Creation is done once the client has an alliance id and is back home.
        Assert.True(Scene.RunUntil(() => StorageStruct.my.alliance.id > 0 && Scene.Home, 10));
        Settle();
    }

    /// <summary>The rival's own clan, created on first use; it has no other member.</summary>
    static GameServer.Clan RivalClan()
    {
        // If the rival is in a clan other than Rivals, it leaves first, disbanding the clan when
        // it is the creator and quitting otherwise.
        if (Game.rival.allianceId > 0 && ServerClanOfRival().a.name != "Rivals") Rival(ServerClanOfRival().a.createUserId == Game.rival.u.id ? "disbandAlliance" : "quitAlliance");
        if (ServerClan("Rivals") == null)
        {
            // Creating a clan costs gold. The rival's gold is saved here and put back under the
            // lock right after.
            int gold = Game.rival.u.gold;
            Assert.Equal(1, Rival("createAlliance", "Rivals", "the other party", 3));
            lock (Game) Game.rival.u.gold = gold;                                // the rival's loot stays as the battle jobs know it
        }
        return ServerClan("Rivals");
    }

    [Fact]
    public void AClanIsCreatedForItsCostEditedAndDisbanded()
    {
        Begin();
        Castle();
        LeaveClan();
        // The cost is read from global 6, the same value the wait below expects to be taken from
        // the client's gold.
        int gold = StorageStruct.my.gold, cost = data.DGlobals.getById(6).NumberValue;
        OpenClan();
        Scene.Do("type " + Owner + "/crACNameInp W");
        Scene.Do("click " + Owner + " clickBtnCreateAC");
        Scene.Run(1);
        Assert.Null(ServerClan("W"));                                           // a name under 2 characters
        Scene.Do("type " + Owner + "/crACNameInp Wolves");
        Scene.Do("click " + Owner + " clickBtnCreateAC");
        Assert.True(Scene.RunUntil(() => StorageStruct.my.gold == gold - cost && Scene.Home, 10));   // globals 5 and 6: 1000 gold
        // The client that created the clan is its creator on the server.
        Assert.Equal(StorageStruct.my.id, ServerClan("Wolves").a.createUserId);
        OpenClan();
        Assert.Contains("ocName: Wolves", Scene.Do("show"));
        Scene.Do("click " + OneClan + " clickOCTopBtn2");                       // edit
        Scene.Do("type " + Owner + "/crACDescInp we howl");
        Scene.Do("click " + Owner + " clickBtnCreateAC");
        // The edit is sent through the same create button, with the summary typed in.
        Assert.True(Scene.RunUntil(() => ServerClan("Wolves").a.summary == "we howl", 5));
        Scene.Do("click " + Owner + " clickCloseView");
        LeaveClan();
        // The creator's leave disbands the clan, so the server no longer has it.
        Assert.Null(ServerClan("Wolves"));
    }

    [Fact]
    public void SearchingViewingAndJoiningAClanAreRefusedWhenClosedFullOrAskedBefore()
    {
        Begin();
        Castle();
        LeaveClan();
        GameServer.Clan rivals = RivalClan();
        OpenClan();
        Scene.Do("click " + Owner + "/Checkbox_01");                            // the search tab
        Scene.Do("type " + Owner + "/boxWrapObj/Panel_SearchClan/searchInp riv");
        Scene.Do("click " + Owner + "/boxWrapObj/Panel_SearchClan clickClanSearchbtn");
        Assert.True(Scene.RunUntil(() => Scene.Do("show").Contains("Rivals"), 5));
        Scene.Do("click " + Owner + "/boxWrapObj/Panel_SearchClan/searchTable/00000");
        Assert.True(Scene.RunUntil(() => Scene.Do("show").Contains("ocName: Rivals"), 5));
        // Three refused asks in a row: first with the clan closed, then with memberCount set to
        // 50, each leaving no request. The count is reset to 1 before the real ask.
        lock (Game) { rivals.closed = true; }
        Scene.Do("click " + OneClan + " clickOCTopBtn");
        Scene.Run(1);
        lock (Game) { rivals.closed = false; rivals.a.memberCount = 50; }
        Scene.Do("click " + OneClan + " clickOCTopBtn");
        Scene.Run(1);
        lock (Game) { Assert.Empty(rivals.requests); rivals.a.memberCount = 1; }
        // Two asks in a row; the server must keep exactly one request.
        Scene.Do("click " + OneClan + " clickOCTopBtn");
        Scene.Do("click " + OneClan + " clickOCTopBtn");                        // asked already: 11
        Scene.Run(1);
        lock (Game) Assert.Single(rivals.requests);
        Scene.Do("click " + Owner + " clickCloseView");
        int request;
        lock (Game) request = rivals.requests[0].id;
        // The rival accepts the request, and the client's membership arrives within 15 s.
        Assert.Equal(1, Rival("agreeJoinAlliance", request));
        Assert.True(Scene.RunUntil(() => StorageStruct.my.alliance.id == rivals.a.id, 15));
        LeaveClan();
        // After the client leaves, the clan is back to the rival alone.
        lock (Game) Assert.Equal(1, rivals.a.memberCount);
    }

    // ---------------------------------------------------------------- clan management

    /// <summary>The path of the first cell under the table whose component T satisfies the condition, or null.</summary>
    static string Cell<T>(string table, System.Func<T, bool> which) where T : UnityEngine.Component
    {
        UnityEngine.Transform t = UnityEngine.Engine.FindPath(table).transform;
        for (int i = 0; i < t.childCount; i++)
        {
            T c = t.GetChild(i).GetComponent<T>();
            // Children without a T component, or not active, are skipped. The path returned is the
            // table path plus the child's name.
            if (c != null && t.GetChild(i).gameObject.activeSelf && which(c)) return table + "/" + t.GetChild(i).name;
        }
        return null;
    }

    /// <summary>My own new clan, with no join request and the rival in no clan.</summary>
    static GameServer.Clan OwnClan(string name)
    {
        Castle();
        LeaveClan();
        // Disbands or quits the rival's clan, so the rival is in no clan before the new one is
        // made.
        if (Game.rival.allianceId > 0) Rival(ServerClanOfRival().a.createUserId == Game.rival.u.id ? "disbandAlliance" : "quitAlliance");
        // Creating a clan needs gold. Below 2000, the server's gold is raised by 3000 and a full
        // relogin loads it into the client.
        if (StorageStruct.my.gold < 2000)
        {
            lock (Game) Game.users[StorageStruct.my.uuid].u.gold += 3000;         // the jobs before spent it
            Home();
        }
        CreateClan(name);
        return ServerClan(name);
    }

    static GameServer.Clan ServerClanOfRival()
    {
        // The dictionary lookup throws when the rival has no clan. Both callers check allianceId >
        // 0 first.
        lock (Game) return Game.clans[Game.rival.allianceId];
    }

    static GameServer.Clan RivalAsks(GameServer.Clan clan)
    {
        // The rival's join request must succeed. The clan is returned so calls can be chained.
        Assert.Equal(1, Rival("joinAlliance", clan.a.id));
        return clan;
    }

    static int ClientPostOfRival()
    {
        StAllianceMember m = StorageStruct.my.alliance.getMemberByUid(Game.rival.u.id);
        // Returns 0 when the client's member list does not have the rival. Posts, as these tests
        // use them: 1 is leader, 2 co-leader, 3 member.
        return m == null ? 0 : m.post;
    }

    static int PostOfRival(GameServer.Clan clan)
    {
        lock (Game)
        {
            foreach (server::CocService.NAllianceMember m in clan.a.allianceMembers)
                if (m.userId == Game.rival.u.id) return m.post;
        }
        return 0;
    }

    [Fact]
    public void JoinRequestsAreAcceptedOrRejectedFromClanChatAndTheLeaderMailsTheClan()
    {
        Begin();
        GameServer.Clan clan = RivalAsks(OwnClan("Bears"));
        OpenChat(2);
        // Join requests show in clan chat as CellChat with viewType 1. This is a function, so
        // every call looks the cell up again.
        System.Func<string> request = () => Cell<CellChat>(Chat + "/chatTableObj", c => c.viewType == 1);
        Assert.True(Scene.RunUntil(() => request() != null, 15));              // fetched with the heartbeat (type 6)
        Scene.Do("click " + request() + " clickBtn2");                           // reject
        Sure();
        Assert.True(Scene.RunUntil(() => { lock (Game) return clan.requests.Count == 0; }, 5));
        // The rejected rival stays in no clan.
        Assert.Equal(0, Game.rival.allianceId);
        RivalAsks(clan);
        Assert.True(Scene.RunUntil(() => request() != null, 15));
        Scene.Do("click " + request() + " clickBtn1");                           // accept
        Sure();
        Assert.True(Scene.RunUntil(() => Game.rival.allianceId == clan.a.id, 5));
        Say("welcome, bear");                                                    // clan chat
        // The client's clan chat is stored on the server with the clan's id.
        Assert.True(Scene.RunUntil(() => Chats("welcome, bear").Any(c => c.clan == clan.a.id), 5));
        Assert.Equal(1, Rival("sendAllianceChats", "glad to be here"));
        Assert.True(Scene.RunUntil(() => Scene.Do("show").Contains("chatContLab: glad to be here"), 15));
        CloseChat();
        Select(GLVar.allianceCastle);
        // Clan mail is sent from the castle's bottom bar through an alert's input, and it reaches
        // the rival's mailbox.
        Bot("clickBtnClanMail");
        Scene.Do("type NPanelManager/uiPanelRoot/UIPAlert/cmContInp meet at dawn");
        Scene.Do("click NPanelManager/uiPanelRoot/UIPAlert clickSendClanMailBtn");
        Assert.True(Scene.RunUntil(() => { lock (Game) return Game.rival.mails.Any(m => m.content == "meet at dawn"); }, 5));
        LeaveClan();
        Assert.Equal(0, Game.rival.allianceId);                                  // disbanded with the leader's leave
    }

    [Fact]
    public void TheLeaderPromotesDemotesExpelsAndHandsOnTheLead()
    {
        Begin();
        GameServer.Clan clan = RivalAsks(OwnClan("Owls"));
        int request;
        lock (Game) request = clan.requests[0].id;
        // Acceptance here goes through the client's own call, not the chat UI.
        Net.Client().agreeJoinAlliance(request);
        Assert.True(Scene.RunUntil(() => Game.rival.allianceId == clan.a.id, 5));
        Assert.True(Scene.RunUntil(() => ClientPostOfRival() == 3, 15));        // the heartbeat's clan refresh (type 4)
        string rival = null;
        // Opens the clan panel and the rival's member row afresh each time, because the panel is
        // closed between steps.
        System.Action member = () =>
        {
            OpenClan();
            rival = Cell<CellClanMembers>(OneClan + "/clanMemberTable", c => c.clanMenber.userId == Game.rival.u.id);
            Scene.Do("click " + rival);                                          // the member menu (UIPVisit)
        };
        member();
        Scene.Do("click NPanelManager/uiPanelRoot/UIPVisit clickBtn3");          // co-leader
        Sure();
        // The server changes first, then the client's copy follows with the heartbeat.
        Assert.True(Scene.RunUntil(() => PostOfRival(clan) == 2, 5));
        Assert.True(Scene.RunUntil(() => ClientPostOfRival() == 2, 15));        // the heartbeat's clan refresh (type 4)
        Scene.Do("click " + Owner + " clickCloseView");
        member();
        Scene.Do("click NPanelManager/uiPanelRoot/UIPVisit clickBtn3");          // back to member
        Sure();
        Assert.True(Scene.RunUntil(() => PostOfRival(clan) == 3, 5));
        Scene.Do("click " + Owner + " clickCloseView");
        member();
        Scene.Do("click NPanelManager/uiPanelRoot/UIPVisit clickBtn4");          // expel
        Sure();
        // Expelling leaves the rival in no clan on the server.
        Assert.True(Scene.RunUntil(() => Game.rival.allianceId == 0, 5));
        Scene.Do("click " + Owner + " clickCloseView");
        RivalAsks(clan);
        lock (Game) request = clan.requests[0].id;
        Net.Client().agreeJoinAlliance(request);
        Assert.True(Scene.RunUntil(() => Game.rival.allianceId == clan.a.id, 5));
        // Rejoined as a plain member, post 3.
        Assert.True(Scene.RunUntil(() => ClientPostOfRival() == 3, 15));
        member();
        Scene.Do("click NPanelManager/uiPanelRoot/UIPVisit clickBtn2");          // make leader
        Sure();
        Assert.True(Scene.RunUntil(() => PostOfRival(clan) == 1, 5));
        Scene.Do("click " + Owner + " clickCloseView");
        Assert.True(Scene.RunUntil(() => ClientPostOfRival() == 1, 15));
        LeaveClan();                                                             // no longer the leader: leaves
        // The clan goes on with the rival as leader. The rival then disbands it, so later jobs
        // find it in no clan.
        Assert.Equal(clan.a.id, Game.rival.allianceId);
        Rival("disbandAlliance");
    }

    // ---------------------------------------------------------------- mail

    const string Mail = "NPanelManager/uiPanelRoot/UIPMail";

    static server::CocService.NMail[] MailsOf(GameServer.User x, string content)
    {
        // Mails of the given user with exactly this content, read under the lock.
        lock (Game) return x.mails.Where(m => m.content == content).ToArray();
    }

    [Fact]
    public void MailIsReadByPagesDeletedWrittenToAPlayerAndSentToTheService()
    {
        Begin();
        GameServer.User me = Game.users[StorageStruct.my.uuid];
        // The rival sends eleven mails to the client, each with title "note i" and content "text
        // i".
        for (int i = 0; i < 11; i++) Assert.Equal(1, Rival("send2", StorageStruct.my.name, "note " + i, "text " + i));
        Assert.True(Scene.RunUntil(() => StorageStruct.my.playerMails != null && StorageStruct.my.playerMails.Count >= 11, 15));   // heartbeat type 1
        Open("click " + Anchor + " clickMail", UIPMail.self);
        Scene.Do("click " + Mail + "/tagBoxObj/Checkbox_01");                   // the inbox
        // The last one sent shows in the inbox.
        Assert.Contains("titleLab: note 10", Scene.Do("show"));
        string cell = Cell<CellPlayerMail>(Mail + "/tableMailWrap", c => c.CSNM.content == "text 3");
        Scene.Do("click " + cell);                                              // read
        // Opening a mail marks it viewed on the server.
        Assert.True(Scene.RunUntil(() => MailsOf(me, "text 3")[0].viewed, 5));
        Scene.Do("click " + cell + " clickToDelMail");
        Assert.True(Scene.RunUntil(() => MailsOf(me, "text 3").Length == 0, 5));
        Scene.Do("click " + Mail + " clickMorePlayerMail");                     // page 1, then the empty page 2
        Scene.Run(1);
        Scene.Do("click " + Mail + " clickMorePlayerMail");
        // The next-page button is hidden once the page after the last one comes back empty.
        Assert.True(Scene.RunUntil(() => !UIPMail.self.nextPageForPlayerMail.activeSelf, 5));
        Scene.Do("click " + Mail + "/tagBoxObj/Checkbox_03");                   // write
        Scene.Do("type " + Mail + "/playerNameInput Rival");
        Scene.Do("type " + Mail + "/mailTitInput hello");
        Scene.Do("type " + Mail + "/mailContentInput a letter for the rival");
        Scene.Do("click " + Mail + " clickSendNewMailToPlayer");
        // The new mail reaches the rival's mailbox exactly once.
        Assert.True(Scene.RunUntil(() => MailsOf(Game.rival, "a letter for the rival").Length == 1, 5));
        Scene.Do("click " + Mail + "/tagBoxObj/Checkbox_02");                   // the service
        Scene.Do("type " + Mail + "/infoInput the gate is stuck");
        Scene.Do("click " + Mail + " clickSendService");
        // A service mail is stored in the server's service mail list.
        Assert.True(Scene.RunUntil(() => { lock (Game) return Game.serviceMails.Any(m => m.content == "the gate is stuck"); }, 5));
        Scene.Do("click " + Mail + " clickCloseView");
        Assert.True(Scene.RunUntil(() => Scene.Home, 5));
    }

    // ---------------------------------------------------------------- troops for the clan

    static GameServer.Clan ClanWithRival(string name)
    {
        GameServer.Clan clan = RivalAsks(OwnClan(name));
        int request;
        lock (Game) request = clan.requests[0].id;
        // Accepts the rival's request directly from the client, so that both players are in the
        // clan.
        Net.Client().agreeJoinAlliance(request);
        Assert.True(Scene.RunUntil(() => Game.rival.allianceId == clan.a.id, 5));
        return clan;
    }

    [Fact]
    public void TroopsAreRequestedOncePerCooldownDonatedFromClanChatAndReceived()
    {
        Begin();
        GameServer.Clan clan = ClanWithRival("Foxes");
        Select(GLVar.allianceCastle);
        Bot("clickRequestBtn");
        // The client's own help request in the clan's list, or null when there is none.
        System.Func<server::CocService.NeedHelpRequest> mine = () => { lock (Game) return clan.helps.FirstOrDefault(h => h.userId == StorageStruct.my.id); };
        Assert.True(Scene.RunUntil(() => mine() != null, 5));
        int asked = mine().id;
        Bot("clickRequestBtnInTimer");                                          // global 9: no second request
        Scene.Run(1);
        // The request from the cooldown button did not replace the first one.
        Assert.Equal(asked, mine().id);
        Settle();
        // The client's count of character 1 before donating, compared after the donation.
        int troops = StorageStruct.my.getStChaByGid(1).num;
        Assert.Equal(1, Rival("requestAllianceReinforce"));
        OpenChat(2);
        // The rival's reinforcement request shows in clan chat as viewType 2, from the rival's
        // user id.
        System.Func<string> help = () => Cell<CellChat>(Chat + "/chatTableObj", c => c.viewType == 2 && c.stRT.userId == Game.rival.u.id);
        Assert.True(Scene.RunUntil(() => help() != null, 15));                 // the heartbeat (type 11)
        Scene.Do("click " + help() + " clickBtn1");                              // donate: the army to choose from
        // The donation takes character 1 from the army list that the donate button opens.
        Scene.Do("click " + Cell<CellOwnArmy>("NPanelManager/uiPanelRoot/UIPVisit/vw2Table", c => c.uade.StCh != null && c.uade.StCh.characterId == 1));
        Assert.True(Scene.RunUntil(() => StorageStruct.my.getStChaByGid(1).num == troops - 1, 5));
        // Exactly one troop moved from the client to the rival's clan troops.
        lock (Game) Assert.Equal(1, Game.rival.clanTroops.Sum(t => t.num));
        CloseChat();
        // The rival answers the client's request by its id, with the two ints 1 and 1.
        Assert.Equal(1, Rival("reinforceAlliance", asked, 1, 1));              // the rival fills my request
        Assert.True(Scene.RunUntil(() => StorageStruct.my.allianceCharacters != null && StorageStruct.my.allianceCharacters.Count > 0, 15));   // type 13
        LeaveClan();
        Rival("quitAlliance");
        // The donated troop goes back into the rival's troops[1], and both clan troop lists are
        // cleared.
        lock (Game)
        {
            Game.rival.clanTroops.Clear();                                       // left as found for the other jobs
            Game.rival.troops[1]++;
            Game.users[StorageStruct.my.uuid].clanTroops.Clear();
        }
    }

    // ---------------------------------------------------------------- ranking

    const string Rank = "NPanelManager/uiPanelRoot/UIPRank";

    [Fact]
    public void TheRankingListsPlayersAndClansAndARowOpensAVisitOrTheClan()
    {
        Begin();
        // Makes sure the Rivals clan exists so that it is listed in the clan ranking.
        GameServer.Clan rivals = RivalClan();
        Settle();
        Open("click " + Anchor + " clickTops", UIPRank.self);
        Scene.Do("click " + Rank + "/boxWrapObj/Checkbox_01");                  // clans: topAlliance
        string clan = null;
        // The path is captured inside the wait, so it holds the row as soon as one appears.
        Assert.True(Scene.RunUntil(() => (clan = Cell<CellTopClan>(Rank + "/gridClan", c => c.topCan.aid == rivals.a.id)) != null, 5));
        Scene.Do("click " + clan);                                              // viewAlliance
        Assert.True(Scene.RunUntil(() => Scene.Do("show").Contains("ocName: Rivals"), 5));
        Scene.Do("click " + Rank + " clickBtnBack");
        Scene.Do("click " + Rank + "/boxWrapObj/Checkbox_00");                  // players, from top at the start
        // The rival's player row, looked up by user id.
        string row = Cell<CellTopPlayer>(Rank + "/gridPlayer", c => c.topUser.uid == Game.rival.u.id);
        Assert.Contains("Rival", Scene.Do("show"));
        Scene.Do("click " + row);
        Scene.Do("click NPanelManager/uiPanelRoot/UIPVisit clickBtn1");         // visit
        // The visit is done when the visit panel is on top, the mode is visit and the cloud is
        // gone.
        Assert.True(Scene.RunUntil(() => NPanelManager.topPanel == UIPVisitTarget.self && GLVar.currMode == GLVar.Mode.visit
            && !UIPCloud.self.gameObject.activeInHierarchy, 15));
        // The visited target is the rival.
        Assert.Equal(Game.rival.u.id, StorageStruct.targert.id);
        // Returns through the visit panel's home button, and Home waits for a fresh session.
        Home("click NPanelManager/uiPanelRoot/UIPVisitTarget clickGotoHome");
    }

    // ---------------------------------------------------------------- tasks

    [Fact]
    public void ATaskDoneIsClaimedForItsGemsAndExperience()
    {
        Begin();
        Castle();
        if (StorageStruct.my.alliance.id <= 0)                                  // task 6: be in a clan
        {
            GameServer.Clan rivals = RivalClan();
            // The client asks to join through its own call, and the rival accepts the request the
            // server recorded.
            Net.Client().joinAlliance(rivals.a.id);
            Assert.True(Scene.RunUntil(() => { lock (Game) return rivals.requests.Any(q => q.userId == StorageStruct.my.id); }, 5));
            int request;
            lock (Game) request = rivals.requests.First(q => q.userId == StorageStruct.my.id).id;
            Rival("agreeJoinAlliance", request);
            Assert.True(Scene.RunUntil(() => StorageStruct.my.alliance.id == rivals.a.id, 15));
        }
        Settle();
        GameServer.User me = Game.users[StorageStruct.my.uuid];
        // The gems before claiming and the reward of achievement 6, which together give the
        // expected total.
        int gems = me.u.diamond, reward = data.DAchievements.getById(6).DiamondReward;
        Open("click " + Anchor + " clickTasks", UIPTask.self);
        string task = Cell<CellTask>("NPanelManager/uiPanelRoot/UIPTask/taskGrid", c => c.userTask.taskId == 6);
        Assert.True(UnityEngine.Engine.FindPath(task).GetComponent<CellTask>().btnHaveObj.activeSelf);    // progress counted locally
        Scene.Do("click " + task + " clickCompleteBtn");
        // Once claimed, task 6 is gone from the grid.
        Assert.Null(Cell<CellTask>("NPanelManager/uiPanelRoot/UIPTask/taskGrid", c => c.userTask.taskId == 6));
        Assert.True(Scene.RunUntil(() => { lock (Game) return me.u.diamond == gems + reward; }, 5));
        Scene.Do("click NPanelManager/uiPanelRoot/UIPTask clickCloseView");
        Home();
        // After the relogin, the server's total, reward included, is what the client loads.
        Assert.Equal(gems + reward, StorageStruct.my.diamond);
        Assert.Null(StorageStruct.my.getStUserTaskByTkid(6));
        Assert.Equal(StorageStruct.my.points, StorageStruct.my.getStUserTaskByTkid(7).rate);     // task 7: trophies, as the login counts them
        // The client leaves the clan again, so later jobs start outside any clan.
        LeaveClan();
    }
}
