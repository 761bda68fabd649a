/*
 * Defines the attack records: mails with their attached object list, the attack points placed
 * during an attack, and reports that pair an id and a total time with a point list. Each class
 * writes its fields to B2Output in a fixed order and reads them from B2Input in the same order;
 * readInstance always returns a new instance filled by readObject. NAttackPoint is the element
 * class for two different containers, NAttackPoints and NAttackReport. NAttackMails wraps a list
 * of NAttackMail, whose attackMailCharacters list uses NAttackMailObject entries.
 */
using Toolkit;
using System.Collections;

namespace CocService
{
    //---------- NAttackMail ----------
    public class NAttackMail : B2Serial
    {
        public const int _CID = 1603491597;

        public int id = 0;
        public int attackReportId = 0;
        public int enemyUserId = 0;
        public string enemyUserName = string.Empty;
        public int enemyUserLvl = 0;
        public int robGold = 0;
        public int robElixir = 0;
        public int robDarkElixir = 0;
        public int robPoint = 0;
        public int star = 0;
        public long createTime = 0;
        public int point = 0;
        public int allianceId = 0;
        public int allianceIcon = 0;
        public string allianceName = string.Empty;
        /// <summary>
        /// Despite the field name, readObject decodes this list with NAttackMailObject._G, so its
        /// entries follow NAttackMailObject's four-int layout.
        /// </summary>
        public ArrayList attackMailCharacters = null;
        /// <summary>
        /// A bool written last, after the list. readObject must read the whole list before it
        /// reaches this value.
        /// </summary>
        public bool canRevenge = false;

        public NAttackMail() {}
        public static NAttackMail _G = new NAttackMail();

        /// <summary>
        /// Seventeen values: ints and strings through allianceName, with createTime as the only
        /// long, then the object list, then canRevenge. readObject mirrors this order exactly.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,id);
            writeInt(_out,attackReportId);
            writeInt(_out,enemyUserId);
            writeString(_out,enemyUserName);
            writeInt(_out,enemyUserLvl);
            writeInt(_out,robGold);
            writeInt(_out,robElixir);
            writeInt(_out,robDarkElixir);
            writeInt(_out,robPoint);
            writeInt(_out,star);
            writeLong(_out,createTime);
            writeInt(_out,point);
            writeInt(_out,allianceId);
            writeInt(_out,allianceIcon);
            writeString(_out,allianceName);
            writeList(_out, attackMailCharacters);
            writeBool(_out,canRevenge);
        }

        /// <summary>
        /// Mirrors writeObject. The three strings (enemyUserName, allianceName and none between)
        /// sit at fixed positions, so a reordered int line before them would misread the string
        /// data as well.
        /// </summary>
        public override void readObject(B2Input _in)
        {
            id = readInt(_in);
            attackReportId = readInt(_in);
            enemyUserId = readInt(_in);
            enemyUserName = readString(_in);
            enemyUserLvl = readInt(_in);
            robGold = readInt(_in);
            robElixir = readInt(_in);
            robDarkElixir = readInt(_in);
            robPoint = readInt(_in);
            star = readInt(_in);
            createTime = readLong(_in);
            point = readInt(_in);
            allianceId = readInt(_in);
            allianceIcon = readInt(_in);
            allianceName = readString(_in);
            attackMailCharacters = readList(_in, NAttackMailObject._G);
            canRevenge = readBool(_in);
        }

        public static NAttackMail readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackMail readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        /// <summary>
        /// Builds a fresh NAttackMail and fills all seventeen fields from _in, so no state is
        /// shared between results.
        /// </summary>
        public static NAttackMail readInstance(B2Input _in)
        {
            NAttackMail object_ = new NAttackMail();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAttackMail["+
                "id=" + id + ", "+
                "attackReportId=" + attackReportId + ", "+
                "enemyUserId=" + enemyUserId + ", "+
                "enemyUserName=" + enemyUserName + ", "+
                "enemyUserLvl=" + enemyUserLvl + ", "+
                "robGold=" + robGold + ", "+
                "robElixir=" + robElixir + ", "+
                "robDarkElixir=" + robDarkElixir + ", "+
                "robPoint=" + robPoint + ", "+
                "star=" + star + ", "+
                "createTime=" + createTime + ", "+
                "point=" + point + ", "+
                "allianceId=" + allianceId + ", "+
                "allianceIcon=" + allianceIcon + ", "+
                "allianceName=" + allianceName + ", "+
                "attackMailCharacters=" + attackMailCharacters + ", "+
                "canRevenge=" + canRevenge +
                "]";
        }
    }

    //---------- NAttackMailObject ----------
    public class NAttackMailObject : B2Serial
    {
        public const int _CID = -1618171732;

        public int objId = 0;
        public int objType = 0;
        public int num = 0;
        public int lvl = 0;

        public NAttackMailObject() {}
        /// <summary>
        /// Passed by NAttackMail.readObject as the element class for attackMailCharacters.
        /// </summary>
        public static NAttackMailObject _G = new NAttackMailObject();

        /// <summary>
        /// Four ints in the order objId, objType, num, lvl. This differs from NAllianceCharacter's
        /// three-int layout, so the two element types cannot be substituted in readList.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,objId);
            writeInt(_out,objType);
            writeInt(_out,num);
            writeInt(_out,lvl);
        }

