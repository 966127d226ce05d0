/*
 * Answers a request for one PvP game: the GameDto with its chat messages and message count, bonus
 * roll counters, a projected score, completed achievements and season progress. It also carries
 * what finishing paid out, through community event rewards, incentives, PvP statistics and
 * end-game rewards. Members with nullable or reference types can be left null when there is
 * nothing to send.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A PvP game with its chat, what finishing it paid and the counters the board shows.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class GameGetResponse
    {
        [ProtoMember(1)]
        public GameDto Game { get; set; }

        [ProtoMember(2)]
        public IList<MessageDto> Messages { get; set; }

        [ProtoMember(3)]
        public int GlobalBonusRollCount { get; set; }

        [ProtoMember(4)]
        public int BonusRollCount { get; set; }

        [ProtoMember(5)]
        public int MessageCount { get; set; }

        /// <summary>
        /// Nullable, so a response can say no projection exists rather than sending a score of 0.
        /// </summary>
        [ProtoMember(6)]
        public int? ProjectedScore { get; set; }

        [ProtoMember(7)]
        public string Prompt { get; set; }

        [ProtoMember(8)]
        public IList<AchievementWithProgress> CompletedAchievements { get; set; }

        [ProtoMember(9)]
        public int? SeasonProgress { get; set; }

        [ProtoMember(10)]
        public string SitAndGoNextEntryCommodityKey { get; set; }

        [ProtoMember(11)]
        public int? SitAndGoNextEntryCommodityQuantity { get; set; }

        [ProtoMember(12)]
        public Dictionary<string, List<RewardModel>> CommunityEventsPvPRewards { get; set; }

        [ProtoMember(13)]
        public IncentiveModel[] Incentives { get; set; }

        [ProtoMember(14)]
        public DicePvPStatisticsDocument PvpStatistics { get; set; }

        [ProtoMember(15)]
        public EndGameRewardContext EndGameRewardContext { get; set; }

        [ProtoMember(17)]
        public EndGameRewardsDto EndGameRewards { get; set; }
    }
}
