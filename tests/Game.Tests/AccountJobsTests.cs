/*
 * Drives the game client through the Scene command helper ("click", "tap", "press", "type",
 * "show", Run/RunUntil) against the in-process server from GameServer.Server.Shared(), whose state
 * the tests read and change while holding a lock on Game. Each test first calls Ready to stand at
 * home, then changes server state, often forces a fresh login with Reload, and polls with
 * Scene.RunUntil until the client shows the result. Rival sends requests as the second user, and
 * Notices captures floating HUD text from the console. Tests that change the version, language or
 * stored mails put them back afterwards so later tests start from home in English.
 */
extern alias server;
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// The jobs here (log in, heartbeat, home village, settings, new-user guide, announcement and notice,
// under attack and the defence log) as the host joins them.
public class AccountJobsTests
{
    /// <summary>
    /// Scene paths are built from these prefixes; a trailing word after a space names the handler
    /// to call on that panel, as in Anchor + " clickSet".
    /// </summary>
    const string Panels = "NPanelManager/uiPanelRoot/";
    const string Anchor = Panels + "UIPMyAnchor";
    const string Set = Panels + "Panel_Set";

    /// <summary>
    /// Both the server state and the lock the tests hold while reading or writing it.
    /// </summary>
    static GameServer.Game Game { get { return GameServer.Server.Shared().game; } }

    /// <summary>This client's user as the server keeps it.</summary>
    static GameServer.User Me { get { lock (Game) return Game.users[Utl.uuid()]; } }

    /// <summary>The rival village sends a request, as its own client would; returns the reply's succ.</summary>
    static int Rival(string method, params object[] args)
    {
        // A fixed session key, registered once for the rival user, so repeated calls reuse the
        // same session.
        int key = 777010;
        lock (Game)
            if (!Game.sessions.ContainsKey(key)) Game.sessions[key] = new GameServer.Session { key = key, user = Game.rival };
        // The request is laid out as session key, JavaHash of the method name, then each argument
        // in order.
        MemoryStream ms = new MemoryStream();
        server::Toolkit.B2Output o = new server::Toolkit.B2Output(ms);
        server::Toolkit.B2Serial.writeInt(o, key);
        server::Toolkit.B2Serial.writeInt(o, GameServer.Protocol.JavaHash(method));
        foreach (object a in args)
        {
            // Only int and string arguments are supported; anything else fails the string cast.
            if (a is int) server::Toolkit.B2Serial.writeInt(o, (int)a);
            else server::Toolkit.B2Serial.writeString(o, (string)a);
        }
        // Handle returns the reply bytes directly, so the reply can be read as soon as the call
        // returns.
        server::Toolkit.B2Input i = new server::Toolkit.B2Input(GameServer.Server.Shared().Handle(ms.ToArray()));
        // The reply's leading int is read and dropped so the stream sits at the ReturnStatus;
        // callers compare succ with 1.
        server::Toolkit.B2Serial.readInt(i);
        server::CocService.ReturnStatus rs = new server::CocService.ReturnStatus();
        rs.readObject(i);
        return rs.succ;
    }

    /// <summary>The reload the game does itself on a language change: the loading panel logs in again.</summary>
    static void Reload(bool home = true)
    {
        // Showing the loading panel is what starts a new login.
        NPanelManager.showTopPanel(UIPLoading.self());
        Assert.True(Scene.RunUntil(() => UIPLoading.self().isActive, 5));
        // With home false the caller stops here to inspect what the login shows instead: an alert,
        // the guide or the under-attack notice.
        if (home) Assert.True(Scene.RunUntil(() => !UIPLoading.self().isActive && Scene.Home, 20), "no home after the reload");
    }

    /// <summary>The scene at the home village of this client's user, with no selection.</summary>
    static void Ready()
    {
        Scene.Start();
        // With the action bar on top a unit is selected; a tap at 0,0 clears the selection before
        // the home check.
        if (NPanelManager.topPanel == UIMainBotAnchor.self) Scene.Do("tap 0 0");   // open ground drops a selection
        // A stored user other than this client's uuid means the client is not logged in as itself,
        // so it logs in again.
        if (StorageStruct.my.uuid != Utl.uuid()) Reload();
        Assert.True(Scene.Home && NPanelManager.topPanel == UIPMyAnchor.self, "not at home");
    }

