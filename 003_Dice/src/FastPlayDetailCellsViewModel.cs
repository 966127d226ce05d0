/*
 * Backs one row of the fast play details list, built from a single SitAndGoRankReward passed to
 * SetData. The place label depends on RankThreshold and RankMethod. The trophy sprite depends on
 * where the same threshold sits among the current fast play's rank rewards. The commodity text
 * joins every reward in the row, tinting XP-like categories green.
 */
using System;
using System.Linq;
using TorneVik.Client.Services;
using RentaFen;
using TorneVik.Common;
using Dice.Client.Modules.Localization;
using Dice.Client;
using Dice.Client.StatsResponseExtensions;
using UnityEngine;

public class FastPlayDetailCellsViewModel : ViewModel
{

	private SitAndGoRankReward _reward;
	private Color xpColor;
	public override void SetData (object data)
	{
		// A direct cast, so passing an object of another type throws InvalidCastException.
		_reward = (SitAndGoRankReward)data;
		// An opaque green, applied to Achievements, XP and Stars entries in CommodityString.
		xpColor = new Color32 (20, 152, 65, 255);
		RaisePropertyChanged ();
	}

	public string PlaceString
	{
		get
		{
			// Example: threshold 1 gives "Grand Prize:". A Percentage method with threshold 10
			// fills "Top ~% Prize:" with 10. Any other row fills "Top ~ Prize:" with the
			// threshold.
			if (_reward.RankThreshold == 1)
			{
				return LocalizationManager.GetString("FastPlayGrandPrize", "Grand Prize:", "Grand prize on fast play details");
			}

			if (_reward.RankMethod == LeaderboardRankMethod.Percentage)
			{
				return LocalizationManager.GetString("FastPlayPercentagePrize", "Top ~% Prize:", "Percentage based prize on fast play details").LeanFormat(_reward.RankThreshold);
			}
			return LocalizationManager.GetString("FastPlayPrize", "Top ~ Prize:", "Prize on fast play details").LeanFormat(_reward.RankThreshold);
		}
	}

	public Sprite PlaceTrophy
	{
		get 
		{
			SitAndGoTierModel fastPlay = CommonServiceFactory.GetService<FastPlayManager>().CurrentFastPlay;

			if (fastPlay.TierMetadata != null && fastPlay.TierMetadata.RankRewards != null)
			{
				// Returns on the first rank reward whose threshold equals this row's. Index 0 is
				// gold, 1 is silver and 2 is bronze. A later index, or no match at all, falls
				// through to bronze.
				for (int i = 0; i < fastPlay.TierMetadata.RankRewards.Count; i++) 
				{
					if (_reward.RankThreshold == fastPlay.TierMetadata.RankRewards [i].RankThreshold) 
					{
						switch (i) {
						case 0:
							return CommonServiceFactory.GetService<StaticImages> ().DefaultTournamentDeatilGoldSprite;
						case 1:
							return CommonServiceFactory.GetService<StaticImages> ().DefaultTournamentDeatilSilverSprite;
						case 2:
							return CommonServiceFactory.GetService<StaticImages> ().DefaultTournamentDeatilBronzeSprite;
						default:
							break;
						}
					}
				}
			}
			return CommonServiceFactory.GetService<StaticImages> ().DefaultTournamentDeatilBronzeSprite;
		}
	}
	public string CommodityString
	{
		get
		{
			var commodityString = string.Empty;
			for (int i = 0; i < _reward.Rewards.NullSafeCount(); i++)
			{
				// Each entry is the quantity from ThousandsFormattedString followed by the
				// commodity sprite. " + " goes between entries but not after the last.
				var formattedString = _reward.Rewards[i].Quantity.ThousandsFormattedString() + CommodityStringHelper.GetSprite(_reward.Rewards[i].CommodityKey);
				if (_reward.Rewards[i].CategoryKey.Contains("Achievements") || _reward.Rewards[i].CategoryKey.Contains("XP") || _reward.Rewards[i].CategoryKey.Contains("Stars"))
					formattedString = CommodityStringHelper.ColorString(formattedString, xpColor);

				commodityString +=  formattedString;
				if (i+1 != _reward.Rewards.Count)
				{
					commodityString += " + ";
				}
			}
			return commodityString;
		}
	}

	public bool ShowLiftetimeWins
	{
		get
		{
			// Only the grand-prize row, with threshold 1, shows lifetime wins. LifetimeWins reads
			// the "WinFastPlay" stat and gives 0 when the manager has no stats.
			return _reward.RankThreshold == 1;
		}
	}

	public int LifetimeWins
	{
		get
		{
			var stats = CommonServiceFactory.GetService<FastPlayManager>().Stats;

			if (stats != null)
				return stats.GetInt("WinFastPlay");

			return 0;
		}
	}
}
