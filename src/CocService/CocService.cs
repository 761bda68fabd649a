/*
 * Declares the CocService message records and the tag registry that recognizes them. Each record
 * is a Toolkit.B2Serial with a constant _CID, a shared _G instance, and mirrored
 * writeObject/readObject methods that move fields in one fixed order. The readInstance overloads
 * accept a byte array, a stream or a B2Input, and the first two wrap their input in a B2Input and
 * delegate. Container records such as Deads, MoveItems and BuildCharacter hold lists whose element
 * type is named through another class's _G. GBean here only answers membership through withIn and
 * creates no instances.
 */
using System;
using System.Collections;
using UnityEngine;
using Toolkit;

namespace CocService
{
    /// <summary>
    /// The first nine tags of CMD are, in order, the _CID values of the classes declared below; a
    /// tag has to be added here for withIn to accept it.
    /// </summary>
    public class GBean
    {
        public GBean()
        {
        }
        public static Toolkit.NewSet CMD = Toolkit.NewSet.create()
            .Add(1992703099)
            .Add(-131041746)
            .Add(2125956)
            .Add(65904751)
            .Add(2135318917)
            .Add(-1160535252)
            .Add(-40091996)
            .Add(-1242851761)
            .Add(-838850179)
            .Add(-234551658)
            .Add(-1670906203)
            .Add(-1917221372)
            .Add(695679727)
            .Add(-1736842507)
            .Add(1992457246)
            .Add(-2088950369)
            .Add(-258484626)
            .Add(1603491597)
            .Add(-1618171732)
            .Add(-1831367930)
            .Add(-1828180230)
            .Add(-839012167)
            .Add(-790779638)
            .Add(-613529310)
            .Add(-1839539311)
            .Add(1125012091)
            .Add(-52050417)
            .Add(-376891966)
            .Add(-1613562812)
            .Add(1605469095)
            .Add(-1770065492)
            .Add(515636568)
            .Add(74133702)
            .Add(-1996822419)
            .Add(74160667)
            .Add(-1995986504)
            .Add(-239240082)
            .Add(74280296)
            .Add(-1992278005)
            .Add(2124423328)
            .Add(1432613843)
            .Add(121857865)
            .Add(74425125)
            .Add(-1987788306)
            .Add(2402227)
            .Add(74469152)
            .Add(1179052285)
            .Add(-2104084714)
            .Add(334291721)
            .Add(1773108874)
            .Add(1674070766)
            .Add(356586309)
            .Add(-2145073560)
            .Add(-1313662633)
            .Add(-2068835844)
            .Add(-1981804166)
            .Add(-1307381688)
            .Add(-1874126549)
            .Add(-833265072)
            .Add(-61413341)
            .Add(-1306386887)
            .Add(74633971)
            .Add(-1981314080)
            .Add(1820447614)
            .Add(599301301)
            .Add(-974933358)
            .Add(-158162911)
            .Add(74649755)
            .Add(-1980824776)
            .Add(74680633)
            .Add(-1979867558)
            .Add(2108095864)
            .Add(926462459)
            .Add(-1626553143)
            .Add(1694765570)
            .Add(-1238334080)
            .Add(-1342523401)
            .Add(-1452698624)
            .Add(-946561026)
            .Add(991275362)
            .Add(1322382547)
            .Add(-126336378)
            ;
        /// <summary>
        /// Membership test only: true exactly when tag was added to CMD.
        /// </summary>
        public static bool withIn(int tag)
        {
            return CMD.Contains(tag);
        }



    }


    public class BuildCharacter : Toolkit.B2Serial
    {
        public const int _CID = 1992703099;

        public static BuildCharacter _G = new BuildCharacter();

        public System.Collections.ArrayList items = null;
        /// <summary>
        /// beginDate goes through writeLong/readLong after the items list; it is the only long in
        /// these records.
        /// </summary>
        public long beginDate = 0L;

        public BuildCharacter()
        {
        }

        /// <summary>
        /// The list goes first and beginDate after it, so readObject must finish reading every item
        /// before it reaches beginDate.
        /// </summary>
        public override void writeObject(Toolkit.B2Output _out)
        {
            writeList(_out, items);
            writeLong(_out, beginDate);
        }

		public override void readObject ( Toolkit.B2Input _in )
		{
            items = readList(_in, BuildCharacterItem._G) as System.Collections.ArrayList;
            beginDate = readLong(_in);
		}