        public override void readObject(B2Input _in)
        {
            objId = readInt(_in);
            objType = readInt(_in);
            num = readInt(_in);
            lvl = readInt(_in);
        }

        public static NAttackMailObject readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackMailObject readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackMailObject readInstance(B2Input _in)
        {
            NAttackMailObject object_ = new NAttackMailObject();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAttackMailObject["+
                "objId=" + objId + ", "+
                "objType=" + objType + ", "+
                "num=" + num + ", "+
                "lvl=" + lvl +
                "]";
        }
    }

    //---------- NAttackMails ----------
    public class NAttackMails : B2Serial
    {
        public const int _CID = -1831367930;

        /// <summary>
        /// Null until assigned or read; each entry is a full NAttackMail with its own nested object
        /// list.
        /// </summary>
        public ArrayList attackMails = null;

        public NAttackMails() {}
        public static NAttackMails _G = new NAttackMails();

        public override void writeObject(B2Output _out)
        {
            writeList(_out, attackMails);
        }

        public override void readObject(B2Input _in)
        {
            attackMails = readList(_in, NAttackMail._G);
        }

        public static NAttackMails readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackMails readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackMails readInstance(B2Input _in)
        {
            NAttackMails object_ = new NAttackMails();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAttackMails["+
                "attackMails=" + attackMails +
                "]";
        }
    }

    //---------- NAttackPoint ----------
    public class NAttackPoint : B2Serial
    {
        public const int _CID = -1828180230;

        public int objType = 0;
        public int objId = 0;
        public int lvl = 0;
        /// <summary>
        /// Coordinates are doubles, written with writeDouble, unlike NBuilding's int coordinates.
        /// </summary>
        public double x = 0.0D;
        public double y = 0.0D;
        public int lazyTimeMs = 0;

        public NAttackPoint() {}
        /// <summary>
        /// Shared element class: both NAttackPoints.readObject and NAttackReport.readObject pass
        /// this instance to readList.
        /// </summary>
        public static NAttackPoint _G = new NAttackPoint();

        /// <summary>
        /// Order: objType before objId, which is the reverse of NAttackMailObject's objId-first
        /// order. readObject keeps objType first; matching the other class by mistake would swap
        /// the two values.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,objType);
            writeInt(_out,objId);
            writeInt(_out,lvl);
            writeDouble(_out,x);
            writeDouble(_out,y);
            writeInt(_out,lazyTimeMs);
        }

        public override void readObject(B2Input _in)
        {
            objType = readInt(_in);
            objId = readInt(_in);
            lvl = readInt(_in);
            x = readDouble(_in);
            y = readDouble(_in);
            lazyTimeMs = readInt(_in);
        }

        public static NAttackPoint readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackPoint readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackPoint readInstance(B2Input _in)
        {
            NAttackPoint object_ = new NAttackPoint();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAttackPoint["+
                "objType=" + objType + ", "+
                "objId=" + objId + ", "+
                "lvl=" + lvl + ", "+
                "x=" + x + ", "+
                "y=" + y + ", "+
                "lazyTimeMs=" + lazyTimeMs +
                "]";
        }
    }

    //---------- NAttackPoints ----------
    public class NAttackPoints : B2Serial
    {
        public const int _CID = -839012167;

        /// <summary>
        /// Null until assigned or read. It holds the same element type as
        /// NAttackReport.attackPoints, but this class writes only the list.
        /// </summary>
        public ArrayList attackPoints = null;

        public NAttackPoints() {}
        public static NAttackPoints _G = new NAttackPoints();

        public override void writeObject(B2Output _out)
        {
            writeList(_out, attackPoints);
        }

        public override void readObject(B2Input _in)
        {
            attackPoints = readList(_in, NAttackPoint._G);
        }

        public static NAttackPoints readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackPoints readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackPoints readInstance(B2Input _in)
        {
            NAttackPoints object_ = new NAttackPoints();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NAttackPoints["+
                "attackPoints=" + attackPoints +
                "]";
        }
    }

    //---------- NAttackReport ----------
    public class NAttackReport : B2Serial
    {
        public const int _CID = -790779638;

        public int id = 0;
        public int sumMs = 0;
        /// <summary>
        /// Same element type as NAttackPoints.attackPoints. Here it is preceded by id and sumMs, so
        /// bytes written by one class cannot be read back as the other.
        /// </summary>
        public ArrayList attackPoints = null;

        public NAttackReport() {}
        public static NAttackReport _G = new NAttackReport();

        /// <summary>
        /// Writes id, then sumMs, then the point list. readObject reads the two ints before the
        /// list, matching this order.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,id);
            writeInt(_out,sumMs);
            writeList(_out, attackPoints);
        }

        public override void readObject(B2Input _in)
        {
            id = readInt(_in);
            sumMs = readInt(_in);
            attackPoints = readList(_in, NAttackPoint._G);
        }

        public static NAttackReport readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackReport readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NAttackReport readInstance(B2Input _in)
        {
            NAttackReport object_ = new NAttackReport();
            object_.readObject(_in);
            return object_;
        }

        /// <summary>
        /// attackPoints appears as the ArrayList type name rather than the individual points.
        /// </summary>
        public string ToString()
        {
            return "NAttackReport["+
                "id=" + id + ", "+
                "sumMs=" + sumMs + ", "+
                "attackPoints=" + attackPoints +
                "]";
        }
    }

}
