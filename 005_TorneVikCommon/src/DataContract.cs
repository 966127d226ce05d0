/*
 * Declares empty DataContract and DataMember attributes that carry no members or behavior.
 */
using System;

namespace TorneVik.Common
{
    internal class DataContract : Attribute
    {
        public DataContract()
        {
        }
    }

    internal class DataMember : Attribute
    {
        public DataMember()
        {
        }
    }
}