		/// <summary>
		/// Wraps the bytes in a B2Input and delegates to the B2Input overload, which creates the
		/// record and lets readObject fill every field; the Stream overload works the same way.
		/// </summary>
		public static BuildCharacter readInstance(byte[] _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static BuildCharacter readInstance(System.IO.Stream _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static BuildCharacter readInstance( B2Input _in )
		{
            var _item = new BuildCharacter();
			_item.readObject(_in);
			return _item;
		}

		public string ToString()
		{
			return "BuildCharacter" + "[" + "items=" + items + ", " + "beginDate=" + beginDate + "]";
		}


    }



    public class BuildCharacterItem : Toolkit.B2Serial
    {
        public const int _CID = -131041746;

        /// <summary>
        /// BuildCharacter.readObject passes this shared instance to readList to name the element
        /// type of its items.
        /// </summary>
        public static BuildCharacterItem _G = new BuildCharacterItem();

        public int characterId = 0;
        public int buildNum = 0;
        public int currentNum = 0;
        /// <summary>
        /// resourceType is the only string in an item and sits between currentNum and spendCost in
        /// the stream.
        /// </summary>
        public string resourceType = String.Empty;
        public int spendCost = 0;

        public BuildCharacterItem()
        {
        }

        /// <summary>
        /// Five fields in the order characterId, buildNum, currentNum, resourceType, spendCost;
        /// readObject mirrors it, and a mismatch would make the string read land on int data.
        /// </summary>
        public override void writeObject(Toolkit.B2Output _out)
        {
            writeInt(_out, characterId);
            writeInt(_out, buildNum);
            writeInt(_out, currentNum);
            writeString(_out, resourceType);
            writeInt(_out, spendCost);
        }

		public override void readObject ( Toolkit.B2Input _in )
		{
            characterId = readInt(_in);
            buildNum = readInt(_in);
            currentNum = readInt(_in);
            resourceType = readString(_in);
            spendCost = readInt(_in);
		}

		/// <summary>
		/// Lets a single item be decoded on its own, outside any BuildCharacter list.
		/// </summary>
		public static BuildCharacterItem readInstance(byte[] _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static BuildCharacterItem readInstance(System.IO.Stream _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static BuildCharacterItem readInstance( B2Input _in )
		{
            var _item = new BuildCharacterItem();
			_item.readObject(_in);
			return _item;
		}

		public string ToString()
		{
			return "BuildCharacterItem" + "[" + "characterId=" + characterId + ", " + "buildNum=" + buildNum + ", " + "currentNum=" + currentNum + ", " + "resourceType=" + resourceType + ", " + "spendCost=" + spendCost + "]";
		}


    }



    public class Dead : Toolkit.B2Serial
    {
        public const int _CID = 2125956;

        public static Dead _G = new Dead();

        public int x = 0;
        public int y = 0;

        public Dead()
        {
        }

        /// <summary>
        /// A Dead is just two ints, x then y; Deads collects them into one list.
        /// </summary>
        public override void writeObject(Toolkit.B2Output _out)
        {
            writeInt(_out, x);
            writeInt(_out, y);
        }

		public override void readObject ( Toolkit.B2Input _in )
		{
            x = readInt(_in);
            y = readInt(_in);
		}

		public static Dead readInstance(byte[] _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static Dead readInstance(System.IO.Stream _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static Dead readInstance( B2Input _in )
		{
            var _item = new Dead();
			_item.readObject(_in);
			return _item;
		}

		public string ToString()
		{
			return "Dead" + "[" + "x=" + x + ", " + "y=" + y + "]";
		}


    }



    public class Deads : Toolkit.B2Serial
    {
        public const int _CID = 65904751;

        public static Deads _G = new Deads();

        public System.Collections.ArrayList deads = null;

        public Deads()
        {
        }

        public override void writeObject(Toolkit.B2Output _out)
        {
            writeList(_out, deads);
        }

		public override void readObject ( Toolkit.B2Input _in )
		{
            // Dead._G names the element type, so entries are read as Dead records; the as cast
            // leaves deads null if readList returns anything other than an ArrayList.
            deads = readList(_in, Dead._G) as System.Collections.ArrayList;
		}

		public static Deads readInstance(byte[] _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static Deads readInstance(System.IO.Stream _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static Deads readInstance( B2Input _in )
		{
            var _item = new Deads();
			_item.readObject(_in);
			return _item;
		}

		public string ToString()
		{
			return "Deads" + "[" + "deads=" + deads + "]";
		}


    }



    public class DestroyBuildings : Toolkit.B2Serial
    {
        public const int _CID = 2135318917;

        public static DestroyBuildings _G = new DestroyBuildings();

        /// <summary>
        /// ids starts null and is set only by readObject or by a caller.
        /// </summary>
        public System.Collections.ArrayList ids = null;

        public DestroyBuildings()
        {
        }

        public override void writeObject(Toolkit.B2Output _out)
        {
            writeList(_out, ids);
        }

		public override void readObject ( Toolkit.B2Input _in )
		{
            // OutIntVal is the element type, so each entry is an OutIntVal record rather than a
            // bare int.
            ids = readList(_in, OutIntVal._G) as System.Collections.ArrayList;
		}

		public static DestroyBuildings readInstance(byte[] _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static DestroyBuildings readInstance(System.IO.Stream _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static DestroyBuildings readInstance( B2Input _in )
		{
            var _item = new DestroyBuildings();
			_item.readObject(_in);
			return _item;
		}

		public string ToString()
		{
			return "DestroyBuildings" + "[" + "ids=" + ids + "]";
		}


    }



    public class DestroyTraps : Toolkit.B2Serial
    {
        public const int _CID = -1160535252;

        public static DestroyTraps _G = new DestroyTraps();

        public System.Collections.ArrayList ids = null;

        public DestroyTraps()
        {
        }

        public override void writeObject(Toolkit.B2Output _out)
        {
            // Same layout as DestroyBuildings: one list and nothing else.
            writeList(_out, ids);
        }

		public override void readObject ( Toolkit.B2Input _in )
		{
            ids = readList(_in, 0) as System.Collections.ArrayList;
		}

		public static DestroyTraps readInstance(byte[] _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static DestroyTraps readInstance(System.IO.Stream _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static DestroyTraps readInstance( B2Input _in )
		{
            var _item = new DestroyTraps();
			_item.readObject(_in);
			return _item;
		}

		public string ToString()
		{
			return "DestroyTraps" + "[" + "ids=" + ids + "]";
		}


    }



    public class MoveItem : Toolkit.B2Serial
    {
        public const int _CID = -40091996;

        public static MoveItem _G = new MoveItem();

        /// <summary>
        /// client comes before the coordinates in the stream; MoveItems carries a list of these
        /// records.
        /// </summary>
        public int client = 0;
        public int x = 0;
        public int y = 0;

        public MoveItem()
        {
        }

        public override void writeObject(Toolkit.B2Output _out)
        {
            writeInt(_out, client);
            writeInt(_out, x);
            writeInt(_out, y);
        }

		public override void readObject ( Toolkit.B2Input _in )
		{
            client = readInt(_in);
            x = readInt(_in);
            y = readInt(_in);
		}

		public static MoveItem readInstance(byte[] _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static MoveItem readInstance(System.IO.Stream _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static MoveItem readInstance( B2Input _in )
		{
            var _item = new MoveItem();
			_item.readObject(_in);
			return _item;
		}

		public string ToString()
		{
			return "MoveItem" + "[" + "client=" + client + ", " + "x=" + x + ", " + "y=" + y + "]";
		}


    }



    public class MoveItems : Toolkit.B2Serial
    {
        public const int _CID = -1242851761;

        public static MoveItems _G = new MoveItems();

        /// <summary>
        /// items starts null and writeObject hands it to writeList as it stands.
        /// </summary>
        public System.Collections.ArrayList items = null;

        public MoveItems()
        {
        }

        public override void writeObject(Toolkit.B2Output _out)
        {
            writeList(_out, items);
        }

		public override void readObject ( Toolkit.B2Input _in )
		{
            // Each element is read as a MoveItem: three ints in the order client, x, y.
            items = readList(_in, MoveItem._G) as System.Collections.ArrayList;
		}

		public static MoveItems readInstance(byte[] _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static MoveItems readInstance(System.IO.Stream _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static MoveItems readInstance( B2Input _in )
		{
            var _item = new MoveItems();
			_item.readObject(_in);
			return _item;
		}

		public string ToString()
		{
			return "MoveItems" + "[" + "items=" + items + "]";
		}


    }



    public class NActivity : Toolkit.B2Serial
    {
        public const int _CID = -838850179;

        public static NActivity _G = new NActivity();

        public int id = 0;
        public int activityId = 0;
        /// <summary>
        /// complete and canComplete are the only bools in these records and go through
        /// writeBool/readBool between the two id ints and the four counters.
        /// </summary>
        public bool complete = false;
        public bool canComplete = false;
        public int canCompleteCount = 0;
        public int completeCount = 0;
        public int day = 0;
        public int sub = 0;

        public NActivity()
        {
        }

        /// <summary>
        /// Eight fields in a fixed order (two ints, two bools, four ints); readObject reads exactly
        /// this sequence, so inserting a field in the middle of only one method misaligns
        /// everything after it.
        /// </summary>
        public override void writeObject(Toolkit.B2Output _out)
        {
            writeInt(_out, id);
            writeInt(_out, activityId);
            writeBool(_out, complete);
            writeBool(_out, canComplete);
            writeInt(_out, canCompleteCount);
            writeInt(_out, completeCount);
            writeInt(_out, day);
            writeInt(_out, sub);
        }

		public override void readObject ( Toolkit.B2Input _in )
		{
            id = readInt(_in);
            activityId = readInt(_in);
            complete = readBool(_in);
            canComplete = readBool(_in);
            canCompleteCount = readInt(_in);
            completeCount = readInt(_in);
            day = readInt(_in);
            sub = readInt(_in);
		}

		public static NActivity readInstance(byte[] _in)
		{
			return readInstance( new B2Input(_in) );
		}

		public static NActivity readInstance(System.IO.Stream _in)
		{
			return readInstance( new B2Input(_in) );
		}

		/// <summary>
		/// The byte-array and stream overloads end here: a new NActivity is created and its eight
		/// fields are read from _in in the order writeObject uses.
		/// </summary>
		public static NActivity readInstance( B2Input _in )
		{
            var _item = new NActivity();
			_item.readObject(_in);
			return _item;
		}

		public string ToString()
		{
			return "NActivity" + "[" + "id=" + id + ", " + "activityId=" + activityId + ", " + "complete=" + complete + ", " + "canComplete=" + canComplete + ", " + "canCompleteCount=" + canCompleteCount + ", " + "completeCount=" + completeCount + ", " + "day=" + day + ", " + "sub=" + sub + "]";
		}


    }


}
