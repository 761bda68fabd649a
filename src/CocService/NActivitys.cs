/*
 * Wraps one ArrayList of NActivity entries as a B2Serial, writing it with writeList and reading it
 * back with readList, with NActivity._G as the element class.
 */
using Toolkit;
using System.Collections;

namespace CocService
{
    //---------- NActivitys ----------
    public class NActivitys : B2Serial
    {
        public const int _CID = -234551658;

        /// <summary>
        /// Null until assigned or read; it is the entire serialized content of this class.
        /// </summary>
        public ArrayList activities = null;

        public NActivitys() {}
        public static NActivitys _G = new NActivitys();

        public override void writeObject(B2Output _out)
        {
            writeList(_out, activities);
        }

        public override void readObject(B2Input _in)
        {
            activities = readList(_in, NActivity._G);
        }

        /// <summary>
        /// Wraps the bytes in a B2Input and delegates, so every overload builds the object through
        /// the same readObject call.
        /// </summary>
        public static NActivitys readInstance(byte[] _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NActivitys readInstance(System.IO.Stream _in)
        {
            return readInstance(new B2Input(_in));
        }

        public static NActivitys readInstance(B2Input _in)
        {
            NActivitys object_ = new NActivitys();
            object_.readObject(_in);
            return object_;
        }

        public string ToString()
        {
            return "NActivitys["+
                "activities=" + activities +
                "]";
        }
    }

}
