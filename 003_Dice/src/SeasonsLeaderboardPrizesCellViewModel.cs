/*
 * View model for one row of a seasons leaderboard's prize list, which computes its bound text and
 * icon from a single RankRewardModel. SetData stores the row and raises a property change with
 * null arguments, and each property then reads the stored row when it is fetched. TierTitleText
 * and PrizeIcon both find the row's tier index by matching its RankThreshold against the active
 * season's reward list. GetSeasonRewards picks that list from the tournament or DMS season
 * manager, according to the leaderboard view model's SeasonDisplayType. PrizeText joins each
 * reward's quantity with its commodity sprite.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Common.TournamentSeasons;

/// <summary>
/// Cell that shows a row of standings on seasons leaderboard
/// </summary>
public class SeasonsLeaderboardPrizesCellViewModel : ViewModel
{
	private RankRewardModel _standing;

	/// <summary>
	/// Reused on every PrizeText read to avoid allocating a new builder each time.
	/// </summary>
	private StringBuilder _prizeTextBuilder = new StringBuilder();

	public override void SetData(object data)
	{
		// A non-RankRewardModel argument leaves _standing null, so the title shows loading text,
		// the prize text is empty and the icon is the default bronze trophy.
		_standing = data as RankRewardModel;
		this.RaisePropertyChanged(null, null);
	}

	public string TierTitleText
	{
		get
		{
			if (_standing != null)
			{
				SeasonsLeaderboardViewModel service = CommonServiceFactory.GetService<SeasonsLeaderboardViewModel>();
				List<RankRewardModel> seasonRewards = GetSeasonRewards(service.SeasonDisplayType);

				// GetSeasonRewards returns null when no season is active, and the loop depends on
				// NullSafeCount to skip that case.
				for (int i = 0; i < seasonRewards.NullSafeCount(); i++)
				{
					// The first matching threshold wins, so duplicate thresholds resolve to the
					// earliest tier. For percentage tiers the threshold is divided by 100, so 10
					// becomes 0.1 and prints as a whole percent through {0:p0}.
					if (_standing.RankThreshold == seasonRewards[i].RankThreshold)
					{
						//This is the first tier
						if (i == 0)
						{
							return LocalizationManager.GetString("GrandPrize", "Grand Prize",
								"Text shown for first place seasons tournament leaderboard");
						}
						else if (seasonRewards[i].RankMethod == LeaderboardRankMethod.Count)
						{
							//Not the first tier and is determined by rank value
							return string.Format(
								LocalizationManager.GetString("TopRankSeasonsTournament", "Top {0} Prize",
									"Text shown for non first place leaderboard ranks"), seasonRewards[i].RankThreshold);
						}
						else
						{
							//Not first tier, but is determined by win percentage
							return string.Format(
								LocalizationManager.GetString("TopRankPercentSeasonsTournament", "Top {0:p0} Prize",
									"Text shown for top X tournament prize tiers"), (seasonRewards[i].RankThreshold/100f));
						}
					}
				}
			}

			return LocalizationManager.GetString("LoadingLeaderboardEntryName", "Loading...",
				"Shown as the Name text on a leaderboard cell when the cell is still loading from the server");
		}
	}

	private static Color prizeColor = new Color(1, 1, 1, 1f);

	public string PrizeText
	{
		get
		{
			if (_standing == null || _standing.Rewards == null || _standing.Rewards.Count == 0)
			{
				return string.Empty;
			}

			// Clears text left over from the previous read.
			_prizeTextBuilder.Length = 0;
			for (int index = 0; index < _standing.Rewards.Count; index++)
			{
				int prizeAmount = _standing.Rewards[index].Quantity;
				string amount  = IntExtensions.ThousandsFormattedString(prizeAmount);
				_prizeTextBuilder.Append(amount);
				_prizeTextBuilder.Append(CommodityStringHelper.GetColoredSprite(_standing.Rewards[index].CommodityKey, prizeColor, null));

				//If we have more rewards to append, add a separator
				if (index < _standing.Rewards.Count - 1)
				{
					// The separator goes only between items, so two rewards read as amount and
					// sprite, then " + ", then amount and sprite.
					_prizeTextBuilder.Append(" + ");
				}
			}

			return _prizeTextBuilder.ToString();
		}
	}

	public Sprite PrizeIcon
	{
		get
		{
			StaticImages staticService = CommonServiceFactory.GetService<StaticImages>();
			
            if (_standing != null)
            {
                SeasonsLeaderboardViewModel service = CommonServiceFactory.GetService<SeasonsLeaderboardViewModel>();
                List<RankRewardModel> seasonRewards = GetSeasonRewards(service.SeasonDisplayType);

                for (int i = 0; i < seasonRewards.NullSafeCount(); i++)
                {
                    if (_standing.RankThreshold == seasonRewards[i].RankThreshold)
                    {
                        // Index i is the same tier index TierTitleText uses, which keeps the icon
                        // and title in step.
                        return staticService.TournamentLeaderboardPrizeTierSprite(i);
                    }
                }
            }
			return staticService.DefaultBronzeTrophySprite;
        }
    }

    /// <summary>
    /// Returns null when the matching manager has no active season, or when the season type is
    /// neither Tournament nor Dms.
    /// </summary>
    private List<RankRewardModel> GetSeasonRewards(SeasonsLeaderboardViewModel.SeasonType seasonType)
	{
		List<RankRewardModel> seasonRewards = null;

		if (seasonType == SeasonsLeaderboardViewModel.SeasonType.Tournament)
		{
			TournamentSeasonDto tourneySeason = CommonServiceFactory.GetService<TournamentManager>().ActiveSeason;
			if (tourneySeason != null)
			{
				seasonRewards = tourneySeason.Season.RankRewards;
			}
		}
		else if (seasonType == SeasonsLeaderboardViewModel.SeasonType.Dms)
		{
			TorneVik.Dice.Common.DmsSeasonDto dmsSeason = CommonServiceFactory.GetService<DMSSeasonManager>().ActiveSeason;
			if (dmsSeason != null)
			{
				seasonRewards = dmsSeason.Season.RankRewards;
			}
		}
		return seasonRewards;
	}
}