    /// <summary>Runs a command and returns what the floating notices (HUDText) said meanwhile.</summary>
    static string Notices(Action act)
    {
        StringWriter log = new StringWriter();
        TextWriter old = Console.Out;
        // Console output is redirected while act runs and restored in finally, even if act throws.
        Console.SetOut(log);
        try { act(); }
        finally { Console.SetOut(old); }
        // Only lines with the "[hud] " prefix are kept: output "a\n[hud] X\n" yields "[hud] X".
        return string.Join("\n", log.ToString().Split('\n').Where(l => l.StartsWith("[hud] ")));
    }

    /// <summary>
    /// Builds the full scene path that "press" and "click" expect, root first: C under B under root
    /// A gives "A/B/C".
    /// </summary>
    static string PathOf(Transform t)
    {
        string p = t.name;
        for (Transform x = t.parent; x != null; x = x.parent) p = x.name + "/" + p;
        return p;
    }

    [Fact]
    public void ALoginRefusedForItsVersionShowsTheWrongVersionAlert()
    {
        Ready();
        // The client reports version 0.98, as the settings panel shows, so a server that accepts
        // only 0.99 refuses the login.
        lock (Game) Game.acceptedVersion = "0.99";
        try
        {
            Reload(false);
            Assert.True(Scene.RunUntil(() => UIPAlert.self.isActive, 10));
            // Six seconds covers a retry after five, so the alert must still be up and home still
            // not reached.
            Scene.Run(6);                                          // no retry after 5 s: still refused
            Assert.Contains("A new version is out. Please update the game.", Scene.Do("show"));
            Assert.False(Scene.Home);
        }
        finally
        {
            // Restored in finally so a failed assertion does not leave every later login refused.
            lock (Game) Game.acceptedVersion = GameServer.Game.Version;
        }
        // Dismissing the alert and logging in again leaves the client at home for the next test.
        Scene.Do("click " + Panels + "UIPAlert clickSureBtn");
        Reload();
    }

    [Fact]
    public void TheHeartbeatFetchesNewChatAndMailAndLightsTheirPrompts()
    {
        Ready();
        // Refreshing first sets both prompts from the current chat and mail state, so lighting
        // them afterwards comes from the new messages.
        UIPMyAnchor.self.refreshChatPrompt();
        UIPMyAnchor.self.refreshMailPrompt();
        Assert.Equal(1, Rival("sendGlobal", "hello neighbour"));
        // send2 takes receiver name, title and content; the receiver is this client's user.
        Assert.Equal(1, Rival("send2", StorageStruct.my.name, "greetings", "a letter for you"));
        // Nothing here asks for the messages, so they can only arrive through the periodic
        // heartbeat within 15 seconds.
        Assert.True(Scene.RunUntil(() => UIPMyAnchor.self.chatPromptSpr.gameObject.activeSelf
            && UIPMyAnchor.self.mailPromptSpr.gameObject.activeSelf, 15), "the prompts did not light");
        Assert.Contains(StorageStruct.my.playerMails.Cast<CocService.NMail>().Select(m => m.content), c => c == "a letter for you");
        // The colour tag [FFFD00] wraps the sender's name and [-] closes it.
        string note = "scrollNoteInfoLab: [FFFD00]" + Game.rival.u.name + ":[-] hello neighbour";   // the scrolling notice
        Assert.True(Scene.RunUntil(() => Scene.Do("show").Contains(note), 20));
    }

