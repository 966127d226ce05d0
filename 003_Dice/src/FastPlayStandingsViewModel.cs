/*
 * Backs the standings screen for the player's latest fast play result, snapshotted on each enable
 * from the manager's CurrentStandings. Its properties format the tier name, score and rank. They
 * also build prize text from the first and second rank tiers' rewards, flag prize qualification by
 * rank, and pick a trophy sprite. EnterTournament looks for a tier to re-enter: the manager's
 * current fast play, or else a lookup by the standings' tier id. It then uses the same confirm
 * handshake as the details screen: free or confirmed entries go straight to
 * ConfirmEnterTournament; others open the confirmation dialog, whose OK sets the flag and retries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorneVik.Client.Services;
using TorneVik.Common;
using RentaFen;
using UnityEngine;
using Dice.Client;
using Dice.Client.Modules.Localization;

public class FastPlayStandingsViewModel : ViewModel
{
    /// <summary>
    /// Holds the player's standing in a tier, not the tier model itself.
    /// </summary>
    private SitAndGoPlayerModel _fastPlay;
	private bool _fastPlayConfirmed;
	private FastPlayManager _fpManager;

	public string HeaderTitle
	{
		get
		{ 
			return LocalizationManager.GetString ("StandingsHeader", "Standings", "Header for the Standings page");
		}
	}
	protected override void Start ()
	{
		base.Start ();
		// Only EnterTournament uses this cached manager. The other members fetch the service each
		// time.
		_fpManager = CommonServiceFactory.GetService<FastPlayManager> ();
	}

	protected override void OnEnable ()
    {
		base.OnEnable ();
        _fastPlay = CommonServiceFactory.GetService<FastPlayManager>().CurrentStandings;
		RaisePropertyChanged();
    }
   
	public string EventName
	{
		get
		{
			if (_fastPlay == null || _fastPlay.SitAndGoTier.TierName == null)
			{
				return null;
			}
			return string.Format(LocalizationManager.GetString("FastPlayLeaderboardTierName", "Fast Play: {0}", "Tier name shown on the fast play tournament leaderboard"), _fastPlay.SitAndGoTier.TierName);
		}
	}

	public int? Score
	{
		get
		{
			// Gives 0 rather than null when there are no standings.
			return _fastPlay == null ? 0 : (int)_fastPlay.Score;
		}
	}

	public void NavigateBack()
	{
		CommonServiceFactory.GetService<RootViewStack>().Pop();
	}

	public void EnterLeaderboards()
	{
        CommonServiceFactory.GetService<FastPlayManager>().EnterLeaderboards(CommonServiceFactory.GetService<FastPlayManager>().CurrentFastPlay);
	}


    private void OnLoaded()
    {
        CommonServiceFactory.Register(this);
    }

	public string EnterAgainCost
	{
		get
		{
			// Null when the entry cost is zero. Otherwise the thousands-formatted quantity is
			// followed by the commodity sprite.
			if (_fastPlay != null && _fastPlay.SitAndGoTier.EntryCommodityQuantity != 0)
			{
				return GetCommodityString(_fastPlay.SitAndGoTier.EntryCommodityQuantity, _fastPlay.SitAndGoTier.EntryCommodityKey);
			}
			return null;
		}
	}

	public string FastPlayGrandPrizes
	{
		get
		{
			// Joins at most four rewards from the first rank tier. Vanity dice and frames show
			// only their sprite, with no quantity. Example: five rewards give the first four
			// separated by " + ".
			if (_fastPlay == null || _fastPlay.SitAndGoTier == null || _fastPlay.SitAndGoTier.RankRewards[0].Rewards.Count == 0)
			{
				return null;
			}
			var rewardsList = new List<SitAndGoReward>();
			rewardsList.AddRange(_fastPlay.SitAndGoTier.RankRewards[0].Rewards);
			var numRewards = Mathf.Min(rewardsList.Count, 4);
			var prizeText = string.Empty;
			for (int i = 0; i < numRewards; i++)
			{
				if (!rewardsList[i].CommodityCategoryKey.Contains("VanityDice") && !rewardsList[i].CommodityCategoryKey.Contains("VanityFrames"))
				{
					prizeText += rewardsList[i].Quantity.ThousandsFormattedString();
				}
                prizeText += CommodityStringHelper.GetSprite(rewardsList[i].CommodityKey);
				if (i != numRewards - 1)
				{
					prizeText += " + ";
				}
			}
			return prizeText;
		}
	}

	public string PlacePrizes
	{
		get
		{
			string prizeText = null;
			// Same format as the grand prizes, but from the second rank tier. Null unless there
			// are at least two tiers and the second tier has rewards.
			if (_fastPlay != null && _fastPlay.SitAndGoTier != null && _fastPlay.SitAndGoTier.RankRewards != null && _fastPlay.SitAndGoTier.RankRewards.Count > 1 && _fastPlay.SitAndGoTier.RankRewards[1].Rewards.Count > 0)
			{
				var rewardsList = new List<SitAndGoReward>();
				rewardsList.AddRange(_fastPlay.SitAndGoTier.RankRewards[1].Rewards);
				var numRewards = Mathf.Min(rewardsList.Count, 4);
				prizeText = string.Empty;
				for (int i = 0; i < numRewards; i++)
				{
					if (!rewardsList[i].CommodityCategoryKey.Contains("VanityDice") && !rewardsList[i].CommodityCategoryKey.Contains("VanityFrames"))
					{
						prizeText += rewardsList[i].Quantity.ThousandsFormattedString();
					}
                    prizeText += CommodityStringHelper.GetSprite(rewardsList[i].CommodityKey);
					if (i != numRewards - 1)
					{
						prizeText += " + ";
					}
				}
			}
			return prizeText;
		}
	}

	public string Rank
	{
		get
		{
			return _fastPlay == null ? null : LocalizationManager.GetString("RankString", "~ of ~", "Rank shown on standings screen").LeanFormat(_fastPlay.Rank, _fastPlay.NumEntries);
		}
	}

	public bool QualifyForGrandPrize
	{
		get
		{
			// Rank 1 qualifies for the grand prize, and ranks 2 and 3 for a place prize. Both are
			// false without a tier.
			if (_fastPlay != null && _fastPlay.SitAndGoTier != null)
			{
				return _fastPlay.Rank == 1;
			}
			return false;
		}
	}

	public bool QualifyForPlacePrize
	{
		get
		{
			if (_fastPlay != null && _fastPlay.SitAndGoTier != null)
			{
				return _fastPlay.Rank == 2 || _fastPlay.Rank == 3;
			}
			return false;
		}
	}

	public bool QualifyForPrize
	{
		get
		{
			return QualifyForPlacePrize || QualifyForGrandPrize;
		}
	}

	public bool ResultsPending
	{
		get
		{
			// True only when the standings have a tier and the status is InProgress.
			return _fastPlay == null || _fastPlay.SitAndGoTier == null ? false : _fastPlay.Status == SitAndGoStatus.InProgress;
		}
	}

	public Sprite TrophyImage
	{
		get
		{
			if (_fastPlay == null)
			{
				return null;
			}
			// Gold for rank 1, silver for ranks 2 and 3, null for every other rank.
			switch (_fastPlay.Rank)
			{
			case 1 :
				return CommonServiceFactory.GetService<StaticImages>().DefaultGoldTrophySprite;
			case 2 :
			case 3 :
				return CommonServiceFactory.GetService<StaticImages>().DefaultSilverTrophySprite;
			default:
				break;
			}
			return null;
		}
	}

    #region Private Methods
    private string GetCommodityString(int quantity, string categoryKey)
    {
        String text = string.Empty;
		text += quantity.ThousandsFormattedString();
        text += CommodityStringHelper.GetSprite(categoryKey);
        return text;
    }

	public void EnterTournament()
	{
		var fastPlay = _fpManager.CurrentFastPlay;
		// Falls back to the tier named in the standings when the manager has no current fast play.
		if (fastPlay == null && _fastPlay != null && _fastPlay.SitAndGoTier != null)
		{
			fastPlay = _fpManager.GetModelForTierId(_fastPlay.SitAndGoTier.TierId);
		}
		if (fastPlay != null)
		{
			if (_fastPlayConfirmed || fastPlay.NextEntryCommodityQuantity <= 0)
			{
                ConfirmEnterTournament(fastPlay);
			}
			else
			{
				FastPlayConfirmViewModel.ShowConfirmDialog(fastPlay, ConfirmFastPlay);
			}
		}
		else
		{
			Debug.LogWarning("Couldn't find model for tournament to enter");
		}
	}

    public void ConfirmEnterTournament(SitAndGoTierModel model)
    {
        // Uses the FastPlayStandings start context, then clears the flag so the next paid entry is
        // confirmed again.
        CommonServiceFactory.GetService<FastPlayManager>().CreateFastPlayGame(model.TierMetadata.TierId, model.NextEntryCommodityQuantity, model.NextEntryCommodityKey, StartContext.FastPlayStandings);
        _fastPlayConfirmed = false;
    }

    void ConfirmFastPlay()
    {
        _fastPlayConfirmed = true;
        EnterTournament();
    }

    #endregion
}
