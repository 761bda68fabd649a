// Stands in for the game's server: the configuration rows it needs (build and clear times, the
// obstacle ids, the clan castle's default place, the npc bases' loot, the activities), read from
// the same Assets/StreamingAssets/pbs/*.pb files the client reads, through the client's own
// Database classes. Without the files it falls back to short fixed times.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Toolkit;

namespace GameServer
{
    public class Tables
    {
        public readonly List<Database.Building> buildings = new List<Database.Building>();
        public readonly List<Database.Obstacle> obstacles = new List<Database.Obstacle>();
        public readonly List<Database.Global> globals = new List<Database.Global>();
        public readonly List<Database.Npc> npcs = new List<Database.Npc>();
        public readonly List<Database.Huodong> activities = new List<Database.Huodong>();
        public readonly List<Database.ResourcePack> resourcePacks = new List<Database.ResourcePack>();
        public readonly List<Database.Shield> shields = new List<Database.Shield>();
        public readonly List<Database.Achievement> achievements = new List<Database.Achievement>();
        public readonly List<Database.ExperienceLevel> expLevels = new List<Database.ExperienceLevel>();
        public readonly List<Database.Character> characters = new List<Database.Character>();
        public readonly List<Database.Spell> spells = new List<Database.Spell>();
        public readonly List<Database.Trap> traps = new List<Database.Trap>();
        public readonly List<Database.Deco> decos = new List<Database.Deco>();

        public Tables(string dir = null)
        {
            dir = dir ?? FindDir();
            if (dir == null) return;
            load(dir, "buildings", b => fill(buildings, Database.Buildings.readInstance(new B2Input(b)).datas));
            load(dir, "obstacles", b => fill(obstacles, Database.Obstacles.readInstance(new B2Input(b)).datas));
            load(dir, "globals", b => fill(globals, Database.Globals.readInstance(new B2Input(b)).datas));
            load(dir, "npcs", b => fill(npcs, Database.Npcs.readInstance(new B2Input(b)).datas));
            load(dir, "resource_packs", b => fill(resourcePacks, Database.ResourcePacks.readInstance(new B2Input(b)).datas));
            load(dir, "shields", b => fill(shields, Database.Shields.readInstance(new B2Input(b)).datas));
            load(dir, "achievements", b => fill(achievements, Database.Achievements.readInstance(new B2Input(b)).datas));
            load(dir, "experience_levels", b => fill(expLevels, Database.ExperienceLevels.readInstance(new B2Input(b)).datas));
            load(dir, "huodong", b => fill(activities, Database.Huodongs.readInstance(new B2Input(b)).datas));
            load(dir, "characters", b => fill(characters, Database.Characters.readInstance(new B2Input(b)).datas));
            load(dir, "spells", b => fill(spells, Database.Spells.readInstance(new B2Input(b)).datas));
            load(dir, "traps", b => fill(traps, Database.Traps.readInstance(new B2Input(b)).datas));
            load(dir, "decos", b => fill(decos, Database.Decos.readInstance(new B2Input(b)).datas));
        }

        /// <summary>GAME_DATA_DIR, else GAME_ASSETS_PATH/pbs, else the first Assets/StreamingAssets/pbs above the program or the working folder.</summary>
        public static string FindDir()
        {
            string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
            if (!string.IsNullOrEmpty(env)) return env;
            string assets = Environment.GetEnvironmentVariable("GAME_ASSETS_PATH");
            if (!string.IsNullOrEmpty(assets) && Directory.Exists(Path.Combine(assets, "pbs"))) return Path.Combine(assets, "pbs");
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, "Assets", "StreamingAssets", "pbs");
                    if (Directory.Exists(p)) return p;
                }
            }
            return null;
        }

        static void load(string dir, string name, Action<byte[]> read)
        {
            string f = Path.Combine(dir, name + ".pb");
            if (!File.Exists(f)) return;
            try { read(File.ReadAllBytes(f)); }
            catch (Exception ex) { Console.Error.WriteLine("game server: " + name + ".pb unreadable: " + ex.Message); }
        }

        static void fill<T>(List<T> to, ArrayList from)
        {
            if (from != null) foreach (object o in from) to.Add((T)o);
        }

        public Database.Building Building(int gid, int lvl)
        {
            return buildings.Find(b => b.GID == gid && b.Lvl == lvl);
        }

        /// <summary>Build time of a building level in ms, as the client computes it (days, hours, minutes).</summary>
        public long BuildMs(int gid, int lvl)
        {
            Database.Building b = Building(gid, lvl);
            if (b == null) return buildings.Count > 0 ? 0 : 10000;
            return 86400000L * b.BuildTimeD + 3600000L * b.BuildTimeH + 60000L * b.BuildTimeM;
        }

        public Database.Obstacle Obstacle(int id)
        {
            return obstacles.Find(o => o.ID == id);
        }

        public long ClearMs(int obstacleId)
        {
            Database.Obstacle o = Obstacle(obstacleId);
            return o == null ? 5000 : 1000L * o.ClearTimeSeconds;
        }

        /// <summary>Ids of obstacles a village may hold (no tombstones); 1 and 2 when no table was read.</summary>
        public List<int> ObstacleIds()
        {
            List<int> r = new List<int>();
            foreach (Database.Obstacle o in obstacles)
                if (o.Name != "TombStone") r.Add(o.ID);
            if (r.Count == 0) { r.Add(1); r.Add(2); }
            return r;
        }

        public int Global(int id, int dflt)
        {
            Database.Global g = globals.Find(x => x.ID == id);
            return g == null ? dflt : g.NumberValue;
        }

        public string GlobalText(int id, string dflt)
        {
            Database.Global g = globals.Find(x => x.ID == id);
            return g == null || string.IsNullOrEmpty(g.TextValue) ? dflt : g.TextValue;
        }

        /// <summary>Housing space of a troop (gid) or, with spell true, of a spell; 1 when no table was read.</summary>
        public int Space(int gid, bool spell)
        {
            if (spell) { Database.Spell x = spells.Find(z => z.GID == gid); return x == null ? 1 : x.HousingSpace; }
            Database.Character c = characters.Find(z => z.GID == gid);
            return c == null ? 1 : c.HousingSpace;
        }

        public Database.Npc Npc(int id)
        {
            return npcs.Find(n => n.ID == id);
        }
    }
}
