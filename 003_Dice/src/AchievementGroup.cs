/// <summary>
/// Awards group named in an achievement's metadata; the awards screens list achievements by it.
/// </summary>
public enum AchievementGroup
{
    unknown,
    DailyAchievement,
    WeeklyChallenge,
    Winning,
    UpperSection,
    LowerSection,
    ThreeKind,
    FourKind,
    AtLeastXPoints,
    ExactlyXPoints,
    BasicMastery,
    TrickPlay,
    Claim,
    Tournament,
    DiceMasterShowdown,
    VanityDice,
    VanityFrames
}
