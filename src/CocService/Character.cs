/*
 * Describes character records: single characters, a factory holding a list of queued items plus
 * timing and building fields, and the item records themselves. Each class writes its fields to
 * B2Output and reads them from B2Input in one fixed order, and readInstance always returns a new
 * instance filled through readObject. NCharacterFactory is the only class here whose list is
 * written first, ahead of its scalar fields, so a reader must consume all of its items before it
 * reaches cooldown.
 */
using Toolkit;
using System.Collections;

namespace CocService
{
    //---------- NCharacter ----------
    public class NCharacter : B2Serial
    {
        public const int _CID = 1125012091;

        public int id = 0;
        public int uid = 0;
        public int num = 0;
        public int lvl = 0;

        public NCharacter() {}
        public static NCharacter _G = new NCharacter();

        /// <summary>
        /// Four ints in the order id, uid, num, lvl. readObject reads them in the same order.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,id);
            writeInt(_out,uid);
            writeInt(_out,num);
            writeInt(_out,lvl);
        }

        public override void readObject(B2Input _in)
        {
            id = readInt(_in);
            uid = readInt(_in);
            num = readInt(_in);
            lvl = readInt(_in);
        }

        public static NCharacter readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NCharacter readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NCharacter readInstance(B2Input _in)
        {
            NCharacter object_ = new NCharacter();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NCharacter["+
                "id=" + id + ", "+
                "uid=" + uid + ", "+
                "num=" + num + ", "+
                "lvl=" + lvl +
                "]";
        }
    }

    //---------- NCharacterFactory ----------
    public class NCharacterFactory : B2Serial
    {
        public const int _CID = -52050417;

        /// <summary>
        /// Null until assigned or read; readObject fills it using NCharacterFactoryItem._G as the
        /// element class.
        /// </summary>
        public ArrayList items = null;
        public long cooldown = 0;
        public int userBuildingId = 0;
        /// <summary>
        /// quickenBeginDate and quickenEndDate are both longs and are written and read as a pair
        /// after userBuildingId.
        /// </summary>
        public long quickenBeginDate = 0;
        public long quickenEndDate = 0;

        public NCharacterFactory() {}
        public static NCharacterFactory _G = new NCharacterFactory();

        /// <summary>
        /// Order: items list, cooldown long, userBuildingId int, quickenBeginDate long,
        /// quickenEndDate long. Replacing any long call with an int call, or the reverse, would
        /// shift every value that comes after it.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeList(_out, items);
            writeLong(_out,cooldown);
            writeInt(_out,userBuildingId);
            writeLong(_out,quickenBeginDate);
            writeLong(_out,quickenEndDate);
        }

        /// <summary>
        /// Mirrors writeObject. Because the list is read first, any error in decoding an item
        /// affects every scalar field that follows it.
        /// </summary>
        public override void readObject(B2Input _in)
        {
            items = readList(_in, NCharacterFactoryItem._G);
            cooldown = readLong(_in);
            userBuildingId = readInt(_in);
            quickenBeginDate = readLong(_in);
            quickenEndDate = readLong(_in);
        }

        public static NCharacterFactory readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NCharacterFactory readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NCharacterFactory readInstance(B2Input _in)
        {
            NCharacterFactory object_ = new NCharacterFactory();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NCharacterFactory["+
                "items=" + items + ", "+
                "cooldown=" + cooldown + ", "+
                "userBuildingId=" + userBuildingId + ", "+
                "quickenBeginDate=" + quickenBeginDate + ", "+
                "quickenEndDate=" + quickenEndDate +
                "]";
        }
    }

    //---------- NCharacterFactoryItem ----------
    public class NCharacterFactoryItem : B2Serial
    {
        public const int _CID = -376891966;

        public int id = 0;
        public int characterId = 0;
        public int num = 0;

        public NCharacterFactoryItem() {}
        /// <summary>
        /// Passed by NCharacterFactory.readObject to readList as the element class for items.
        /// </summary>
        public static NCharacterFactoryItem _G = new NCharacterFactoryItem();

        /// <summary>
        /// Three ints: id, characterId, num. readObject reads them back in this order.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,id);
            writeInt(_out,characterId);
            writeInt(_out,num);
        }

        public override void readObject(B2Input _in)
        {
            id = readInt(_in);
            characterId = readInt(_in);
            num = readInt(_in);
        }

        public static NCharacterFactoryItem readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NCharacterFactoryItem readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        /// <summary>
        /// Creates a new item and fills all three fields from _in.
        /// </summary>
        public static NCharacterFactoryItem readInstance(B2Input _in)
        {
            NCharacterFactoryItem object_ = new NCharacterFactoryItem();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NCharacterFactoryItem["+
                "id=" + id + ", "+
                "characterId=" + characterId + ", "+
                "num=" + num +
                "]";
        }
    }

}
