/*
 * Sends a property group as its id plus its properties encoded as one JSON string.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace TorneVik.Common
{
    [ProtoContract]
    public class PropertyGroupApiModel
    {
        [ProtoMember(1)]
        public int GroupId { get; set; }
        /// <summary>
        /// Carries no ProtoMember, so it is not serialized; only PropertiesJson is sent.
        /// </summary>
        public Dictionary<string, dynamic> Properties { get; set; }
        [ProtoMember(2)]
        public string PropertiesJson { get; set; }
    }
}
