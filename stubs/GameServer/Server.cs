// Stands in for the game's server: the TCP side. One thread per connection reads each frame
// (int length, then int __uid, int command id, the arguments) and answers it in order on the same
// connection with int length + [int command id][ReturnStatus][the reply records that the client's
// reader for that command expects].
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using CocService;
using Toolkit;

namespace GameServer
{
    public class Server
    {
        public readonly Game game;
        public int Port { get; private set; }
        TcpListener listener;
        volatile bool stopped;

        public Server(Game game = null)
        {
            this.game = game ?? new Game();
        }

        /// <summary>Listens on 127.0.0.1:port (0 = any free port) on a background thread.</summary>
        public static Server Start(int port, Game game = null)
        {
            Server s = new Server(game);
            s.listener = new TcpListener(IPAddress.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "127.0.0.1"), port);
            s.listener.Start();
            s.Port = ((IPEndPoint)s.listener.LocalEndpoint).Port;
            Thread t = new Thread(s.acceptLoop);
            t.IsBackground = true;
            t.Start();
            return s;
        }

        static Server shared;

        /// <summary>
        /// The one server of this process on the given port, started on first use with the update
        /// host: the client's ports are fixed, so every test of a test process talks to the same one.
        /// </summary>
        public static Server Shared(int port = 10004)
        {
            lock (typeof(Server))
            {
                if (shared == null)
                {
                    shared = Start(port);
                    UpdateHost.Start();
                }
                return shared;
            }
        }

        public void Stop()
        {
            stopped = true;
            try { listener.Stop(); } catch (Exception) { }
        }

