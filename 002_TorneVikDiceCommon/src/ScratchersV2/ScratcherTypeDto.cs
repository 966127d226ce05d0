using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common.PrizeBoxes;

namespace TorneVik.Dice.Common.ScratchersV2
{
    /// <summary>
    /// A kind of scratcher: its images, the loot it can hold, the matches needed to win and its
    /// place in the list.
    /// </summary>
    [ProtoContract]
    public class ScratcherTypeDto
    {
        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public List<PrizeBoxLootDto> Loot { get; set; }

        [ProtoMember(4)]
        public string ClosedImage { get; set; }

        [ProtoMember(5)]
        public string OpenedImage { get; set; }

        [ProtoMember(6)]
        public string PluralName { get; set; }

        [ProtoMember(7)]
        public string Description { get; set; }

        [ProtoMember(101)]
        public int MatchCount { get; set; }

        [ProtoMember(102)]
        public int Priority { get; set; }
    }
}
