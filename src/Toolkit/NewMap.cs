using System;
using System.Collections;

namespace Toolkit
{
    public class NewMap : Hashtable
    {
    }
}
