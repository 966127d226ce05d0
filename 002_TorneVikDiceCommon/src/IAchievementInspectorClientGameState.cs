namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Marks a client game state that achievement inspection can read.
    /// </summary>
    public interface IAchievementInspectorClientGameState
    {
    }
}