    [Fact]
    public void ATapOnTheTownHallShowsItsActionBarAndInfoOpensItsPanel()
    {
        Ready();
        STown_Hall hall = GLVar.town_Hall;
        Scene.Do("press " + PathOf(hall.transform));
        Scene.Run(0.5f);
        Assert.Same(UIMainBotAnchor.self, NPanelManager.topPanel);
        Assert.True(Scene.Home);                                   // the HUD stays under the bar
        Transform box = UIMainBotAnchor.self.BotWrapBox;
        var buttons = Enumerable.Range(0, box.GetChildCount()).Select(i => box.GetChild(i).GetComponent<CellMainBotBtn>()).ToList();
        // The bar's buttons depend on the hall's cooldown: above zero it offers info, cancel and
        // finishNow, otherwise info and upgrade, so either way the first button is info.
        UISubstanceDataEntity.FunctionType[] expected = hall.stBuilding.cooldown > 0
            ? new[] { UISubstanceDataEntity.FunctionType.info, UISubstanceDataEntity.FunctionType.cancel, UISubstanceDataEntity.FunctionType.finishNow }
            : new[] { UISubstanceDataEntity.FunctionType.info, UISubstanceDataEntity.FunctionType.upgrade };
        Assert.Equal(expected, buttons.Select(b => (UISubstanceDataEntity.FunctionType)b.featType));
        string title = "Town Hall (level " + hall.stBuilding.lvl + ")";
        Assert.Contains("botTitLab: " + title, Scene.Do("show"));

        Scene.Do("click " + PathOf(buttons[0].transform));        // Info
        Scene.Run(0.5f);
        string shown = Scene.Do("show");
        Assert.Contains("[UITownHall]", shown);
        Assert.Contains("title: " + title, shown);
        Assert.Contains("bloodLab: Hitpoints: ", shown);

        // Clicking the panel root counts as a touch outside its box; the action bar comes back on
        // top.
        Scene.Do("click " + Panels + "UITownHall");               // a touch outside the box closes it
        Assert.True(Scene.RunUntil(() => NPanelManager.topPanel == UIMainBotAnchor.self, 3));
        Scene.Do("tap 1 1");                                       // open ground: the selection goes
        Assert.True(Scene.RunUntil(() => NPanelManager.topPanel == UIPMyAnchor.self, 3));
        Assert.Null(GLVar.selectedUnit);
    }

    [Fact]
    public void MusicAndSoundSwitchesAreSavedAndToldToTheServer()
    {
        Ready();
        Scene.Do("click " + Anchor + " clickSet");
        Scene.Run(0.5f);
        string shown = Scene.Do("show");
        Assert.Contains("[Panel_Set]", shown);
        Assert.Contains("versionLab: Version0.98", shown);
        // The starting switches are kept so two rounds of toggling return both to their old
        // values.
        bool music = StorageStruct.my.music, sound = StorageStruct.my.soundEffect;
        Scene.Do("click " + Set + " clickSetMusic");
        Scene.Do("click " + Set + " clickSetSound");
        // Starting with music on, one click turns it off and the stored value becomes 1; starting
        // off, it becomes 0.
        Assert.Equal(music ? 1 : 0, PlayerPrefs.GetInt("musicSwitch"));   // 1 = music off
        // The server learns the switches by a request, so its user is polled rather than read at
        // once.
        Assert.True(Scene.RunUntil(() => Me.u.music == !music && Me.u.soundEffect == !sound, 5));
        Assert.Contains("btnMusicLab: " + (music ? "Off" : "On"), Scene.Do("show"));
        Scene.Do("click " + Set + " clickSetMusic");
        Scene.Do("click " + Set + " clickSetSound");
        Assert.True(Scene.RunUntil(() => Me.u.music == music && Me.u.soundEffect == sound, 5));
        Assert.Equal(music ? 0 : 1, PlayerPrefs.GetInt("musicSwitch"));

        // The help view is opened and checked, then closed with its back button before a click on
        // the panel closes the settings.
        Scene.Do("click " + Set + " clickToShowHelp");
        Assert.Contains("helpLab: Shields\n", Scene.Do("show"));
        Scene.Do("click " + Set + " clicBackBtn");
        Scene.Do("click " + Set);
        Assert.True(Scene.RunUntil(() => Scene.Home && NPanelManager.topPanel == UIPMyAnchor.self, 3));
    }

