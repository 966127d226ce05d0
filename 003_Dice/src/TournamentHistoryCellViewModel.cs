/*
 * Shows one past sit-and-go entry: the tier name, the standing as rank over entry count, and the
 * entry date, all taken from the player model given to SetData. Clicking opens that entry's
 * standings through FastPlayManager.
 */
using UnityEngine;
using System;

using TorneVik.Common;
using Dice.Client.Analytics;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;

public class TournamentHistoryCellViewModel : RentaFen.ViewModel
{
    private SitAndGoPlayerModel _history;

	public TournamentHistoryCellViewModel()
	{
	}

    public override void SetData(object data)
    {
        _history = data as SitAndGoPlayerModel;
    }

    #region Bindings
    public string Title               { get { return _history == null || _history.SitAndGoTier == null ? null : _history.SitAndGoTier.TierName; } }
    public string Standing
    {
        get
        {
            if (_history == null)
            {
                return null;
            }

            // With rank 3 and 8 entries, the fallback text gives "Standing: 3/8".
            return string.Format(LocalizationManager.GetString("TournamentHistoryStanding", "Standing: {0}/{1}", "Shown on tournament history cell"), _history.Rank, _history.NumEntries);
        }
    }

    public DateTime Date
    {
        get
        {
            // Date reads _history without a null check, so SetData must have supplied a
            // SitAndGoPlayerModel first.
            return _history.EntryDate;
        }
    }
    #endregion

    public void OnClickHistoryCell()
    {
        CommonServiceFactory.GetService<FastPlayManager>().EnterFastPlayStandings(_history);        
    }

}
