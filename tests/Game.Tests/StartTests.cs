/*
 * Two tests check how the client starts. The first runs the scene in this process and checks that
 * the shown home view carries the login's gold, elixir and name, and that a town hall was set. The
 * second fills a temporary update folder with a changed texts table, a version file, an app
 * version and a notice. It points the server's shared update folder there and runs the host
 * program twice as a child process on its own data folder, checking the printed output and the
 * tables saved. The old folder is put back in a finally block, so later tests see it unchanged.
 */
extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The start: the scene logs in to the stand-in server and reaches the home village.
public class StartTests
{
    [Fact]
    public void TheSceneLogsInAndShowsTheHomeVillageWithTheLoginsResources()
    {
        Scene.Start();
        string shown = Scene.Do("show");
        Assert.Contains("[UIPMyAnchor]", shown);
        Assert.Contains("goldLab: " + StorageStruct.my.gold, shown);
        Assert.Contains("elixirLab: " + StorageStruct.my.elixir, shown);
        Assert.Contains("unameLab: " + StorageStruct.my.name, shown);
        Assert.NotNull(GLVar.town_Hall);
    }

    /// <summary>Starts the host program on its own data folder, as the README runs it, and returns what `show` printed.</summary>
    static string StartHost(string persist)
    {
        // The assembly path is quoted so that a location containing spaces still reaches dotnet as
        // one argument.
        ProcessStartInfo p = new ProcessStartInfo("dotnet", "\"" + typeof(GameHost).Assembly.Location + "\"");
        p.Environment["GAME_PERSISTENT_PATH"] = persist;
        p.RedirectStandardInput = p.RedirectStandardOutput = true;
        using (Process host = Process.Start(p))
        {
            // The closing quit lets the host exit, and ReadToEnd returns only once the output
            // stream closes.
            host.StandardInput.Write("wait 12\nshow\nquit\n");
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void TheStartFetchesAChangedTableAndTheNoticeAndANewerClientIsRefused()
    {
        Scene.Configure();
        server::GameServer.Server.Shared();
        // The process id keeps the folder apart from those of other test runs.
        string served = Path.Combine(Path.GetTempPath(), "game-update-" + Environment.ProcessId);
        string pbs = Path.Combine(Environment.GetEnvironmentVariable("GAME_ASSETS_PATH"), "pbs");
        Directory.CreateDirectory(Path.Combine(served, "10004"));
        Database.Texts texts = Database.Texts.readInstance(File.ReadAllBytes(Path.Combine(pbs, "texts.pb")));
        foreach (Database.Text t in texts.datas) if (t.TID == "TID_SHOP_TITLE") t.EN = "Market";
        MemoryStream ms = new MemoryStream();
        texts.writeObject(new Toolkit.B2Output(ms));
        File.WriteAllBytes(Path.Combine(served, "10004", "texts.pb"), ms.ToArray());
        // besides the changed table: one that the client's version file lacks, and one that the host cannot serve
        File.WriteAllText(Path.Combine(served, "10004", "version"), (File.ReadAllText(Path.Combine(pbs, "version")).Replace("texts 1", "texts 2") + "notices 1\n").Replace("\n", "\r\n"));
        File.WriteAllText(Path.Combine(served, "appVersion"), "0.98");
        File.WriteAllText(Path.Combine(served, "notification.txt"), "Servers restart at noon.");
        string before = server::GameServer.UpdateHost.Folder;
        server::GameServer.UpdateHost.Folder = served;
        try
        {
            string persist = served + "-client";
            Directory.CreateDirectory(Path.Combine(persist, "pbs"));
            File.WriteAllText(Path.Combine(persist, "pbs", "version"), File.ReadAllText(Path.Combine(pbs, "version")).Replace("hints 1\n", ""));
            string shown = StartHost(persist);
            Assert.Contains("conLab: Servers restart at noon.", shown);
            Assert.Contains("btnShopLab: Market", shown);                  // the table was downloaded and read
            string version = File.ReadAllText(Path.Combine(persist, "pbs", "version"));
            Assert.Contains("texts 2", version);
            Assert.Contains("hints 1", version);
            Assert.True(File.Exists(Path.Combine(persist, "pbs", "hints.pb")));
            Assert.DoesNotContain("notices 1", version);                    // not fetched, so asked for again next time

            File.WriteAllText(Path.Combine(served, "appVersion"), "0.99");
            File.WriteAllText(Path.Combine(served, "notification.txt"), " \r\n");   // a blank notice is not shown
            shown = StartHost(persist);
            Assert.Contains("conLab: A new version is out. Please update the game.", shown);
            // A refused start never reaches the home village anchor.
            Assert.DoesNotContain("[UIPMyAnchor]", shown);
        }
        finally
        {
            server::GameServer.UpdateHost.Folder = before;
        }
    }
}
