/*
 * Holds the building state records. NBuilding writes ten fields in a fixed order to B2Output and
 * reads them back in that order from B2Input, and NBuildings wraps a list of them read through
 * NBuilding._G.
 */
using Toolkit;
using System.Collections;

namespace CocService
{
    //---------- NBuilding ----------
    public class NBuilding : B2Serial
    {
        public const int _CID = -613529310;

        public int id = 0;
        public int bid = 0;
        public int uid = 0;
        public int lvl = 0;
        public int x = 0;
        public int y = 0;
        public int capacityGold = 0;
        public int capacityElixir = 0;
        /// <summary>
        /// A long, written and read with the long calls; the other numeric fields here are ints.
        /// </summary>
        public long upgradeTm = 0;
        /// <summary>
        /// A bool and the last value written. readObject reads it last, after upgradeTm.
        /// </summary>
        public bool broken = false;

        public NBuilding() {}
        public static NBuilding _G = new NBuilding();

        /// <summary>
        /// Order: six ints (id, bid, uid, lvl, x, y), two capacity ints, the upgradeTm long, then
        /// broken. readObject depends on exactly this sequence.
        /// </summary>
        public override void writeObject(B2Output _out)
        {
            writeInt(_out,id);
            writeInt(_out,bid);
            writeInt(_out,uid);
            writeInt(_out,lvl);
            writeInt(_out,x);
            writeInt(_out,y);
            writeInt(_out,capacityGold);
            writeInt(_out,capacityElixir);
            writeLong(_out,upgradeTm);
            writeBool(_out,broken);
        }

        /// <summary>
        /// Every field is overwritten from _in in writeObject's order. Swapping x and y here, for
        /// example, would mirror the stored position without any error.
        /// </summary>
        public override void readObject(B2Input _in)
        {
            id = readInt(_in);
            bid = readInt(_in);
            uid = readInt(_in);
            lvl = readInt(_in);
            x = readInt(_in);
            y = readInt(_in);
            capacityGold = readInt(_in);
            capacityElixir = readInt(_in);
            upgradeTm = readLong(_in);
            broken = readBool(_in);
        }

        public static NBuilding readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NBuilding readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NBuilding readInstance(B2Input _in)
        {
            NBuilding object_ = new NBuilding();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NBuilding["+
                "id=" + id + ", "+
                "bid=" + bid + ", "+
                "uid=" + uid + ", "+
                "lvl=" + lvl + ", "+
                "x=" + x + ", "+
                "y=" + y + ", "+
                "capacityGold=" + capacityGold + ", "+
                "capacityElixir=" + capacityElixir + ", "+
                "upgradeTm=" + upgradeTm + ", "+
                "broken=" + broken +
                "]";
        }
    }

    //---------- NBuildings ----------
    public class NBuildings : B2Serial
    {
        public const int _CID = -1839539311;

        /// <summary>
        /// Null until assigned or read; it is the only serialized content of this class.
        /// </summary>
        public ArrayList buildings = null;

        public NBuildings() {}
        public static NBuildings _G = new NBuildings();

        public override void writeObject(B2Output _out)
        {
            writeList(_out, buildings);
        }

        public override void readObject(B2Input _in)
        {
            // NBuilding._G selects the ten-field NBuilding layout for each element.
            buildings = readList(_in, NBuilding._G);
        }

        public static NBuildings readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NBuildings readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NBuildings readInstance(B2Input _in)
        {
            NBuildings object_ = new NBuildings();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NBuildings["+
                "buildings=" + buildings +
                "]";
        }
    }

}
