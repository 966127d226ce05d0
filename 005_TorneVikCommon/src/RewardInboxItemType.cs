/*
 * Protobuf enum classifying reward inbox items, with explicit values 0 to 23 followed by members
 * numbered implicitly.
 */
using ProtoBuf;
using System;

namespace TorneVik.Common
{
  [ProtoContract]
  public enum RewardInboxItemType
  {
    [ProtoEnum]
    Unknown = 0,
    [ProtoEnum]
    RegularTournament = 1,
    [ProtoEnum]
    PremiumTournament = 2,
    [ProtoEnum]
    StatCompetition = 3,
    [ProtoEnum]
    CustomerService = 4,
    [ProtoEnum]
    SpecialEvent = 5,
    [ProtoEnum]
    SitAndGo = 6,
    [ProtoEnum]
    CommunityEvent = 7,
    [ProtoEnum]
    RankedPlay = 8,
    [ProtoEnum]
    DoOver = 9,
    [ProtoEnum]
    TeamPrizeLeaderboard = 10,
    [ProtoEnum]
    TournamentSeason = 11,
    [ProtoEnum]
    EndGameReward = 12,
    [ProtoEnum]
    Offerwall = 13,
    [ProtoEnum]
    DmsSeason = 14,
    /// <summary>
    /// Obsolete with the error flag set, so any code that names these three members fails to build,
    /// while the values 15 to 17 stay defined and existing stored records that hold them still map
    /// to a member.
    /// </summary>
    [Obsolete("no longer valid, but necessary because some records exist in dynamo", true)]
    [ProtoEnum]
    RankedPlaySeason = 15,
    [Obsolete("no longer valid, but necessary because some records exist in dynamo", true)]
    [ProtoEnum]
    RankedPlayGamePayout = 16,
    [Obsolete("no longer valid, but necessary because some records exist in dynamo", true)]
    [ProtoEnum]
    RankedPlayTierPrize = 17,
    [ProtoEnum]
    PvPWageringGameEndPayout = 18,
    [ProtoEnum]
    PvPWageringRefund = 19,
    [ProtoEnum]
    ClubLeveledUp = 20,
    [ProtoEnum]
    StorePurchaseTeamBonus = 21,
    [ProtoEnum]
    ClubTierCompleted = 22,
    [ProtoEnum]
    ClubPointsRewardedToUser = 23,
    /// <summary>
    /// Members from Arena onward have no explicit value and no ProtoEnum, so they continue from the
    /// previous value: Arena is 24 and VictoryLap 37. Inserting or reordering a member here shifts
    /// every number after it.
    /// </summary>
    Arena,
    AvatarFrame,
    Commodity,
    Currency,
    Dice,
    FastPlay,
    FtueDice,
    GivenCommodity,
    SNGTierDemotion,
    SNGTierPromotion,
    Tournament,
    TournamentReward,
    TripleReplay,
    VictoryLap
  }
}
