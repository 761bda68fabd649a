/*
 * Defines the alliance records (the alliance itself, its members, its characters and its events)
 * and wrapper classes that each carry one ArrayList of them. Every class extends B2Serial:
 * writeObject pushes its fields to a B2Output in a fixed sequence, and readObject pulls them from
 * a B2Input in that same sequence, so the two methods must stay in lockstep. The three
 * readInstance overloads take bytes, a Stream or a B2Input and funnel into one path that builds a
 * fresh object. Nested lists are read by handing readList the static _G instance of the element
 * class; for example, NAlliance passes NAllianceMember._G and NAlliances passes NAlliance._G.
 */
using Toolkit;
using System.Collections;

namespace CocService
{
    //---------- NAlliance ----------
    public class NAlliance : B2Serial
    {
        public const int _CID = -1670906203;

        /// <summary>
        /// Scalar fields start at 0 and strings at string.Empty, so a new instance that is written
        /// before any assignment sends zeros and empty strings rather than nulls for these fields.
        /// </summary>
        public int id = 0;
        public string name = string.Empty;
        public string summary = string.Empty;
        public int icon = 0;
        public int point = 0;
        public int createUserId = 0;
        /// <summary>
        /// memberCount is written and read as its own int and is not computed from allianceMembers
        /// anywhere in this class.
        /// </summary>
        public int memberCount = 0;
        public string createUserName = string.Empty;
        /// <summary>
        /// Starts as null and stays null until assigned or until readObject stores the ArrayList
        /// that readList returns.
        /// </summary>
        public ArrayList allianceMembers = null;

        public NAlliance() {}
        /// <summary>
        /// Shared static instance; within this file its only use is as the element argument that
        /// NAlliances.readObject passes to readList. readInstance never reuses it and always builds
        /// a new object.
        /// </summary>
        public static NAlliance _G = new NAlliance();

        /// <summary>
        /// Writes nine values in declaration order: int, two strings, four ints, a string, then the
        /// member list. readObject must consume the same kinds in the same order. Moving, adding or
        /// dropping one line here without the matching change there shifts every later value; for
        /// example, removing the summary write would make readObject read the icon bytes as the
        /// summary string.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,id);
            writeString(_out,name);
            writeString(_out,summary);
            writeInt(_out,icon);
            writeInt(_out,point);
            writeInt(_out,createUserId);
            writeInt(_out,memberCount);
            writeString(_out,createUserName);
            writeList(_out, allianceMembers);
        }

        /// <summary>
        /// Each read takes the next value from _in, so these assignments follow writeObject
        /// exactly. Every field is overwritten, so calling this on an existing object replaces all
        /// nine values.
        /// </summary>
        public override void readObject(B2Input _in)
        {
            id = readInt(_in);
            name = readString(_in);
            summary = readString(_in);
            icon = readInt(_in);
            point = readInt(_in);
            createUserId = readInt(_in);
            memberCount = readInt(_in);
            createUserName = readString(_in);
            // The element class is selected by passing NAllianceMember._G. It has to match the
            // objects that writeObject placed in allianceMembers, or the member fields will be
            // read with the wrong layout.
            allianceMembers = readList(_in, NAllianceMember._G);
        }

        /// <summary>
        /// Wraps the byte array in a B2Input and delegates, so the byte, Stream and B2Input entry
        /// points all end in the same construction code.
        /// </summary>
        public static NAlliance readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAlliance readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        /// <summary>
        /// Makes a new object with default fields and fills it through readObject. Each call
        /// therefore returns an independent instance, even when the same B2Input is read
        /// repeatedly.
        /// </summary>
        public static NAlliance readInstance(B2Input _in)
        {
            NAlliance object_ = new NAlliance();
            object_.readObject(_in);
            return object_;
        }

