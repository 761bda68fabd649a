/*
 * Object pools built on AbstractObjectPool, each subclass saying how to create an instance and how
 * to clear one for reuse; ObjPool holds shared static pools for builders, maps and sets. PStr is a
 * chainable string builder that borrows a StringBuilder from ObjPool.strs on creation and gives it
 * back when end or str produces the result. Ref<T> wraps a single value in a class so it can be
 * shared and changed by reference.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;

namespace Toolkit
{
    public class MemoryStreamPool : AbstractObjectPool<MemoryStream>
    {
        public override MemoryStream createObject()
        {
            return new MemoryStream();
        }

        /// <summary>
        /// Only rewinds; the stream's length and old bytes stay, so shorter new content leaves
        /// earlier bytes after it.
        /// </summary>
        public override MemoryStream resetObject(MemoryStream t)
        {
            t.Position = 0;
            return t;
        }
    }

    public class StringPool : AbstractObjectPool<StringBuilder>
    {
        public override StringBuilder createObject()
        {
            return new StringBuilder();
        }

        public override StringBuilder resetObject(StringBuilder t)
        {
            // Empties the builder in place so the same instance can be handed out again.
            t.Remove(0, t.Length);
            return t;
        }
    }

    public class MapPool : AbstractObjectPool<NewMap>
    {
        public override NewMap createObject()
        {
            return new NewMap();
        }

        public override NewMap resetObject(NewMap t)
        {
            t.Clear();
            return t;
        }
    }

    public class ListPool : AbstractObjectPool<NewList>
    {
        public override NewList createObject()
        {
            return new NewList();
        }

        public override NewList resetObject(NewList t)
        {
            t.Clear();
            return t;
        }
    }

    public class SetPool : AbstractObjectPool<NewSet>
    {
        public override NewSet createObject()
        {
            return new NewSet();
        }

        public override NewSet resetObject(NewSet t)
        {
            t.Clear();
            return t;
        }
    }

    public static class ObjPool
    {
        public static StringPool strs = new StringPool();
        public static MapPool maps = new MapPool();
        public static SetPool sets = new SetPool();

        /// <summary>
        /// Borrows a map and returns it straight away.
        /// </summary>
        public static void test()
        {
            var a = maps.borrowObject();
            maps.returnObject(a);
        }
    }

    public class PStr
    {
        public StringBuilder sb;

        /// <summary>
        /// Private so every instance comes from begin, each holding its own borrowed builder.
        /// </summary>
        PStr()
        {
            sb = ObjPool.strs.borrowObject();
        }

        public static PStr begin()
        {
            PStr b = new PStr();
            return b;
        }

        public static PStr begin(string s)
        {
            PStr b = new PStr();
            b.sb.Append(s);
            return b;
        }

        public PStr a(string value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(char[] value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(bool value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(byte value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(decimal value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(double value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(short value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(int value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(long value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(object value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(sbyte value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(float value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(ushort value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(uint value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(ulong value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(char value)
        {
            sb.Append(value);
            return this;
        }
        public PStr a(char value, int repeatCount)
        {
            // Zero or negative counts append nothing instead of reaching StringBuilder.
            if (repeatCount > 0)
                sb.Append(value, repeatCount);
            return this;
        }
        public PStr a(char[] value, int startIndex, int charCount)
        {
            // Out-of-range slices are skipped silently, e.g. "abc" with start 1 and count 5
            // appends nothing because 1 + 5 > 3.
            if (value != null && startIndex >= 0 && charCount > 0 && startIndex + charCount <= value.Length)
                sb.Append(value, startIndex, charCount);
            return this;
        }
        public PStr a(string value, int startIndex, int count)
        {
            if (value != null && startIndex >= 0 && count > 0 && startIndex + count <= value.Length)
                sb.Append(value, startIndex, count);
            return this;
        }

        public PStr fmt(string fmt, params object[] args)
        {
            sb.AppendFormat(fmt, args);
            return this;
        }

        /// <summary>
        /// Appends s, then replaces ${i} with args[i] and $[i] with args[i] in double quotes:
        /// ("id=${0} n=$[1]", 7, "Bo") gives id=7 n="Bo". Replace runs over the whole builder, so
        /// placeholders in text appended earlier are filled too; every arg must be non-null because
        /// ToString is called on it.
        /// </summary>
        public PStr a(string s, params object[] args)
        {
            sb.Append(s);
            int i = 0;
            foreach (var o in args)
            {
                string tag = "${" + i + "}";
                string val = o.ToString();
                sb.Replace(tag, val);
                string tag2 = "$[" + i + "]";
                string val2 = "\"" + o.ToString() + "\"";
                sb.Replace(tag2, val2);
                i++;
            }

            return this;
        }

        /// <summary>
        /// Placeholders are named by key instead of position; foreach casts each key to string, so
        /// the map must hold only string keys, and values must be non-null for ToString.
        /// </summary>
        public PStr a(string fmt, NewMap map)
        {
            sb.Append(fmt);
            ICollection ks = map.Keys;
            foreach (string k in ks)
            {
                object v = map[k];
                string tag = "${" + k + "}";
                string val = v.ToString();
                sb.Replace(tag, val);

                string tag2 = "$[" + k + "]";
                string val2 = "\"" + v.ToString() + "\"";
                sb.Replace(tag2, val2);
            }

            return this;
        }

        public PStr an(string s)
        {
            sb.AppendLine(s);
            return this;
        }

        public int Length()
        {
            return sb.Length;
        }

        public string end(string s)
        {
            sb.Append(s);
            // The builder goes back to the pool and sb is cleared, so this PStr cannot be used
            // after end; one that is never ended keeps its builder out of the pool.
            string ret = sb.ToString();
            ObjPool.strs.returnObject(sb);
            sb = null;

            return ret;
        }

        public string end()
        {
            string ret = sb.ToString();
            ObjPool.strs.returnObject(sb);
            sb = null;

            return ret;
        }

        public string str()
        {
            // Same as end, so it also releases the builder.
            return end();
        }

    }

    public class Ref<T>
    {
        public T val;

        public Ref(T v)
        {
            val = v;
        }

        /// <summary>
        /// Declared without override, so it hides object.ToString and runs only when called through
        /// a Ref&lt;T&gt; reference; Convert.ToString turns a null val into an empty string.
        /// </summary>
        public string ToString()
        {
            return Convert.ToString(val);
        }
    }

    
}
