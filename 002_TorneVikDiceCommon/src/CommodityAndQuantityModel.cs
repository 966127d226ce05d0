/*
 * Holds one commodity key, a category key and an integer count as a protobuf contract. The
 * ranked-play ante, reward and threshold models in this document embed it, either alone or in
 * arrays.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    public class CommodityAndQuantityModel
    {
        public CommodityAndQuantityModel() {}
        
        /// <summary>
        /// The backing field is hidden from debugger views, so only the tagged property shows when
        /// an instance is inspected.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _commodityKey = default(string);
        /// <summary>
        /// Tags 1 to 3 are the wire field numbers, so renumbering them stops data written under the
        /// old numbers from reading back correctly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1)]
        public string CommodityKey
        {
            get { return _commodityKey; }
            set { _commodityKey = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _categoryKey = default(string);
        [global::ProtoBuf.ProtoMember(2)]
        public string CategoryKey
        {
            get { return _categoryKey; }
            set { _categoryKey = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _quantity = default(int);
        /// <summary>
        /// No range check is made, so zero or negative counts are stored exactly as given.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3)]
        public int Quantity
        {
            get { return _quantity; }
            set { _quantity = value; }
        }
    }
}