        /// <summary>
        /// Debug text listing the fields in serialization order. allianceMembers is concatenated
        /// through ArrayList's own ToString, which gives the type name rather than the members, and
        /// a null list adds nothing after "allianceMembers=".
        /// </summary>
        public string ToString()
        {
            return "NAlliance["+
                "id=" + id + ", "+
                "name=" + name + ", "+
                "summary=" + summary + ", "+
                "icon=" + icon + ", "+
                "point=" + point + ", "+
                "createUserId=" + createUserId + ", "+
                "memberCount=" + memberCount + ", "+
                "createUserName=" + createUserName + ", "+
                "allianceMembers=" + allianceMembers +
                "]";
        }
    }

    //---------- NAllianceCharacter ----------
    public class NAllianceCharacter : B2Serial
    {
        public const int _CID = -1917221372;

        public int characterId = 0;
        public int num = 0;
        public int lvl = 0;

        public NAllianceCharacter() {}
        /// <summary>
        /// Passed by NAllianceCharacters.readObject to readList as the element class for its
        /// characters list.
        /// </summary>
        public static NAllianceCharacter _G = new NAllianceCharacter();

        /// <summary>
        /// Three ints in the order characterId, num, lvl. readObject reads them back in the same
        /// order, so swapping two lines here would silently swap those values on read.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,characterId);
            writeInt(_out,num);
            writeInt(_out,lvl);
        }

        public override void readObject(B2Input _in)
        {
            characterId = readInt(_in);
            num = readInt(_in);
            lvl = readInt(_in);
        }

        public static NAllianceCharacter readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceCharacter readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceCharacter readInstance(B2Input _in)
        {
            NAllianceCharacter object_ = new NAllianceCharacter();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAllianceCharacter["+
                "characterId=" + characterId + ", "+
                "num=" + num + ", "+
                "lvl=" + lvl +
                "]";
        }
    }

    //---------- NAllianceCharacters ----------
    public class NAllianceCharacters : B2Serial
    {
        public const int _CID = 695679727;

        /// <summary>
        /// The only field, so the entire serialized form of this class is this one list. It stays
        /// null until assigned or read.
        /// </summary>
        public ArrayList characters = null;

        public NAllianceCharacters() {}
        public static NAllianceCharacters _G = new NAllianceCharacters();

        public override void writeObject(B2Output _out)
        {
            writeList(_out, characters);
        }

        public override void readObject(B2Input _in)
        {
            // Uses NAllianceCharacter._G as the element class, so each entry is read with the
            // three-int layout of NAllianceCharacter.
            characters = readList(_in, NAllianceCharacter._G);
        }

        public static NAllianceCharacters readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceCharacters readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceCharacters readInstance(B2Input _in)
        {
            NAllianceCharacters object_ = new NAllianceCharacters();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAllianceCharacters["+
                "characters=" + characters +
                "]";
        }
    }

    //---------- NAllianceEvent ----------
    public class NAllianceEvent : B2Serial
    {
        public const int _CID = -1736842507;

        public int id = 0;
        public string fromName = string.Empty;
        public string toName = string.Empty;
        public int eventType = 0;
        /// <summary>
        /// A long, written with writeLong and read with readLong. Changing either side to an int
        /// call would misalign everything read after it.
        /// </summary>
        public long createDate = 0;

        public NAllianceEvent() {}
        public static NAllianceEvent _G = new NAllianceEvent();

        public override void writeObject(B2Output _out)
        {
            // Order: id, fromName, toName, eventType, createDate. readObject below must mirror it.
            writeInt(_out,id);
            writeString(_out,fromName);
            writeString(_out,toName);
            writeInt(_out,eventType);
            writeLong(_out,createDate);
        }

        public override void readObject(B2Input _in)
        {
            id = readInt(_in);
            fromName = readString(_in);
            toName = readString(_in);
            eventType = readInt(_in);
            createDate = readLong(_in);
        }

        public static NAllianceEvent readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceEvent readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceEvent readInstance(B2Input _in)
        {
            NAllianceEvent object_ = new NAllianceEvent();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAllianceEvent["+
                "id=" + id + ", "+
                "fromName=" + fromName + ", "+
                "toName=" + toName + ", "+
                "eventType=" + eventType + ", "+
                "createDate=" + createDate +
                "]";
        }
    }

    //---------- NAllianceEvents ----------
    public class NAllianceEvents : B2Serial
    {
        public const int _CID = 1992457246;

        /// <summary>
        /// Null until assigned or read; readObject fills it using NAllianceEvent._G as the element
        /// class.
        /// </summary>
        public ArrayList events = null;

        public NAllianceEvents() {}
        public static NAllianceEvents _G = new NAllianceEvents();

        public override void writeObject(B2Output _out)
        {
            writeList(_out, events);
        }

        public override void readObject(B2Input _in)
        {
            events = readList(_in, NAllianceEvent._G);
        }

        public static NAllianceEvents readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceEvents readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceEvents readInstance(B2Input _in)
        {
            NAllianceEvents object_ = new NAllianceEvents();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAllianceEvents["+
                "events=" + events +
                "]";
        }
    }

    //---------- NAllianceMember ----------
    public class NAllianceMember : B2Serial
    {
        public const int _CID = -2088950369;

        public int userId = 0;
        public string userName = string.Empty;
        public int userLvl = 0;
        public int donate = 0;
        public int receive = 0;
        public long createDate = 0;
        public int point = 0;
        public int yesterdayPoint = 0;
        public int top = 0;
        public int previousTop = 0;
        public int post = 0;

        public NAllianceMember() {}
        /// <summary>
        /// Used by NAlliance.readObject as the element class for allianceMembers.
        /// </summary>
        public static NAllianceMember _G = new NAllianceMember();

        /// <summary>
        /// Writes eleven values. createDate, in sixth position, is the only long and userName is
        /// the only string; everything else is an int. readObject depends on exactly this sequence.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,userId);
            writeString(_out,userName);
            writeInt(_out,userLvl);
            writeInt(_out,donate);
            writeInt(_out,receive);
            writeLong(_out,createDate);
            writeInt(_out,point);
            writeInt(_out,yesterdayPoint);
            writeInt(_out,top);
            writeInt(_out,previousTop);
            writeInt(_out,post);
        }

        /// <summary>
        /// Reads the eleven values in writeObject's order. Because all values except two are ints,
        /// a misplaced int line would not stop the read; it would only shuffle values among fields
        /// such as point, yesterdayPoint, top and previousTop.
        /// </summary>
        public override void readObject(B2Input _in)
        {
            userId = readInt(_in);
            userName = readString(_in);
            userLvl = readInt(_in);
            donate = readInt(_in);
            receive = readInt(_in);
            createDate = readLong(_in);
            point = readInt(_in);
            yesterdayPoint = readInt(_in);
            top = readInt(_in);
            previousTop = readInt(_in);
            post = readInt(_in);
        }

        public static NAllianceMember readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceMember readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAllianceMember readInstance(B2Input _in)
        {
            NAllianceMember object_ = new NAllianceMember();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAllianceMember["+
                "userId=" + userId + ", "+
                "userName=" + userName + ", "+
                "userLvl=" + userLvl + ", "+
                "donate=" + donate + ", "+
                "receive=" + receive + ", "+
                "createDate=" + createDate + ", "+
                "point=" + point + ", "+
                "yesterdayPoint=" + yesterdayPoint + ", "+
                "top=" + top + ", "+
                "previousTop=" + previousTop + ", "+
                "post=" + post +
                "]";
        }
    }

    //---------- NAlliances ----------
    public class NAlliances : B2Serial
    {
        public const int _CID = -258484626;

        /// <summary>
        /// Null until assigned or read. Each entry holds a whole NAlliance, including that
        /// alliance's own member list.
        /// </summary>
        public ArrayList alliances = null;

        public NAlliances() {}
        public static NAlliances _G = new NAlliances();

        public override void writeObject(B2Output _out)
        {
            writeList(_out, alliances);
        }

        public override void readObject(B2Input _in)
        {
            // NAlliance._G makes each element decode with NAlliance's layout, which itself reads a
            // nested NAllianceMember list. One call here can therefore read two levels of lists.
            alliances = readList(_in, NAlliance._G);
        }

        public static NAlliances readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAlliances readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAlliances readInstance(B2Input _in)
        {
            NAlliances object_ = new NAlliances();
            object_.readObject(_in);
            return object_;
        }

        /// <summary>
        /// allianceMembers prints only the ArrayList type name, because ArrayList does not list its
        /// contents in ToString.
        /// </summary>
        public string ToString()
        {
            return "NAlliances["+
                "alliances=" + alliances +
                "]";
        }
    }

}
