/*
 * Backs the rewards tab of the Dice Duels menu. On start it registers itself as a service, picks
 * its text color and loads the active season; each "SeasonsUpdated" notice from RankedPlayManager
 * reloads the season, the current and next tier-and-level pairs and the season's marquee sprite.
 * The properties turn that season data into rich-text strings, such as tier prize lines, progress
 * counts and countdowns, and all reward lists go through GenerateRewardsString. Countdowns
 * subtract the approximate server time from the season end date at each read, so they change only
 * when a binding reads them again.
 */
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Localization;
using UnityEngine;
using System;

public class DiceDuelsRewardsViewModel : ViewModel
{
    /// <summary>
    /// Each array holds a tier index at [0] and a level index within that tier at [1]; every reader
    /// checks Length == 2 before indexing.
    /// </summary>
    private int[] _tierAndLevel, _nextTierAndLevel;
    /// <summary>
    /// Falls back to white when the color database has no dark-text entry.
    /// </summary>
    private Color _mainTextColor;
    private RankedPlayManager _rankedPlayManager;
    private RankedPlaySeasonModel _activeSeason;
    /// <summary>
    /// Filled asynchronously from the season's background image URL, so it can stay null well after
    /// the season loads.
    /// </summary>
    private Sprite _topMarquee;
    private StaticImages _staticImages;

    protected override void Start()
    {
        // Registered so other code can reach this view model through CommonServiceFactory.
        CommonServiceFactory.Register(this);
        _staticImages = CommonServiceFactory.GetService<StaticImages>();
        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();

        _rankedPlayManager.OnPropertyChanged += GetActiveSeason;

        ColorDatabaseEntry colorDatabaseEntry = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorDarkText");
        _mainTextColor = Color.white;
        if (colorDatabaseEntry != null)
        {
            _mainTextColor = colorDatabaseEntry.colorValue;
        }

        // Called directly with "SeasonsUpdated" so any season already loaded shows at once,
        // without waiting for the next change notice.
        GetActiveSeason("SeasonsUpdated");
    }

    public void GetActiveSeason(string propertyName)
    {
        if (propertyName == "SeasonsUpdated")
        {
            // The season can become null here; the tier arrays then keep their old values, but
            // every reader checks _activeSeason first.
            _activeSeason = _rankedPlayManager.ActiveSeason;
            if (_activeSeason != null)
            {
                // pre-load the background texture
                if (_activeSeason.Season.BackgroundImageUrl != null)
                {
                    // The sprite arrives after the blanket refresh below, so its callback raises
                    // TopMarquee on its own.
                    CommonServiceFactory.GetService<Dice.Client.TextureManager>().GetSpriteAsync(_activeSeason.Season.BackgroundImageUrl, (texture) =>
                    {
                        _topMarquee = texture;
                        RaisePropertyChanged("TopMarquee", TopMarquee);
                    });
                }

                _tierAndLevel = _rankedPlayManager.GetTierAndLevel(_activeSeason);
                _nextTierAndLevel = _rankedPlayManager.GetNextTierAndLevel();
            }

            // Raised even when no season exists, so bindings fall back to their empty or default
            // values.
            RaisePropertyChanged(null, null);
        }
    }

    public string CongratulationsMessage
    {
        get { return CommodityStringHelper.ColorString(LocalizationManager.GetString("CongratulationsMessage", "Congratulations You're Amazing!", "Displayed in the Progress section of the rewards tab under the duce duels info menu when the user is on master tier"), _mainTextColor); }
    }

    public bool IsMasterTierFinished
    {
        // True only at the last level of the last tier; e.g. with 5 tiers whose last has 3 levels,
        // tier 4 level 2 qualifies.
        get { return _activeSeason != null && _tierAndLevel != null && _tierAndLevel.Length == 2 && _tierAndLevel[0] >= _activeSeason.Season.Tiers.Length - 1 && _tierAndLevel[1] >= _activeSeason.Season.Tiers[_tierAndLevel[0]].Levels.Length - 1; }
    }

    public bool ShowSilverTier
    {
        // The Show flags compare the tier index with 1, 2 and 3: tier 0 or 1 shows all three
        // panels, tier 3 shows only emerald and tier 4 shows none.
        get { return _activeSeason != null && _tierAndLevel != null && _tierAndLevel.Length == 2 && _tierAndLevel[0] <= 1; }
    }
    public bool ShowGoldTier
    {
        get { return _activeSeason != null && _tierAndLevel != null && _tierAndLevel.Length == 2 && _tierAndLevel[0] <= 2; }
    }
    public bool ShowEmeraldTier
    {
        get { return _activeSeason != null && _tierAndLevel != null && _tierAndLevel.Length == 2 && _tierAndLevel[0] <= 3; }
    }

