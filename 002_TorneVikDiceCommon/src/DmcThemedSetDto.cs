/*
 * Carries a themed set: its name, an optional start and end date, the inventory adjustment granted
 * on completion and the collectibles it holds.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class DmcThemedSetDto
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public DateTime? StartDate { get; set; }

        [ProtoMember(3)]
        public DateTime? EndDate { get; set; }

        [ProtoMember(4)]
        public InventoryAdjustmentDto CompletionRewards { get; set; }

        [ProtoMember(5)]
        public List<DmcCollectibleDto> Collectibles { get; set; }
    }
}
