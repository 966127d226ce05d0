/// <summary>
/// Data for one row of a scrolling ranking lobby.
/// </summary>
public abstract class ScrollableLobbyCellModel
{
    public int Index { get; set; }

    public int Score { get; set; }

    /// <summary>
    /// Which side of the row the cell's content is anchored to.
    /// </summary>
    public bool AnchorLeft { get; set; }

    public float CaretPosition { get; set; }
}
