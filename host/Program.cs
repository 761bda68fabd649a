// The start: builds the scene, runs frames in real time and reads typed commands between frames
// (from the keyboard, a file given as the first argument, or a pipe).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        BlockingCollection<string> lines = new BlockingCollection<string>();
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        // A background thread reads the input so the frame loop never blocks waiting for a line;
        // CompleteAdding at end of input lets the loop tell that no more commands will come.
        new Thread(() =>
        {
            string l;
            while ((l = input.ReadLine()) != null) lines.Add(l);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        GameHost.Build();
        const float frame = 1f / 30;
        Stopwatch clock = Stopwatch.StartNew();
        double waitUntil = 0;
        while (true)
        {
            string line;
            // TryTake never blocks, and commands are taken only once any pending wait has run out,
            // so frames keep running during a wait.
            while (clock.Elapsed.TotalSeconds >= waitUntil && lines.TryTake(out line))
            {
                line = line.Trim();
                if (line == "quit") return;
                if (line.StartsWith("wait"))
                {
                    // A bare "wait" pauses for 1 second and "wait 2.5" pauses for 2.5 seconds; the
                    // break leaves the remaining lines queued until then.
                    waitUntil = clock.Elapsed.TotalSeconds + double.Parse(line.Substring(4).Trim().Length == 0 ? "1" : line.Substring(4).Trim());
                    break;
                }
                Console.Write(GameHost.Command(line));
            }
            // The program ends when the input is used up and the last wait is over.
            if (lines.IsCompleted && clock.Elapsed.TotalSeconds >= waitUntil) return;
            double start = clock.Elapsed.TotalSeconds;
            Engine.Frame(frame);
            // Sleeps for what is left of the 1/30 s frame: a frame that took 0.010 s leaves
            // (0.0333 − 0.010) × 1000 = 23 ms. An overrun frame gives a negative value and no
            // sleep.
            int rest = (int)((frame - (clock.Elapsed.TotalSeconds - start)) * 1000);
            if (rest > 0) Thread.Sleep(rest);
        }
    }
}