    [Fact]
    public void ANewAccountRenamesItselfAndEmptyOrInvalidNamesAreRefused()
    {
        Ready();
        string placeholder = "玩家" + StorageStruct.my.id;      // the name a new account gets
        // Server and client both get the placeholder name so the settings panel treats the account
        // as new and offers the rename.
        lock (Game) Me.u.name = placeholder;
        StorageStruct.my.name = placeholder;
        Scene.Do("click " + Anchor + " clickSet");
        Scene.Run(0.5f);
        Assert.True(UIPSet.self().renameObj.activeSelf);
        Scene.Do("click " + Set + " clickToReName");
        Assert.True(UIPSet.self().renameViewObj.activeSelf);

        // The typed text is blank, which the client refuses before any request, so no Run is
        // needed to catch the notice.
        Scene.Do("type " + Set + "/renameInp  ");
        Assert.Contains("This field cannot be empty.", Notices(() => Scene.Do("click " + Set + " updateUserName")));
        Scene.Do("type " + Set + "/renameInp X");
        // A one-letter name is refused by the server, so the notice only appears after the reply,
        // hence Run(1).
        Assert.Contains("That name is not allowed.", Notices(() => { Scene.Do("click " + Set + " updateUserName"); Scene.Run(1); }));
        Scene.Do("type " + Set + "/renameInp " + Game.rival.u.name);
        // The rival's name is already taken, which gives a different refusal than a disallowed
        // name.
        Assert.Contains("That name is not valid.", Notices(() => { Scene.Do("click " + Set + " updateUserName"); Scene.Run(1); }));
        Assert.Equal(placeholder, Me.u.name);

        Scene.Do("click " + Set + " randomName");
        // The random name replaces the rival's name still in the field; the wait ends once the
        // field changes.
        Assert.True(Scene.RunUntil(() => UIPSet.self().renameInp.text != Game.rival.u.name, 3));
        string name = UIPSet.self().renameInp.text;
        Scene.Do("click " + Set + " updateUserName");
        Assert.True(Scene.RunUntil(() => Scene.Home && NPanelManager.topPanel == UIPMyAnchor.self, 3));
        Assert.Equal(name, Me.u.name);
        Assert.Equal(name, StorageStruct.my.name);
        Assert.Contains("unameLab: " + name, Scene.Do("show"));
    }

    /// <summary>Picks a language in the settings' list and confirms the reload.</summary>
    static void ChooseLanguage(int cell)
    {
        Scene.Do("click " + Anchor + " clickSet");
        Scene.Run(0.5f);
        Scene.Do("click " + Set + "/mainLanguageWrapObj/LanguageCell");
        Assert.True(UIPSet.self().chooseLGViewObj.activeSelf);
        // The cell's name is "0000" followed by its index.
        Scene.Do("click " + Set + "/languageTable/0000" + cell);
        Scene.Run(0.5f);
        Assert.Contains("Change the language? The game reloads.", Scene.Do("show"));
        Scene.Do("click " + Panels + "UIPAlert clickSureBtn");
        // Leaving home and coming back shows the confirmed reload has finished.
        Assert.True(Scene.RunUntil(() => !Scene.Home, 5));
        Assert.True(Scene.RunUntil(() => Scene.Home, 20), "no home after the language change");
    }

    [Fact]
    public void AnotherLanguageReloadsTheGameInThatLanguage()
    {
        Ready();
        // Cell 0 stores language 1, and the title check below confirms the switch to Chinese.
        ChooseLanguage(0);                                         // the list: 1 (Chinese), 0 (English)
        try
        {
            Assert.Equal(1, StorageStruct.my.language);
            Assert.Equal(1, Me.u.language);
            Assert.Equal(1, PlayerPrefs.GetInt("userLanguage"));
            Scene.Do("click " + Anchor + " clickSet");
            Scene.Run(0.5f);
            Assert.Contains("titleLab: 设置", Scene.Do("show"));
            Scene.Do("click " + Set);
            Scene.Run(1);
        }
        finally
        {
            // Cell 1 stores language 0; restoring it in finally keeps the English texts the other
            // tests look for.
            ChooseLanguage(1);
        }
        Assert.Equal(0, StorageStruct.my.language);
        Assert.Equal(0, PlayerPrefs.GetInt("userLanguage"));
    }

