/// <summary>
/// A row of a scrolling ranking lobby; LobbyScroller finds the player's row and rows by index.
/// </summary>
public abstract class ScrollableLobbyCellViewModel : RentaFen.ViewModel
{
    public abstract bool IsMe { get; }

    public abstract int Index { get; }
}
