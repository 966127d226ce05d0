/*
 * Backs a cell for a pending fast-play entry. SetData stores the SitAndGoPlayerModel and starts
 * loading the tier icon, and the properties format tier name, entry count and rank from it on each
 * read. The icon falls back to a built-in default both when the tier has no URL and while the
 * asynchronous load has not yet delivered a sprite.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Common;

public class SeasonsTournamentPendingFastPlayCellViewModel : ViewModel
{
	SitAndGoPlayerModel _fastPlay = null;
	Sprite _fastPlayIcon;

	public SeasonsTournamentPendingFastPlayCellViewModel()
	{
	}

	public override void SetData(object data)
	{
		_fastPlay = data as SitAndGoPlayerModel;
		if (_fastPlay == null)
		{
			return;
		}

		if (_fastPlay.SitAndGoTier == null || _fastPlay.SitAndGoTier.TierIconUrl == null)
		{
			_fastPlayIcon = CommonServiceFactory.GetService<StaticImages>().DefaultFastPlayIconSprite;
		}
		else
		{
			CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_fastPlay.SitAndGoTier.TierIconUrl, texture =>
			{
				// No change notification is raised here, so a view sees the loaded sprite only
				// when it next reads FastPlayIcon.
				_fastPlayIcon = texture;
			});
		}
	
	}

	public Sprite FastPlayIcon
	{
		get
		{
			// Covers the gap before the asynchronous load completes, so the cell never shows an
			// empty icon.
			return _fastPlayIcon == null ? CommonServiceFactory.GetService<StaticImages>().DefaultFastPlayIconSprite : _fastPlayIcon;
		}
	}

	public string Name
	{
		get
		{
			return _fastPlay == null || _fastPlay.SitAndGoTier == null ? LocalizationManager.GetString("PendingFastPlayTitle", "Fast Play Tournament", "Default title shown on the pending fast play tournament cell") : _fastPlay.SitAndGoTier.TierName;
		}
	}

	public string PlayersCompleted
	{
		get
		{
			// Example: 3 entries in a tier of 8 players gives "Players Completed: 3/8" with the
			// default text.
			return _fastPlay != null && _fastPlay.SitAndGoTier != null ?
				string.Format(LocalizationManager.GetString("PendingFastPlayPlayersCompleted", "Players Completed: {0}/{1}", "Players completed text for the fast play pending tournament cell"), _fastPlay.NumEntries, _fastPlay.SitAndGoTier.MaxPlayers) :
				string.Empty;
		}
	}

	public string Standing
	{
		get
		{
			return _fastPlay != null ?
				string.Format(LocalizationManager.GetString("PendingFastPlayStanding", "Standing: {0}", "Standing text for the fast play pending tournament cell"), _fastPlay.Rank) :
				string.Empty;
		}
	}

	public void FastPlayStandings()
	{
		// The trigger is raised before the manager is handed this entry to show its standings.
		RaiseTrigger("FastPlayStandings");
		CommonServiceFactory.GetService<FastPlayManager>().EnterFastPlayStandings(_fastPlay);
	}
}
