using System;
using System.Text;
using System.Collections;
using System.Globalization;

namespace Toolkit
{
    /// <summary>
    /// Small JSON reader: objects become Hashtable, arrays ArrayList, numbers int, long or double.
    /// Returns null when the text is not JSON.
    /// </summary>
    public class JSON
    {
        public static object JsonDecode(string json)
        {
            if (json == null) return null;
            int i = 0;
            try
            {
                object v = parse(json, ref i);
                skip(json, ref i);
                return i == json.Length ? v : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        static void skip(string s, ref int i)
        {
            while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
        }

        static object parse(string s, ref int i)
        {
            skip(s, ref i);
            char c = s[i];
            if (c == '{')
            {
                Hashtable m = new Hashtable();
                i++;
                skip(s, ref i);
                if (s[i] == '}') { i++; return m; }
                while (true)
                {
                    skip(s, ref i);
                    string k = (string)parseString(s, ref i);
                    skip(s, ref i);
                    if (s[i++] != ':') throw new FormatException();
                    m[k] = parse(s, ref i);
                    skip(s, ref i);
                    c = s[i++];
                    if (c == '}') return m;
                    if (c != ',') throw new FormatException();
                }
            }
            if (c == '[')
            {
                ArrayList l = new ArrayList();
                i++;
                skip(s, ref i);
                if (s[i] == ']') { i++; return l; }
                while (true)
                {
                    l.Add(parse(s, ref i));
                    skip(s, ref i);
                    c = s[i++];
                    if (c == ']') return l;
                    if (c != ',') throw new FormatException();
                }
            }
            if (c == '"') return parseString(s, ref i);
            if (s.Substring(i).StartsWith("true")) { i += 4; return true; }
            if (s.Substring(i).StartsWith("false")) { i += 5; return false; }
            if (s.Substring(i).StartsWith("null")) { i += 4; return null; }
            int b = i;
            while (i < s.Length && "+-0123456789.eE".IndexOf(s[i]) >= 0) i++;
            string n = s.Substring(b, i - b);
            int iv;
            long lv;
            if (int.TryParse(n, NumberStyles.Integer, CultureInfo.InvariantCulture, out iv)) return iv;
            if (long.TryParse(n, NumberStyles.Integer, CultureInfo.InvariantCulture, out lv)) return lv;
            return double.Parse(n, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        static string parseString(string s, ref int i)
        {
            if (s[i++] != '"') throw new FormatException();
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                char c = s[i++];
                if (c == '"') return sb.ToString();
                if (c != '\\') { sb.Append(c); continue; }
                c = s[i++];
                switch (c)
                {
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        sb.Append((char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber));
                        i += 4;
                        break;
                    default: sb.Append(c); break;
                }
            }
        }
    }
}
