/// <summary>
/// Holds a player's win count and master win streak.
/// </summary>
public class Rank
{
    public Rank()
    {
    }
    public int Wins { get; set; }
    public int MasterWinStreak { get; set; }
}