    public Sprite RankIcon
    {
        // Without a season, images or a valid pair, the default rank icon is fetched from
        // StaticImages through the factory.
        get { return (_activeSeason != null && _staticImages != null && _tierAndLevel != null && _tierAndLevel.Length == 2) ? _staticImages.GetSeasonIconSprite(_tierAndLevel[0], _tierAndLevel[1]) : CommonServiceFactory.GetService<StaticImages>().DefaultRankIconSprite; }
    }

    public Sprite NextRankIcon
    {
        get { return _rankedPlayManager.GetNextRankImage(); }
    }

    public string CurrentProgressToNextRankString
    {
        // Same "wins/needed" text as the ranked overlay, e.g. "3/5".
        get { return _rankedPlayManager != null ? _rankedPlayManager.WinsThisRank() + "/" + _rankedPlayManager.WinsToProgress() : string.Empty; }
    }

    public float CurrentProgressToNextRank
    {
        // Stays at zero until a season is active; the setter discards any value written to it.
        get { return _rankedPlayManager != null && _activeSeason != null ? _rankedPlayManager.GamesToNextRank : 0; }
        set { }
    }

    public Sprite TopMarquee
    {
        get { return _topMarquee; }
    }

    public string MarqueeSubtitle
    {
        get { return _activeSeason != null ? _activeSeason.Season.BannerSubtitle : string.Empty; }
    }

    public string MarqueeTitle
    {
        get { return _activeSeason != null ? _activeSeason.Season.Name : string.Empty; }
    }

    public string CurrentRankPrizeString
    {
        get
        {
            string rankPrize = string.Empty;
            if (_activeSeason != null && _tierAndLevel != null && _tierAndLevel.Length == 2)
            {
                // Lists the rewards for reaching the player's current tier and level.
                CommodityAndQuantityModel[] rewards = _activeSeason.Season.Tiers[_tierAndLevel[0]].Levels[_tierAndLevel[1]].ThresholdRewards.Rewards;
                rankPrize = GenerateRewardsString(rewards);
            }
            return rankPrize;
        }
    }

    public string NextRankPrizeString
    {
        get
        {
            string rankPrize = string.Empty;
            if (_activeSeason != null && _nextTierAndLevel != null && _nextTierAndLevel.Length == 2)
            {
                // Lists the rewards for the next level, taken from the pair the manager reports as
                // next.
                CommodityAndQuantityModel[] rewards = _activeSeason.Season.Tiers[_nextTierAndLevel[0]].Levels[_nextTierAndLevel[1]].ThresholdRewards.Rewards;
                rankPrize = GenerateRewardsString(rewards);
            }
            return rankPrize;
        }
    }

    public string SilverTierRewardsString
    {
        get
        { 
            string rankPrize = string.Empty;
            if (_activeSeason != null && _nextTierAndLevel != null && _nextTierAndLevel.Length == 2)
            {
                // The tier prize strings all fill the same template: {0} tier name, {1} threshold
                // rewards, {2} total wins to reach the tier, {3} per-win rewards. Silver reads
                // tier index 1, gold 2, emerald 3 and master 4.
                string siverTierString = LocalizationManager.GetString("RankedPrizeSilverTier", "<b>Reach {0} to win {1}</b>\n<color=#2E658AFF>Starts at {2} Total Wins\nEarn up to {3}</color>", "Displayed in the Rank Tier Prizes section of the rewards tab under the duce duels info menu");

                string winsRequiredToReachTier = _activeSeason.Season.Tiers[1].TierThresholdReward.Threshold.Wins.ToString();
                string tierWinRewards = GenerateRewardsString(_activeSeason.Season.Tiers[1].WinRewards);
                string tierName = _activeSeason.Season.Tiers[1].Name;
                string tiereThresholdRewards = GenerateRewardsString(_activeSeason.Season.Tiers[1].TierThresholdReward.Rewards);

                // Any of these strings needs a season with at least as many tiers as the index it
                // reads, and the guard above checks only the next tier-and-level pair.
                rankPrize = string.Format(siverTierString, tierName, tiereThresholdRewards, winsRequiredToReachTier, tierWinRewards);
            }
            return rankPrize;
        }
    }

    public string GoldTierRewardsString
    {
        get
        { 
            string rankPrize = string.Empty;
            if (_activeSeason != null && _nextTierAndLevel != null && _nextTierAndLevel.Length == 2)
            {
                string siverTierString = LocalizationManager.GetString("RankedPrizeSilverTier", "<b>Reach {0} to win {1}</b>\n<color=#2E658AFF>Starts at {2} Total Wins\nEarn up to {3}</color>", "Displayed in the Rank Tier Prizes section of the rewards tab under the duce duels info menu");
                string tierName = _activeSeason.Season.Tiers[2].Name;
                string tiereThresholdRewards = GenerateRewardsString(_activeSeason.Season.Tiers[2].TierThresholdReward.Rewards);
                string winsRequiredToReachTier = _activeSeason.Season.Tiers[2].TierThresholdReward.Threshold.Wins.ToString();
                string tierWinRewards = GenerateRewardsString(_activeSeason.Season.Tiers[2].WinRewards);

                rankPrize = string.Format(siverTierString, tierName, tiereThresholdRewards, winsRequiredToReachTier, tierWinRewards);
            }
            return rankPrize;
        }
    }