    [Fact]
    public void ANewUserIsLedThroughTheGuideAndEachStepIsRecorded()
    {
        Ready();
        // Setting the server's guide step makes the next login start the guide from that step.
        lock (Game) Me.u.guide = 1;                               // a new user, as GAME_SERVER_GUIDE=1 starts one
        Reload(false);
        Assert.True(Scene.RunUntil(() => UIPGuide.self.isActive, 20));
        Assert.Contains("people1Label: Welcome, chief " + StorageStruct.my.name + "!", Scene.Do("show"));
        Scene.Do("click " + Panels + "UIPGuide");                 // a tap on the talk goes on
        Assert.Contains("people2Label: Goblins are coming!", Scene.Do("show"));
        // Each tap on the talk advances the step the server records.
        Assert.True(Scene.RunUntil(() => Me.u.guide == 2, 5));
        Scene.Do("click " + Panels + "UIPGuide");
        Assert.True(Scene.RunUntil(() => Me.u.guide == 3, 5));
        Scene.Do("click " + Panels + "UIPGuide");                 // step 3 points at the shop
        Assert.True(Scene.RunUntil(() => Scene.Home, 3));
        // At step 3 the guide points at the shop button.
        Assert.Same(UIPMyAnchor.self.shopBtnObj, UIPGuide.self.clickBut);
        // Pressing the town hall selects nothing while the guide holds the touches.
        Scene.Do("press " + PathOf(GLVar.town_Hall.transform));   // anything else takes no touch
        Assert.Null(GLVar.selectedUnit);
        Reload(false);                                             // the talk comes back at the step recorded
        Assert.True(Scene.RunUntil(() => UIPGuide.self.isActive, 20));
        // After the second login the client's newbie step matches the step the server recorded,
        // not step 1.
        Assert.Equal(3, StorageStruct.my.newbie);
        // Skipping sets the step to 0 on both server and client, which ends the guide.
        Scene.Do("click " + Panels + "UIPGuide OnSkip");
        Assert.True(Scene.RunUntil(() => Me.u.guide == 0, 5));
        Assert.Equal(0, StorageStruct.my.newbie);
        Assert.True(Scene.RunUntil(() => Scene.Home && NPanelManager.topPanel == UIPMyAnchor.self, 3));
    }

    [Fact]
    public void TheGuidesNamingStepNamesTheUser()
    {
        Ready();
        // Guide step 21 is the naming step.
        lock (Game) Me.u.guide = 21;
        Reload(false);
        Assert.True(Scene.RunUntil(() => UIPGuide.self.isActive, 20));
        Scene.Do("click " + Panels + "UIPGuide");                 // the talk opens the name box
        Assert.True(UIPGuide.self.inputNamePanel.activeSelf);
        // The name box starts with the client's stored random name.
        Assert.Equal(StorageStruct.my.randomName, UIPGuide.self.nameLabel.text);
        Scene.Do("click " + Panels + "UIPGuide randomName");
        Scene.Run(1);
        string name = UIPGuide.self.nameLabel.text;
        Scene.Do("click " + Panels + "UIPGuide updateUserName");
        // A name accepted by the server moves the guide to step 22.
        Assert.True(Scene.RunUntil(() => Me.u.guide == 22, 5));
        Assert.Equal(name, Me.u.name);
        Assert.Equal(name, StorageStruct.my.name);
        Assert.True(Scene.RunUntil(() => UIPGuide.self.isActive, 3));   // the last step talks on
        Scene.Do("click " + Panels + "UIPGuide OnSkip");
        Assert.True(Scene.RunUntil(() => Me.u.guide == 0, 5));
        Assert.True(Scene.RunUntil(() => Scene.Home && NPanelManager.topPanel == UIPMyAnchor.self, 3));
    }

    /// <summary>As at the app's start: the home village's first fetches (mails, chats, ...) run again.</summary>
    static void Restart()
    {
        // Clearing the flag lets the home village send its start-up requests again once the reload
        // reaches home.
        UIPMyAnchor.self.isSendRequst = false;
        Reload();
    }

