using System;
using System.Collections;

namespace Toolkit
{
    /// <summary>
    /// A set kept as a Hashtable whose keys map to themselves; Add returns the set for chains.
    /// </summary>
    public class NewSet : Hashtable
    {
        public static NewSet create()
        {
            return new NewSet();
        }

        public NewSet Add(object o)
        {
            this[o] = o;
            return this;
        }
    }
}