        void acceptLoop()
        {
            while (!stopped)
            {
                TcpClient c;
                try { c = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                Thread t = new Thread(() => serve(c));
                t.IsBackground = true;
                t.Start();
            }
        }

        void serve(TcpClient c)
        {
            using (c)
            {
                NetworkStream ns = c.GetStream();
                try
                {
                    while (!stopped)
                    {
                        byte[] head = readFully(ns, 4);
                        if (head == null) return;
                        int len = B2Serial.readInt(new B2Input(head));
                        byte[] body = readFully(ns, len);
                        if (body == null) return;
                        byte[] reply = Handle(body);
                        MemoryStream ms = new MemoryStream();
                        B2Serial.writeInt(new B2Output(ms), reply.Length);
                        ms.Write(reply, 0, reply.Length);
                        byte[] frame = ms.ToArray();
                        ns.Write(frame, 0, frame.Length);
                        ns.Flush();
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        static byte[] readFully(Stream s, int len)
        {
            byte[] b = new byte[len];
            int n = 0;
            while (n < len)
            {
                int k = s.Read(b, n, len - n);
                if (k <= 0) return null;
                n += k;
            }
            return b;
        }

        /// <summary>
        /// Answers one request payload (__uid, command id, arguments) with the reply payload. A
        /// request that fails inside still gets every record its reader expects, with succ -9.
        /// </summary>
        public byte[] Handle(byte[] payload)
        {
            B2Input inp = new B2Input(payload);
            int sessionKey = B2Serial.readInt(inp);
            int cmd = B2Serial.readInt(inp);
            string name = Protocol.Name(cmd);
            ReturnStatus rs = new ReturnStatus();
            rs.succ = 1;
            rs.msg = string.Empty;
            List<B2Serial> replies = new List<B2Serial>();
            try
            {
                lock (game)
                {
                    game.Dispatch(name, sessionKey, new Req(inp), rs, replies);
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("game server: " + name + " failed: " + ex);
                rs.succ = -9;
                rs.msg = ex.Message;
                replies.Clear();
            }
            // Whatever a handler left out is filled with empty records of the expected types.
            Type[] shape = Protocol.Reply(name);
            for (int i = replies.Count; i < shape.Length; i++)
                replies.Add(Protocol.Empty(shape[i]));
            MemoryStream ms = new MemoryStream();
            B2Output o = new B2Output(ms);
            B2Serial.writeInt(o, cmd);
            rs.writeObject(o);
            foreach (B2Serial r in replies) r.writeObject(o);
            return ms.ToArray();
        }
    }

    /// <summary>Reads a request's arguments in the order the client's writer wrote them.</summary>
    public class Req
    {
        readonly B2Input inp;
        public Req(B2Input inp) { this.inp = inp; }
        public int I() { return B2Serial.readInt(inp); }
        public long L() { return B2Serial.readLong(inp); }
        public bool B() { return B2Serial.readBool(inp); }
        public double D() { return B2Serial.readDouble(inp); }
        public string S() { return B2Serial.readString(inp) ?? string.Empty; }
        public T O<T>() where T : B2Serial, new()
        {
            T t = new T();
            t.readObject(inp);
            return t;
        }
    }

    /// <summary>
    /// Command ids (Java String.hashCode of the method name, as the client's writers use) and the
    /// reply records of each command, in the order of the client's readers.
    /// </summary>
    public static class Protocol
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        static readonly Dictionary<string, Type[]> replies = new Dictionary<string, Type[]>();

        static readonly string[] statusOnly = {
            "setName", "sessionTimeOut", "createNetworkProcessingTime", "deleteUser", "guide", "buy",
            "buyDiamond", "buyResource", "buyShield", "buildBuilding", "upgradeBuilding", "buildFinish",
            "moveBuilding", "cancelBuilding", "finishNow", "moveBuildings", "buildTrap", "sellTrap",
            "moveTrap", "buildObstacle", "removeObstacle", "removeObstacleFinish", "cancelRemoveObstacle",
            "removeObstacleFinishNow", "buildDeco", "sellDeco", "moveDeco", "buildCharacter",
            "buildCharacterFinish", "cancelCharacter", "fastBuildCharacter", "buildSpell", "cancelSpell",
            "fastBuildSpell", "buildSpellFinish", "upgradeSpell", "upgradeSpellFinish", "upgradeCharacter",
            "upgradeCharacterFinish", "upgradeLvlFinishNow", "harvestResource", "beginAttack",
            "beginAttack2", "beginAttack3", "dropCharacter", "fireSpell", "dropAlliance",
            "destroyBuilding", "harvest", "destroyTrap", "dead", "attackFinish", "destoryTombStone",
            "destroyAllianceCharacter", "attackGetPoint", "attackSchedule", "attackEnd",
            "updateAlliance", "disbandAlliance", "joinAlliance", "quitAlliance",
            "requestAllianceReinforce", "reinforceAlliance", "rejectJoinAlliance", "agreeJoinAlliance",
            "expelMember", "upgradeMember", "complateTask", "sendGlobal", "sendPrivate", "sendPrivate2",
            "sendAllianceChats", "feedback", "systemSet", "deleteOrderNotifys", "quickenCharacter",
            "quickenSpell", "quickenResource", "viewed", "deleteMail", "send", "sendAllianceMail",
            "send2", "completeActivity", "activationCode" };

        static Protocol()
        {
            foreach (string n in statusOnly) add(n);
            add("randomName", typeof(OutStrVal));
            add("heartbeat", typeof(NHeartBeat));
            add("login", typeof(NSession), typeof(NUser), typeof(NBuildings), typeof(NResourceFactorys),
                typeof(NCharacterFactorys), typeof(NSpellfactorys), typeof(NLaboratoryfactory), typeof(NTraps),
                typeof(NObstacles), typeof(NDecos), typeof(NCharacters), typeof(NHeros), typeof(NSpells),
                typeof(NAttackMails), typeof(NAlliance), typeof(NAllianceCharacters), typeof(NCharacterLvls),
                typeof(NSpellLvls), typeof(NShields), typeof(NNpcs), typeof(NTasks), typeof(OutIntVal));
            add("ping", typeof(OutBoolVal));
            add("pve", typeof(NUser), typeof(NBuildings), typeof(NResourceFactorys), typeof(NTraps),
                typeof(NObstacles), typeof(NDecos), typeof(NHeros));
            add("findOthers", typeof(NUser), typeof(NBuildings), typeof(NResourceFactorys), typeof(NTraps),
                typeof(NObstacles), typeof(NDecos), typeof(NHeros), typeof(NAlliance), typeof(NAllianceCharacters));
            add("mails", typeof(NAttackMails));
            add("viewReport", typeof(NAttackReport), typeof(NUser), typeof(NBuildings), typeof(NObstacles),
                typeof(NTraps), typeof(NDecos), typeof(NAlliance), typeof(NAllianceCharacters), typeof(NAllianceCharacters));
            add("viewUser", typeof(NUser), typeof(NBuildings), typeof(NObstacles), typeof(NDecos),
                typeof(NCharacters), typeof(NCharacterLvls), typeof(NAlliance), typeof(NAllianceCharacters));
            add("revenge", typeof(NUser), typeof(NBuildings), typeof(NResourceFactorys), typeof(NTraps),
                typeof(NObstacles), typeof(NDecos), typeof(NAlliance), typeof(NAllianceCharacters));
            add("createAlliance", typeof(NAlliance));
            add("searchAlliance", typeof(NAlliances));
            add("viewJoinRequest", typeof(NJoinAllianceRequests));
            add("getNewJoinRequest", typeof(NJoinAllianceRequests));
            add("getAlliance", typeof(NAlliance));
            add("refreshAlliance", typeof(NAlliance));
            add("viewAlliance", typeof(NAlliance));
            add("getAllianceEvent", typeof(NAllianceEvents));
            add("newAllianceEvent", typeof(NAllianceEvents));
            add("getNeedHelps", typeof(NeedHelpRequests));
            add("getNewNeedHelps", typeof(NeedHelpRequests));
            add("getNAllianceCharacters", typeof(NAllianceCharacters));
            add("getChats", typeof(NChats));
            add("getNewChats", typeof(NChats));
            add("getNewPrivateChats", typeof(NChats));
            add("getAllianceChats", typeof(NChats));
            add("getNewAllianceChats", typeof(NChats));
            add("top", typeof(NTopUsers));
            add("topAlliance", typeof(NTopAlliances));
            add("newOrder", typeof(OutIntVal));
            add("getDiamond", typeof(NOrderNotifys));
            add("getOrderNotifys", typeof(NOrderNotifys));
            add("getEmail", typeof(NMails));
            add("getNewEmail", typeof(NMails));
            add("getActivity", typeof(NActivitys));
            add("refreshResource", typeof(OutIntVal), typeof(OutIntVal), typeof(OutIntVal));
        }

        static void add(string name, params Type[] reply)
        {
            names[JavaHash(name)] = name;
            replies[name] = reply;
        }

        public static int JavaHash(string s)
        {
            int h = 0;
            foreach (char c in s) h = unchecked(31 * h + c);
            return h;
        }

        /// <summary>The method name of a command id, or null for an id no client sends.</summary>
        public static string Name(int cmd)
        {
            string n;
            return names.TryGetValue(cmd, out n) ? n : null;
        }

        public static Type[] Reply(string name)
        {
            Type[] r;
            return name != null && replies.TryGetValue(name, out r) ? r : new Type[0];
        }

        /// <summary>A new record of type t whose list fields are empty lists, not null.</summary>
        public static B2Serial Empty(Type t)
        {
            B2Serial o = (B2Serial)Activator.CreateInstance(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.FieldType == typeof(ArrayList) && f.GetValue(o) == null) f.SetValue(o, new ArrayList());
            return o;
        }
    }
}
