using TorneVik.Dice.Common;

/// <summary>
/// One page of the stats header: the player's own stats, a rival's, or the two head to head.
/// </summary>
public class StatsHeaderCellViewModel : RentaFen.ViewModel
{
    public enum StatsHeaderCellType
    {
        Me,
        Rival,
        HeadToHead,
        HeadToHeadNamed
    }

    public class StatsHeaderCellViewModelDto
    {
        public PlayerDto playerDto;
        public StatsHeaderCellType cellType;
    }

    private StatsHeaderCellViewModelDto _data;

    public PlayerDto UserData
    {
        get { return _data == null ? null : _data.playerDto; }
    }

    public StatsHeaderCellType CellType
    {
        get { return _data == null ? StatsHeaderCellType.Me : _data.cellType; }
    }

    public override void SetData(object data)
    {
        base.SetData(data);
        _data = data as StatsHeaderCellViewModelDto;
        RaiseAllPropertiesChanged();
    }
}
