/*
 * Backs the details screen for the manager's current fast play tier, snapshotted into
 * _fastPlayModel on each enable. Start subscribes to the manager's property changes. A
 * "FastPlayTiers" change while the screen is active and has a model schedules
 * RaiseAllPropertiesChanged through Unity's Invoke after 0.1 seconds. IssueChallenge enters at
 * once when the entry is free or already confirmed. Otherwise it opens the confirmation dialog,
 * whose OK callback sets the confirmed flag and calls IssueChallenge again. EnterTournament then
 * creates the game and clears the flag.
 */
using System;
using System.Collections.Generic;
using TorneVik.Client.Services;
using RentaFen;
using TorneVik.Common;
using Dice.Client.Modules.Localization;
using Dice.Client;

public class FastPlayDetailsViewModel : ViewModel
{
    private FastPlayManager _fpManager;
	private SitAndGoTierModel _fastPlayModel;
	private bool _fastPlayConfirmed;

	protected override void Start ()
	{
		base.Start ();
		//Subscribe to prop changed events here
		_fpManager = CommonServiceFactory.GetService<FastPlayManager> ();

		_fpManager.OnPropertyChanged += (propertyName) =>
		{
			if (propertyName == "FastPlayTiers" && isActiveAndEnabled)
			{
				if (_fastPlayModel != null)
				{
					Invoke ("RaiseAllPropertiesChanged", 0.1f);
				}
			}
		};
	}

	protected override void OnEnable ()
    {
		base.OnEnable ();
		// Unity runs OnEnable before Start, so the manager may not have been fetched yet on the
		// first enable.
		if (_fpManager == null)
		{
			_fpManager = CommonServiceFactory.GetService<FastPlayManager>();
		}
		_fastPlayModel = _fpManager.CurrentFastPlay;
        RaisePropertyChanged();
    }

	void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        CommonServiceFactory.GetService<Views>().FastPlayDetailsView = this;
    }

	public String MaxPlayers
	{
		get
		{
			return string.Format(LocalizationManager.GetString("MaxPlayers", "{0} Players", "Shown on top of fast play details screen"), _fastPlayModel.TierMetadata.MaxPlayers);
		}
	}

    public void IssueChallenge()
    {	
        // Example: the next entry costs 50. The first call opens the dialog. OK runs
        // ConfirmFastPlay, which sets the flag, and the second call enters.
        if (_fastPlayConfirmed || _fastPlayModel.NextEntryCommodityQuantity <= 0)
        {
            EnterTournament();
        }
        else
        {
			// The dialog receives the manager's current tier, while the entry itself uses the
			// snapshot taken in OnEnable.
			FastPlayConfirmViewModel.ShowConfirmDialog(_fpManager.CurrentFastPlay, ConfirmFastPlay);
        }
    }

	public void EnterTournament()
	{
		_fpManager.CreateFastPlayGame(_fastPlayModel.TierMetadata.TierId, _fastPlayModel.NextEntryCommodityQuantity, _fastPlayModel.NextEntryCommodityKey, StartContext.TournamentOpponentSelect);
		// Clearing the flag makes the next paid entry ask for confirmation again.
		_fastPlayConfirmed = false;
	}

	private void ConfirmFastPlay()
	{
		_fastPlayConfirmed = true;
		IssueChallenge();
	}

	public string TournamentName
	{
		get
		{
			if (_fastPlayModel != null && _fastPlayModel.TierMetadata != null && _fastPlayModel.TierMetadata.TierName != null)
			{
				return string.Format(LocalizationManager.GetString("SeasonsTournamentFastPlayName", "{0}", "The title of the fast play tournament cell"), _fastPlayModel.TierMetadata.TierName);
			}
			return LocalizationManager.GetString("NoCurrentTournament", "No Current Tournament", "Displayed in place of tournament name when there is no tournament.");
		}
	}

	public string EnterTournamentText
	{
		get
		{
			// Shows the cost only when rank rewards exist and there is a next-entry commodity key.
			// Otherwise the free-entry text is shown.
			if (!_fastPlayModel.TierMetadata.RankRewards.IsNullOrEmpty() && _fastPlayModel.NextEntryCommodityKey != null)
			{
				return string.Format(LocalizationManager.GetString("EnterCostText", "Enter {0}{1}", "Display cost to enter tournament early."), _fastPlayModel.NextEntryCommodityQuantity, CommodityStringHelper.GetSprite(_fastPlayModel.NextEntryCommodityKey));
			}
			return LocalizationManager.GetString("EnterFreeText", "Enter FREE!", "Enter free String to be used in tournament view when you have a free entrance.");
		}
	}

	public string NumEntries
	{
		get
		{
			return _fastPlayModel.TierMetadata.MaxPlayers.ToString();
		}
	}

	public IEnumerable<SitAndGoRankReward> RewardCells
	{
		get
		{

			// An iterator, so the rank rewards are read when the view enumerates them, in list
			// order.
			foreach (var reward in _fastPlayModel.TierMetadata.RankRewards)
			{
				yield return reward;
			}
		}
	}
}
