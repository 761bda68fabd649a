/*
 * Base for the data tables: fread returns the raw blob stored in dataMap under a name, or null.
 */
using System;
using System.Collections;

namespace data
{
    
    public class SystemDataEntity
    {
        public static Hashtable dataMap = new Hashtable();
    
    
        public static byte[] fread(String str)
        {
            return (byte[])dataMap[str];
        }
    
    
    }
    
}
