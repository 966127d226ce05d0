/// <summary>
/// The Dice Duels (ranked play) leaderboard screen, loaded with its scene and pushed from the
/// Dice Duels leaderboard tab.
/// </summary>
public class RankedPlayLeaderboardViewModel : RentaFen.ViewModel
{
}