    public string EmeraldTierRewardsString
    {
        get
        { 
            string rankPrize = string.Empty;
            if (_activeSeason != null && _nextTierAndLevel != null && _nextTierAndLevel.Length == 2)
            {
                string siverTierString = LocalizationManager.GetString("RankedPrizeSilverTier", "<b>Reach {0} to win {1}</b>\n<color=#2E658AFF>Starts at {2} Total Wins\nEarn up to {3}</color>", "Displayed in the Rank Tier Prizes section of the rewards tab under the duce duels info menu");
                string tierName = _activeSeason.Season.Tiers[3].Name;
                string tiereThresholdRewards = GenerateRewardsString(_activeSeason.Season.Tiers[3].TierThresholdReward.Rewards);
                string winsRequiredToReachTier = _activeSeason.Season.Tiers[3].TierThresholdReward.Threshold.Wins.ToString();
                string tierWinRewards = GenerateRewardsString(_activeSeason.Season.Tiers[3].WinRewards);

                rankPrize = string.Format(siverTierString, tierName, tiereThresholdRewards, winsRequiredToReachTier, tierWinRewards);
            }
            return rankPrize;
        }
    }

    public string MasterTierRewardsString
    {
        get
        { 
            string rankPrize = string.Empty;
            if (_activeSeason != null && _nextTierAndLevel != null && _nextTierAndLevel.Length == 2)
            {
                string siverTierString = LocalizationManager.GetString("RankedPrizeSilverTier", "<b>Reach {0} to win {1}</b>\n<color=#2E658AFF>Starts at {2} Total Wins\nEarn up to {3}</color>", "Displayed in the Rank Tier Prizes section of the rewards tab under the duce duels info menu");
                string tierName = _activeSeason.Season.Tiers[4].Name;
                string tiereThresholdRewards = GenerateRewardsString(_activeSeason.Season.Tiers[4].TierThresholdReward.Rewards);
                string winsRequiredToReachTier = _activeSeason.Season.Tiers[4].TierThresholdReward.Threshold.Wins.ToString();
                string tierWinRewards = GenerateRewardsString(_activeSeason.Season.Tiers[4].WinRewards);
                rankPrize = string.Format(siverTierString, tierName, tiereThresholdRewards, winsRequiredToReachTier, tierWinRewards);
            }
            return rankPrize;
        }
    }

    public string PlayersReachedMasterString
    {
        get
        {
            string generalString = LocalizationManager.GetString("RankedRewardsPlayersReachedMaster", "{0} players have reached Master Tier this season", "Displayed as a header to the final master rewards segment of the rewards screen in the dice duels menu");
            if (_activeSeason != null)
            {
                ColorDatabaseEntry colorDatabaseEntry = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorLightTextOnLightBackgroundContrast");
                // Falls back to green when the contrast color entry is missing.
                Color lightTextOnLightBackgroundColor = Color.green;
                if (colorDatabaseEntry != null)
                {
                    lightTextOnLightBackgroundColor = colorDatabaseEntry.colorValue;
                }
                // Exactly one master uses the singular text, with the count written as the literal
                // "1".
                if (_activeSeason.Community.NumMasters == 1)
                {
                    return string.Format(CommodityStringHelper.ColorString(LocalizationManager.GetString("RankedRewardsOnePlayerReachedMaster", "{0} player have reached Master Tier this season", "Displayed as a header to the final master rewards segment of the rewards screen in the dice duels menu"), _mainTextColor), CommodityStringHelper.ColorString("1", lightTextOnLightBackgroundColor));
                }

                // The template is colored first and the count is then formatted into {0}, so the
                // count keeps its own contrast color inside the main color.
                return string.Format(CommodityStringHelper.ColorString(generalString, _mainTextColor), CommodityStringHelper.ColorString(_activeSeason.Community.NumMasters.ToString(), lightTextOnLightBackgroundColor));
            }

            return string.Empty;
        }
    }

