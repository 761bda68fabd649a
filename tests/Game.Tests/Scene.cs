extern alias server;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The program as the host joins it: one scene and one stand-in server per test process, run in
/// real time (the game's timers mix frame time and the clock). Jobs run one after another.
/// </summary>
public static class Scene
{
    static bool started;

    /// <summary>Builds the scene once, logs in and waits for the home village.</summary>
    public static void Start()
    {
        if (started) return;
        started = true;
        Configure();
        server::GameServer.Server.Shared();
        GameHost.Build();
        Assert.True(RunUntil(() => Home, 40), "the home village did not show");
    }

    /// <summary>The settings of a test run: this machine's server, the project's data, a fresh data folder.</summary>
    public static void Configure()
    {
        if (Environment.GetEnvironmentVariable("GAME_SERVER_HOST") == null)
            Environment.SetEnvironmentVariable("GAME_SERVER_HOST", "127.0.0.1");
        if (Environment.GetEnvironmentVariable("GAME_ASSETS_PATH") == null)
            Environment.SetEnvironmentVariable("GAME_ASSETS_PATH", Path.GetFullPath(Path.Combine(SourceFolder(), "../../Assets/StreamingAssets")));
        string persist = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", persist);
    }

    static string SourceFolder([CallerFilePath] string file = "")
    {
        return Path.GetDirectoryName(file);
    }

    /// <summary>The home village's HUD is up.</summary>
    public static bool Home
    {
        get { return UIPMyAnchor.self != null && UIPMyAnchor.self.isActive && GLVar.currMode == GLVar.Mode.normal; }
    }

    /// <summary>Runs frames in real time for the given seconds.</summary>
    public static void Run(float seconds)
    {
        RunUntil(() => false, seconds);
    }

    /// <summary>Runs frames in real time until the condition holds (true) or the time is up (false).</summary>
    public static bool RunUntil(Func<bool> condition, float seconds)
    {
        const float frame = 1f / 30;
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds)
        {
            if (condition()) return true;
            double start = clock.Elapsed.TotalSeconds;
            Engine.Frame(frame);
            int rest = (int)((frame - (clock.Elapsed.TotalSeconds - start)) * 1000);
            if (rest > 0) Thread.Sleep(rest);
        }
        return condition();
    }

    /// <summary>Runs one typed command of the host (click, press, drag, type, tap, show).</summary>
    public static string Do(string command)
    {
        string output = GameHost.Command(command);
        Engine.Frame(1f / 30);
        return output;
    }
}
