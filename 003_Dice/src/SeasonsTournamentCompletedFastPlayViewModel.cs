/*
 * Backs one completed fast play cell in the seasons list, fed a SitAndGoPlayerModel through
 * SetData. The icon is the default sprite when the tier or its URL is missing. Otherwise it is
 * loaded asynchronously, and "FastPlayIcon" is raised on arrival. The text properties show the
 * tier name, the time since entry, and the score with the rank out of max players.
 * FastPlayStandings fires a trigger and asks the manager to open the standings for this result.
 */
using UnityEngine;
using Dice.Client;
using TorneVik.Common;
using Dice.Client.Modules.Localization;

public class SeasonsTournamentCompletedFastPlayViewModel : global::RentaFen.ViewModel
{
	SitAndGoPlayerModel _fastPlay;
	Sprite _fastPlayIcon;

	public override void SetData (object data)
	{
		// "as" yields null for any other type. SetData then returns early, leaving the icon from
		// earlier data in place.
		_fastPlay = data as SitAndGoPlayerModel;

		if (_fastPlay == null)
			return;
		
		if (_fastPlay.SitAndGoTier == null || _fastPlay.SitAndGoTier.TierIconUrl == null)
			_fastPlayIcon = CommonServiceFactory.GetService<StaticImages> ().DefaultFastPlayIconSprite;
		else
			CommonServiceFactory.GetService<TextureManager> ().GetSpriteAsync (_fastPlay.SitAndGoTier.TierIconUrl, (texture) => 
				{	
					_fastPlayIcon = texture;

					RaisePropertyChanged ("FastPlayIcon", FastPlayIcon);
				});
	}

	public Sprite FastPlayIcon
	{
		// Null until an async load completes, because this property, unlike the confirmation
		// dialog's Icon, has no fallback.
		get{ return _fastPlayIcon; }
	}

	public string Name
	{
		get
		{ 
            if (_fastPlay != null && _fastPlay.SitAndGoTier != null)
            {
                return string.Format(LocalizationManager.GetString("CompletedFastPlayTierName", "{0} Fast Play", "Tier name shown on the completed fast play tournament cell"), _fastPlay.SitAndGoTier.TierName);
            }
            return LocalizationManager.GetString("CompletedFastPlayTitle", "Fast Play Tournament", "Default title shown on the completed fast play tournament cell");
        }
	}

	public string TimeElapsed
	{
		get
		{
			if (_fastPlay != null && _fastPlay.SitAndGoTier != null)
			{
				return _fastPlay.EntryDate.LocalizedTimeSince();
			}
			return string.Empty;
		}

	}

	public string FastPlaySubtitle
	{
		get
        {
            // Example: score 1200, rank 3 and 10 max players give "Score: 1200 Rank: 3/10". The
            // subtitle is empty without a tier.
            return _fastPlay != null && _fastPlay.SitAndGoTier != null ? string.Format(LocalizationManager.GetString("CompletedFastPlaySubtitle", "Score: {0} Rank: {1}/{2}", "Score and rank text for the fast play completed tournament cell"), _fastPlay.Score, _fastPlay.Rank, _fastPlay.SitAndGoTier.MaxPlayers) : string.Empty;
		}
	}

	public void FastPlayStandings()
	{
		RaiseTrigger ("FastPlayStandings");
		CommonServiceFactory.GetService<FastPlayManager>().EnterFastPlayStandings(_fastPlay);
	}
}