    public string WinsToNextRankString
    {
        get 
        {
            // Empty once the last level of the last tier is reached, since there is no next rank.
            if (IsMasterTierFinished)
                return string.Empty;

            string generalString = LocalizationManager.GetString("RankedRewardsWinsToNextRank", "{0} Wins to Next Rank", "Displayed as a header to the progress segment of the rewards screen in the dice duels menu");
            if (_activeSeason != null && _rankedPlayManager != null)
            {
                // E.g. 5 wins needed with 3 so far leaves 2 and gives "2 Wins to Next Rank"; 1, 0
                // or fewer all take the singular text.
                int winsRemaining = _rankedPlayManager.WinsToProgress() - _rankedPlayManager.WinsThisRank();
                if (winsRemaining <= 1)
                {
                    return LocalizationManager.GetString("RankedRewardsOneWinToNextRank", "1 Win to Next Rank", "Displayed as a header to the progress segment of the rewards screen in the dice duels menu when there is one win remaining");
                }

                return string.Format(generalString, winsRemaining);
            }

            // Without a season or a manager this falls back to the one-win text as well.
            return LocalizationManager.GetString("RankedRewardsOneWinToNextRank", "1 Win to Next Rank", "Displayed as a header to the progress segment of the rewards screen in the dice duels menu when there is one win remaining"); ;
        }
    }

    public string RankedPrizesAvailibleTimeString
    {
        get
        {
            string totalString = LocalizationManager.GetString("RankedRewardedTimeLabel", "Rank Prizes Awarded In: {0}", "Displayed as a header to the Rank Prizes segment of the rewards screen in the dice duels menu");
            if (_activeSeason != null)
            {
                TimeSpan ts = (_activeSeason.Season.EndDate - NetworkService.ApproximateServerTime);
                // Whole days are floored, then the hours part is added; 2 days 5 hours 30 minutes
                // left gives "2d 5h".
                string curTime = Mathf.FloorToInt((float)ts.TotalDays) + "d " + Mathf.FloorToInt((float)ts.Hours) + "h";
                return string.Format(totalString, curTime);
            }

            return totalString;
        }
    }

    public string MarqueeTimeRemainingString
    {
        get
        {
            if(_activeSeason != null)
            {
                TimeSpan ts = (_activeSeason.Season.EndDate - NetworkService.ApproximateServerTime);
                // Same countdown with minutes added, e.g. "2d 5h 30m".
                return Mathf.FloorToInt((float)ts.TotalDays) + "d " + ts.Hours + "h " + ts.Minutes + "m";
            }
            return string.Empty;
        }
    }

    public void StartDiceDuel()
    {
        // Creation is handed to RankedPlayManager, tagged as started from the Dice Duels button.
        _rankedPlayManager.CreateRankedGame(StartContext.DICE_DUELS_BUTTON);
    }

    /// <summary>
    /// Joins the rewards in order with a colored " + " between them, so three rewards give "a + b +
    /// c"; a null or empty array gives an empty string.
    /// </summary>
    private string GenerateRewardsString(CommodityAndQuantityModel[] rewards)
    {
        string rankPrize = string.Empty;
        if (rewards != null)
        {
            for (int i = 0; i < rewards.Length; i++)
            {
                CommodityAndQuantityModel reward = rewards[i];
                // Stars show their quantity in the XP color, falling back to green, followed by
                // the plain sprite.
                if (reward.CommodityKey == "Stars")
                {
                    ColorDatabaseEntry xpQuantity = ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorXpQuantity");
                    Color xpQuantityColor = Color.green;
                    if (xpQuantity != null)
                    {
                        xpQuantityColor = xpQuantity.colorValue;
                    }
                    rankPrize += CommodityStringHelper.ColorString(reward.Quantity.ToString(), xpQuantityColor) + " " + CommodityStringHelper.GetSprite(reward.CommodityKey);
                }
                else if (reward.CommodityKey.Contains("VanityFrame") || reward.CommodityKey.Contains("VF"))
                {
                    // Vanity frames, matched by a key containing "VanityFrame" or "VF", and vanity
                    // dice show only a generic sprite with no quantity.
                    rankPrize += CommodityStringHelper.ColorString(CommodityStringHelper.GetColoredSprite("VanityFrames", _mainTextColor), _mainTextColor);
                }
                else if (reward.CommodityKey.Contains("VanityDice"))
                {
                    rankPrize += CommodityStringHelper.ColorString(CommodityStringHelper.GetColoredSprite("VanityDice", _mainTextColor), _mainTextColor);
                }
                else
                {
                    // Any other commodity shows its quantity and its sprite, tinted with the main
                    // text color.
                    rankPrize += CommodityStringHelper.ColorString(reward.Quantity + " " + CommodityStringHelper.GetColoredSprite(reward.CommodityKey, _mainTextColor), _mainTextColor);
                }
                if(i != rewards.Length - 1)
                {
                    rankPrize += CommodityStringHelper.ColorString(" + " , _mainTextColor);
                }
            }
        }
        return rankPrize;
    }
}
