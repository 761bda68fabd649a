/*
 * Checks the B2 serialization and the dispatch of a service reply. A nested record that uses each
 * field kind is written with B2Output and read back through B2Input. A login reply is then
 * assembled as a leading int followed by serialized objects, and fed through disp into a probe
 * subclass. The probe only records the arguments onLogin receives, so the test can compare them
 * with what was written.
 */
using System.Collections;
using System.IO;
using CocService;
using Toolkit;
using Xunit;

public class ToolkitTests
{
    // A record with every field kind the code writes.
    class Rec : B2Serial
    {
        /// <summary>
        /// s starts as "" while the test writes null, so a null string read back proves it
        /// survived. recs and ints stay null unless set, which covers null lists.
        /// </summary>
        public int i; public long l; public bool b; public double d; public string s = ""; public ArrayList recs, ints;
        public override void writeObject(B2Output o)
        {
            writeInt(o, i); writeLong(o, l); writeBool(o, b); writeDouble(o, d); writeString(o, s);
            writeList(o, recs); writeList(o, ints);
        }
        public override void readObject(B2Input n)
        {
            i = readInt(n); l = readLong(n); b = readBool(n); d = readDouble(n); s = readString(n);
            // The second argument of readList, a new Rec or the int 0, matches the element kind
            // each list was written with.
            recs = readList(n, new Rec()); ints = readList(n, 0);
        }
    }

    static byte[] write(params B2Serial[] objs)
    {
        var ms = new MemoryStream();
        // Each object gets a fresh B2Output on the same stream, so the bytes of several objects
        // follow one another in the order given.
        foreach (var o in objs) o.writeObject(new B2Output(ms));
        return ms.ToArray();
    }

    [Fact]
    public void RecordReadsBackAsWritten()
    {
        var inner = new Rec { i = -7, s = "héllo", l = -1 };
        // The values cover a negative int, a long above 32 bits with its low byte set, a true
        // bool, a negative double, a null string, a nested record and an int list with 0, a
        // negative and a value above one byte.
        var r = new Rec { i = -200, l = 1L << 40 | 255, b = true, d = -2.5, s = null,
            recs = new ArrayList { inner }, ints = new ArrayList { 0, -1, 300 } };
        var back = new Rec();
        back.readObject(new B2Input(write(r)));
        Assert.Equal((-200, 1L << 40 | 255, true, -2.5, (string)null), (back.i, back.l, back.b, back.d, back.s));
        var bi = (Rec)back.recs[0];
        // The inner record's lists were never set, so they must read back as null.
        Assert.Equal((-7, -1L, "héllo", (ArrayList)null), (bi.i, bi.l, bi.s, bi.recs));
        Assert.Equal(new ArrayList { 0, -1, 300 }, back.ints);
    }

    class LoginProbe : CocServiceImpl
    {
        public NSession session; public NUser user; public NBuildings buildings; public OutIntVal cd; public ReturnStatus status;
        /// <summary>
        /// null goes to the base constructor because the probe only needs disp and the overridden
        /// onLogin.
        /// </summary>
        public LoginProbe() : base(null) { }
        // CocServiceImpl.onLogin goes on to the heartbeat timer and the top panel; the probe stops here.
        public override void onLogin(NSession nSession, NUser nUser, NBuildings b, NResourceFactorys rf, NCharacterFactorys cf,
            NSpellfactorys sf, NLaboratoryfactory lf, NTraps traps, NObstacles obs, NDecos decos, NCharacters chs, NHeros heros,
            NSpells spells, NAttackMails mails, NAlliance al, NAllianceCharacters ac, NCharacterLvls cl, NSpellLvls sl,
            NShields shields, NNpcs npcs, NTasks tasks, OutIntVal cdTime, ReturnStatus val)
        {
            session = nSession; user = nUser; buildings = b; cd = cdTime; status = val;
        }
    }

    [Fact]
    public void LoginReplyIsDispatchedToOnLogin()
    {
        var user = new NUser { id = 9, name = "chief", gold = 1234, music = true, shield = 5000000000L };
        var bs = new NBuildings { buildings = new ArrayList { new NBuilding { id = 1, bid = 2, lvl = 3, x = 20, y = 21 } } };
        var reply = new MemoryStream();
        // The reply starts with this int on its own. The line below the reader reads it back and
        // hands it to disp as the first argument.
        B2Serial.writeInt(new B2Output(reply), 103149417);
        // ReturnStatus is written first, although it is onLogin's last parameter. The remaining
        // objects follow in the order of onLogin's parameters, ending with OutIntVal, which is 4
        // here.
        var body = write(new ReturnStatus { succ = 1, msg = "" }, new NSession { sessionKey = 77 }, user, bs,
            new NResourceFactorys(), new NCharacterFactorys(), new NSpellfactorys(), new NLaboratoryfactory(), new NTraps(),
            new NObstacles(), new NDecos(), new NCharacters(), new NHeros(), new NSpells(), new NAttackMails(), new NAlliance(),
            new NAllianceCharacters(), new NCharacterLvls(), new NSpellLvls(), new NShields(), new NNpcs(), new NTasks(),
            new OutIntVal { val = 4 });
        reply.Write(body, 0, body.Length);

        var input = new B2Input(reply.ToArray());
        var probe = new LoginProbe();
        // Reading the leading int first leaves input at the ReturnStatus, where disp continues
        // reading.
        probe.disp(input.readInt(), input);

        Assert.Equal((1, 77, 4), (probe.status.succ, probe.session.sessionKey, probe.cd.val));
        Assert.Equal((9, "chief", 1234, true, 5000000000L), (probe.user.id, probe.user.name, probe.user.gold, probe.user.music, probe.user.shield));
        var b = (NBuilding)probe.buildings.buildings[0];
        Assert.Equal((2, 3, 20, 21), (b.bid, b.lvl, b.x, b.y));
        // One more read must hit the end of the stream, which shows that the dispatch consumed the
        // whole reply.
        Assert.Throws<EndOfStreamException>(() => input.read());
    }
}
