using System;
using System.Collections;

namespace Toolkit
{
    public class StrEx
    {
        /// <summary>
        /// Fills each "&lt;key&gt;" of the template with its value, e.g. "Hi &lt;name&gt;".
        /// </summary>
        public static string make(string template, Hashtable values)
        {
            if (template == null || values == null) return template;
            foreach (DictionaryEntry e in values)
                template = template.Replace("<" + e.Key + ">", Convert.ToString(e.Value));
            return template;
        }
    }
}
