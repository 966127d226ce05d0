namespace TorneVik.Common
{
    /// <summary>
    /// Requests a page of a leaderboard among the user's buddies.
    /// </summary>
    public class BuddiesLeaderboardRequest : LeaderboardRequestBase
    {
    }
}
