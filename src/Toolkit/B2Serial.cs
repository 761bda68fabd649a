using System;
using System.IO;
using System.Text;
using System.Collections;

namespace Toolkit
{
    /// <summary>
    /// Base of every record read from .pb data and the network. A record is its fields in
    /// writeObject order, with no tag. int 4 bytes big-endian, long 8, bool 1, double as its long
    /// bits, string and list as an int count (-1 for null) and then the UTF-8 bytes or elements.
    /// </summary>
    public abstract class B2Serial
    {
        public abstract void writeObject(B2Output _out);

        public abstract void readObject(B2Input _in);

        public static void writeInt(B2Output _out, int v)
        {
            _out.write(v >> 24);
            _out.write(v >> 16);
            _out.write(v >> 8);
            _out.write(v);
        }

        /// <summary>
        /// Reads through read() only: the frame length comes from a NetworkStream, where peek
        /// cannot rewind.
        /// </summary>
        public static int readInt(B2Input _in)
        {
            int v = 0;
            for (int i = 0; i < 4; i++)
                v = (v << 8) | (_in.read() & 0xff);
            return v;
        }

        public static void writeLong(B2Output _out, long v)
        {
            writeInt(_out, (int)(v >> 32));
            writeInt(_out, (int)v);
        }

        public static long readLong(B2Input _in)
        {
            long hi = readInt(_in);
            long lo = readInt(_in) & 0xffffffffL;
            return (hi << 32) | lo;
        }

        public static void writeBool(B2Output _out, bool v)
        {
            _out.write(v ? 1 : 0);
        }

        public static bool readBool(B2Input _in)
        {
            return _in.read() != 0;
        }

        public static void writeDouble(B2Output _out, double v)
        {
            writeLong(_out, BitConverter.DoubleToInt64Bits(v));
        }

        public static double readDouble(B2Input _in)
        {
            return BitConverter.Int64BitsToDouble(readLong(_in));
        }

        public static void writeString(B2Output _out, string v)
        {
            if (v == null)
            {
                writeInt(_out, -1);
                return;
            }
            byte[] buf = Encoding.UTF8.GetBytes(v);
            writeInt(_out, buf.Length);
            _out.write(buf);
        }

        public static string readString(B2Input _in)
        {
            int len = readInt(_in);
            if (len < 0) return null;
            byte[] buf = new byte[len];
            for (int i = 0; i < len; i++)
                buf[i] = (byte)_in.read();
            return Encoding.UTF8.GetString(buf);
        }

        /// <summary>
        /// Elements may be records, ints or strings; a null element cannot be written.
        /// </summary>
        public static void writeList(B2Output _out, ArrayList v)
        {
            if (v == null)
            {
                writeInt(_out, -1);
                return;
            }
            writeInt(_out, v.Count);
            foreach (object e in v)
            {
                if (e is B2Serial) ((B2Serial)e).writeObject(_out);
                else if (e is string) writeString(_out, (string)e);
                else writeInt(_out, Convert.ToInt32(e));
            }
        }

        /// <summary>
        /// The prototype gives the element kind: a record (a new one of its type each), a boxed
        /// int, or a string.
        /// </summary>
        public static ArrayList readList(B2Input _in, object prototype)
        {
            int n = readInt(_in);
            if (n < 0) return null;
            ArrayList ret = new ArrayList(n);
            for (int i = 0; i < n; i++)
            {
                if (prototype is B2Serial)
                {
                    B2Serial o = (B2Serial)Activator.CreateInstance(prototype.GetType());
                    o.readObject(_in);
                    ret.Add(o);
                }
                else if (prototype is string)
                    ret.Add(readString(_in));
                else
                    ret.Add(readInt(_in));
            }
            return ret;
        }
    }
}
