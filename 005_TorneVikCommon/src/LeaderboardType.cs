namespace TorneVik.Common
{
    /// <summary>
    /// Whose scores a leaderboard ranks: all players or the user's buddies.
    /// </summary>
    public enum LeaderboardType
    {
        Global,
        Buddy
    }
}
