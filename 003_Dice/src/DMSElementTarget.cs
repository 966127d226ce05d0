/// <summary>
/// Addresses a tier or master cell by index and carries the progress state its animation should
/// play.
/// </summary>
public class DMSElementTarget
{
    public enum State
    {
        NotYetReached,
        Reached,
        Completed,
        AlreadyReached,
        AlreadyCompleted,
        Lost
    }

    public int TargetTierIndex { get; set; }
    public int TargetMasterIndex { get; set; }
    public State CurrentState { get; set; }
}
