/*
 * Adds display fields for the dice game to CommodityDto, with member numbers 101 to 118. Most of
 * these fields are nullable, so an unset field stays null instead of reading as false or 0.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A commodity with what the dice game shows of it: rarity, frame and the effects drawn
    /// around dice and frames.
    /// </summary>
    [ProtoContract]
    public class DiceCommodityDto : CommodityDto
    {
        /// <summary>
        /// UnknownScratcher is bool?, so it can carry three states: true, false and unset.
        /// </summary>
        [ProtoMember(101)]
        public bool? UnknownScratcher { get; set; }

        [ProtoMember(102)]
        public int? FeaturePriority { get; set; }

        [ProtoMember(103)]
        public int? Rarity { get; set; }

        [ProtoMember(104)]
        public string FrameName { get; set; }

        [ProtoMember(105)]
        public int? FrameLevel { get; set; }

        [ProtoMember(106)]
        public int? StoreRarity { get; set; }

        [ProtoMember(107)]
        public string PluralName { get; set; }

        /// <summary>
        /// HasVFX is its own flag, serialized apart from the VFX color, emission rate and bundle
        /// fields, and nothing here ties them together.
        /// </summary>
        [ProtoMember(108)]
        public bool? HasVFX { get; set; }

        /// <summary>
        /// VFXColor is an int, while the outline and checkmark colors below are strings. The two
        /// forms cannot be swapped for each other.
        /// </summary>
        [ProtoMember(109)]
        public int? VFXColor { get; set; }

        [ProtoMember(110)]
        public int? VFXEmissionRate { get; set; }

        [ProtoMember(111)]
        public bool? HasOutlineColor { get; set; }

        [ProtoMember(112)]
        public bool? HasOutlineImage { get; set; }

        /// <summary>
        /// Nothing in this class ties HasOutlineColor to the top and bottom color strings. Each one
        /// is serialized on its own.
        /// </summary>
        [ProtoMember(113)]
        public string TopOutlineColor { get; set; }

        [ProtoMember(114)]
        public string BottomOutlineColor { get; set; }

        [ProtoMember(115)]
        public string VfxBundleName { get; set; }

        [ProtoMember(116)]
        public int? Value { get; set; }

        [ProtoMember(117)]
        public string CheckmarkColor { get; set; }

        [ProtoMember(118)]
        public string OutlineImageBundleName { get; set; }
    }
}
