/*
 * Provides the text for a cell showing one fast-play entry the player has joined: a title from its
 * tier, the player's rank and the entry count. It also has an action that opens that entry's
 * standings through the FastPlayManager.
 */
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;

public class EnteredFastPlayCellViewModel : ViewModel
{
    private SitAndGoPlayerModel _history;

    public EnteredFastPlayCellViewModel()
    {
    }

    public override void SetData(object data)
    {
        // An argument of any other type leaves this null, and every text property then returns
        // null.
        _history = data as SitAndGoPlayerModel;
    }

    public string Title
    {
        get { return (_history == null || _history.SitAndGoTier == null) ? null : _history.SitAndGoTier.TierName; }
    }

    public string Standing
    {
        get
        {
            if (_history == null)
            {
                return null;
            }

            // The rank is formatted as given; for example, rank 2 gives "Standing: 2".
            return string.Format(LocalizationManager.GetString("EnteredFastPlayStanding", "Standing: {0}", "Shown on entred fast play cell"), _history.Rank);
        }
    }

    public string PlayersEntered
    {
        get
        {
            if (_history == null)
            {
                return null;
            }

            if (_history.SitAndGoTier == null)
            {
                return null;
            }

            // With 4 entries in a 6-player tier this reads "Players Completed: 4/6"; with no tier,
            // no count is shown.
            return string.Format(LocalizationManager.GetString("EnteredFastPlayPlayers", "Players Completed: {0}/{1}", "Shown on entered fast play cell"), _history.NumEntries, _history.SitAndGoTier.MaxPlayers);
        }
    }

    public void EnterFastPlayStandings()
    {
        CommonServiceFactory.GetService<FastPlayManager>().EnterFastPlayStandings(_history);
    }
}
