namespace TorneVik.Common
{
    /// <summary>
    /// Requests a page of a leaderboard among all players.
    /// </summary>
    public class LeaderboardRequest : LeaderboardRequestBase
    {
    }
}
