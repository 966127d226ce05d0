/// <summary>
/// Kind of toast shown by the achievement toast view.
/// </summary>
public enum ToastType
{
    NotSet,
    Achievement,
    RankedGameOver,
    Reward
}