    [Fact]
    public void TheAnnouncementShowsAtTheStart()
    {
        Ready();
        Restart();
        Assert.True(Scene.RunUntil(() => UIPAnnouncement.self.isActive, 3));
        Assert.Contains("conLab: Welcome to the village! Build, train and defend.", Scene.Do("show"));
        Scene.Do("click " + Panels + "UIPAnnouncement clickSureBtn");
        Assert.True(Scene.RunUntil(() => !UIPAnnouncement.self.isActive, 2));
    }

    [Fact]
    public void ALoginDuringAnAttackWaitsItOutOnTheUnderAttackNotice()
    {
        Ready();
        // The attack lasts 3000 past Game.Now(); the sure button is given six seconds to appear
        // once it is over.
        lock (Game) Me.attackedUntil = GameServer.Game.Now() + 3000;
        Reload(false);
        Assert.True(Scene.RunUntil(() => UIPBeFightedNote.self.isActive, 10));
        Assert.Contains("bfiWaringms: Your village is under attack! Please wait.", Scene.Do("show"));
        Assert.False(UIPBeFightedNote.self.btnSureObj.activeSelf);
        Assert.True(Scene.RunUntil(() => UIPBeFightedNote.self.btnSureObj.activeSelf, 6));
        Scene.Do("click " + Panels + "UIPBeFightedNote clickBtnSure");
        Assert.True(Scene.RunUntil(() => Scene.Home, 20));       // logged in again once it is over
    }

    [Fact]
    public void AttacksSinceTheLastLoginShowInTheDefenceLog()
    {
        Ready();
        GameServer.User rival = Game.rival;
        // Inserted at index 0 with id 990001, a value the cleanup below looks for.
        lock (Game) Me.attackMails.Insert(0, new server::CocService.NAttackMail { id = 990001, enemyUserId = rival.u.id,
            enemyUserName = rival.u.name, enemyUserLvl = rival.u.lvl, robGold = 120, robElixir = 80, robPoint = 9, star = 2, createTime = GameServer.Game.Now() });
        Restart();
        Assert.True(Scene.RunUntil(() => UIPBeFightedNote.self.isActive, 5));
        string shown = Scene.Do("show");
        Assert.Contains("bfdTit: Your village was attacked while you were away.", shown);
        // The score line shows robPoint, 9.
        Assert.Contains("bfdSoreVal: 9", shown);
        Assert.Contains("namLab: " + rival.u.name, shown);
        Scene.Do("click " + Panels + "UIPBeFightedNote clickBtnSure");
        Assert.True(Scene.RunUntil(() => !UIPBeFightedNote.self.isActive, 3));
        // Confirming the notice clears the client's record of the attacks.
        Assert.Null(StorageStruct.my.beFigthed);
        // The announcement from the restart is still open and has to be dismissed before the mail
        // button can be used.
        Scene.Do("click " + Panels + "UIPAnnouncement clickSureBtn");
        Scene.Do("click " + Anchor + " clickMail");                // the mail's first tab: the defence log
        Scene.Run(0.5f);
        shown = Scene.Do("show");
        Assert.Contains("mailTag1: Defense log", shown);
        Assert.Contains("playerName: " + rival.u.name, shown);
        // robPoint 9 is shown as a loss of 9 points.
        Assert.Contains("resultPoint: -9", shown);                 // a lost defence, however often the cell is drawn
        Scene.Do("click " + Panels + "UIPMail");
        Assert.True(Scene.RunUntil(() => Scene.Home && NPanelManager.topPanel == UIPMyAnchor.self, 3));
        // The mail is removed on both sides so later tests and runs do not see it; First throws if
        // the client no longer holds it.
        lock (Game) Me.attackMails.RemoveAll(m => m.id == 990001);   // no report stands behind it
        StorageStruct.my.attackMails.Remove(StorageStruct.my.attackMails.Cast<StAttackMail>().First(m => m.emid == 990001));
    }
}
