// Stands in for the game's server: the console program. `dotnet run --project stubs/GameServer [port]`
// listens on 127.0.0.1:10004 (or the port given, or GAME_SERVER_PORT), and its update host on port
// 80, until it is stopped.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 10004;
            string p = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            if (!string.IsNullOrEmpty(p) && !int.TryParse(p, out port))
            {
                Console.Error.WriteLine("usage: GameServer [port]");
                return 2;
            }
            Tables tables = new Tables();
            Server s = Server.Start(port, new Game(tables));
            UpdateHost.Start();
            Console.WriteLine("stand-in game server on 127.0.0.1:" + s.Port + " (" + tables.buildings.Count + " building rows read), update host on port 80 serving " + UpdateHost.Folder);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
