/*
 * Holds commodity DTOs keyed by commodity key, serialized with protobuf-net as member 1, and
 * answers lookups by key or by category. A null dictionary counts as empty for Count and for
 * GetCommodity.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    [ProtoContract]
    public class CommodityManifest<T> where T : CommodityDto
    {
        public CommodityManifest()
        {
        }

        /// <summary>
        /// Keeps the caller's dictionary itself rather than a copy, so later changes to it show
        /// through here.
        /// </summary>
        public CommodityManifest(Dictionary<string, T> commodities)
        {
            AllCommodities = commodities;
        }

        public CommodityManifest(CommodityManifestResponse<T> response)
        {
            // Copies the response's entries into a new dictionary that the manifest owns.
            AllCommodities = new Dictionary<string, T>(response.AllCommodities);
        }

        [ProtoMember(1)]
        public Dictionary<string, T> AllCommodities { get; set; }

        public string GetCategoryKey(string commodityKey)
        {
            var commodity = GetCommodity(commodityKey);
            return commodity == null ? null : commodity.CategoryKey;
        }

        /// <summary>
        /// Returns null when the dictionary is null or the key is missing; a null key makes
        /// TryGetValue throw.
        /// </summary>
        public T GetCommodity(string commodityKey)
        {
            T commodity = null;
            if (AllCommodities != null)
                AllCommodities.TryGetValue(commodityKey, out commodity);

            return commodity;
        }

        public int Count { get { return AllCommodities != null ? AllCommodities.Count : 0; } }

        public IEnumerable<T> GetCommoditiesByCategory(string categoryKey)
        {
            return AllCommodities.Values.Where(c => c.CategoryKey == categoryKey);
        }
    }
}
