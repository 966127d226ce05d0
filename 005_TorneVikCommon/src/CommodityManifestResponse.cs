using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Every commodity by key, and the manifest version they belong to.
    /// </summary>
    [ProtoContract]
    public class CommodityManifestResponse<T> where T : CommodityDto
    {
        [ProtoMember(1)]
        public Dictionary<string, T> AllCommodities { get; set; }

        [ProtoMember(2)]
        public string Version { get; set; }
    }
}
