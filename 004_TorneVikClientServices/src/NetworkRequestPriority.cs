namespace TorneVik.Client.Services
{
    /// <summary>
    /// Alone requests go out at once in their own call; High ones flush the batch queue; the
    /// rest wait in the queue for the next flush.
    /// </summary>
    public enum NetworkRequestPriority
    {
        DontCare,
        Low,
        Normal,
        High,
        Alone,
        Immediate = Alone,
        NORMAL = Normal,
        HIGH = High
    }
}
