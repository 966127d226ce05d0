/*
 * Totals for one roll category; an average is TotalPoints / TimesPlayed, valid only when
 * TimesPlayed is nonzero.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class RollCategoryStat
    {
        [ProtoMember(1)]
        public long TimesPlayed { get; set; }

        [ProtoMember(2)]
        public long TotalPoints { get; set; }
    }
}
