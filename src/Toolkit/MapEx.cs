using System;
using System.Collections;

namespace Toolkit
{
    /// <summary>
    /// Typed reads from a map: null or 0 when the key is absent or of another kind.
    /// </summary>
    public class MapEx
    {
        public static Hashtable getMap(Hashtable m, object k)
        {
            if (m == null) return null;
            return m[k] as Hashtable;
        }

        public static string getString(Hashtable m, object k)
        {
            if (m == null || m[k] == null) return null;
            return Convert.ToString(m[k]);
        }

        public static int getInt(Hashtable m, object k)
        {
            if (m == null) return 0;
            object v = m[k];
            if (v is int || v is long || v is double) return Convert.ToInt32(v);
            return 0;
        }
    }
}
