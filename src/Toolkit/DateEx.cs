using System;

namespace Toolkit
{
    public class DateEx
    {
        static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Now in Java milliseconds (since 1970 UTC), the unit of the server's times.
        /// </summary>
        public static long newDateLong(bool b = false)
        {
            return toJavaDate(DateTime.Now);
        }

        public static long toJavaDate(DateTime d)
        {
            return (long)(d.ToUniversalTime() - epoch).TotalMilliseconds;
        }

        public static string format(string fmt)
        {
            return DateTime.Now.ToString(fmt);
        }
    }
}
