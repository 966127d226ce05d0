/*
 * Formats one fast-play history entry for display, giving null strings while no entry is set; Rank
 * shows finishing place over the tier's maximum players, such as 3/8, and Title uses the tier name
 * as both localization key and fallback text.
 */
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Common;

/// <summary>
/// Represents the data in the tournament history cells.
/// </summary>
public class FastPlayHistoryCellViewModel : ViewModel
{
    SitAndGoPlayerModel _history;

    public override void SetData(object data)
    {
        _history = data as SitAndGoPlayerModel;
    }

    public string Title
    {
        get { return _history == null || _history.SitAndGoTier == null
               ? null
               : LocalizationManager.GetString(_history.SitAndGoTier.TierName, _history.SitAndGoTier.TierName, "Title on fast play history cell"); }
    }

    public string Rank
    {
        get { return _history == null || _history.SitAndGoTier == null
                ? null
                : string.Format("{0}/{1}", _history.Rank, _history.SitAndGoTier.MaxPlayers); }
    }

    public string Date
    {
        get { return _history == null ? null : _history.EntryDate.ToString(); }
    }
}
