/*
 * Backs one recommended-game card in the UI. A Create method stores a single source object (a
 * suggested user, a Dice Master tower, a tournament or a sit-and-go tier) and fixes _cardType.
 * Each display property then reads that type and source to produce titles, button text, images,
 * entry costs and up to three prizes. Suggested-user properties check for null and fall back to
 * empty strings or zero, while several tournament, fast-play and tower properties read their
 * source directly and so assume the matching Create method ran. Every value is recomputed on each
 * get.
 */
using System;
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Localization;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class RecommendedGamesCard
{
    /// <summary>
    /// Source fields; each Create method sets one of them and leaves the others as they were.
    /// </summary>
    private SuggestedUser _suggestedUser;
    private ClientTournamentDto _tournament;
    private TowerInfoModel _towerInfo;
    private SitAndGoTierModel _sitAndGoTier;
    /// <summary>
    /// Stays Unknown until a Create method runs, so CardTitle and PlayButtonText return empty
    /// strings for a fresh card.
    /// </summary>
    private RecommendedGamesCardType _cardType = RecommendedGamesCardType.Unknown;
    public RecommendedGamesCard()
    {

    }

    /// <summary>
    /// Card kinds. No Create method here sets LuckyDice, and like Unknown it falls to the default
    /// branch of every switch.
    /// </summary>
    public enum RecommendedGamesCardType
    {
        Unknown,
        MatchOfTheDay,
        FacebookFriends,
        PhantomGames,
        Buddies,
        SmartMatch,
        Dms,
        TournamentDaily,
        TournamentPremium,
        FastPlay,
        LuckyDice
    }

    #region  CardCreation

    /// <summary>
    /// Maps the user's suggestion type to a card kind, with TaglineMatching becoming SmartMatch.
    /// Any type not listed becomes Unknown, but the user is still stored, so the Opponent
    /// properties keep working.
    /// </summary>
    public void CreateCardWithSuggestedUser(SuggestedUser suggestedUser)
    {
        _suggestedUser = suggestedUser;
        switch (_suggestedUser.Type)
        {
            case SuggestedUserType.FBFriends:
                _cardType = RecommendedGamesCardType.FacebookFriends;
                break;
            case SuggestedUserType.Phantom:
                _cardType = RecommendedGamesCardType.PhantomGames;
                break;
            case SuggestedUserType.MatchOfTheDay:
                _cardType = RecommendedGamesCardType.MatchOfTheDay;
                break;
            case SuggestedUserType.Buddies:
                _cardType = RecommendedGamesCardType.Buddies;
                break;
            case SuggestedUserType.TaglineMatching:
                _cardType = RecommendedGamesCardType.SmartMatch;
                break;
            default:
                _cardType = RecommendedGamesCardType.Unknown;
                break;
        }
    }

    /// <summary>
    /// Tower cards keep only the tower info; every DMS detail is derived from it on demand.
    /// </summary>
    public void CreateCardWithTowerInfo(TowerInfoModel towerInfoModel)
    {
        _towerInfo = towerInfoModel;
        _cardType = RecommendedGamesCardType.Dms;
    }
    /// <summary>
    /// Only Daily tournaments map to TournamentDaily; every other TournamentType becomes
    /// TournamentPremium. TournamentMetadata is read at once, so it must be non-null.
    /// </summary>
    public void CreateCardWithTournamentDto(ClientTournamentDto tournament)
    {
        _tournament = tournament;
        if (_tournament.TournamentMetadata.Type == TournamentType.Daily)
        {
            _cardType = RecommendedGamesCardType.TournamentDaily;
        }
        else
        {
            _cardType = RecommendedGamesCardType.TournamentPremium;
        }
    }
    /// <summary>
    /// Fast-play cards keep the tier model; the title, entry cost and prizes are read from it on
    /// demand.
    /// </summary>
    public void CreateCardWithSitAndGoTierModel(SitAndGoTierModel sitAndGoTierModel)
    {
        _sitAndGoTier = sitAndGoTierModel;
        _cardType = RecommendedGamesCardType.FastPlay;
    }
    #endregion

    #region Common

    /// <summary>
    /// Picks the title property for the card kind; both tournament kinds share TournamentTitle, and
    /// SmartMatch uses the promoted-buddy title.
    /// </summary>
    public string CardTitle
    {
        get
        {
            switch (_cardType)
            {
                case RecommendedGamesCardType.TournamentPremium:
                    return TournamentTitle;
                case RecommendedGamesCardType.TournamentDaily:
                    return TournamentTitle;
                case RecommendedGamesCardType.Dms:
                    return DmsTitle;
                case RecommendedGamesCardType.SmartMatch:
                    return PromotedBuddiesTitle;
                case RecommendedGamesCardType.Buddies:
                    return InGameBuddiesTitle;
                case RecommendedGamesCardType.PhantomGames:
                    return PhantomGameTitle;
                case RecommendedGamesCardType.FacebookFriends:
                    return FacebookFriendsTitle;
                case RecommendedGamesCardType.FastPlay:
                    return FastPlayTitle;
                case RecommendedGamesCardType.MatchOfTheDay:
                    return MotdTitle;
                default:
                    return string.Empty;
            }
        }
    }

    public RecommendedGamesCardType Type
    {
        get
        {
            return _cardType;
        }
    }

    public SuggestedUser SuggestedUser
    {
        get
        {
            return _suggestedUser;
        }
    }

    /// <summary>
    /// The suggested-user properties here return an empty string or 0 when no user is stored, so
    /// they can be read on any card kind.
    /// </summary>
    public string OpponentId
    {
        get
        {
            return _suggestedUser != null ? _suggestedUser.Id.ToString() : string.Empty;
        }
    }

    public string OpponentName
    {
        get
        {
            return _suggestedUser != null ? _suggestedUser.Name : string.Empty;
        }
    }

    public string OpponentFirstName
    {
        get
        {
            // Takes the text before the first space, so "First Last" gives "First". An empty name
            // splits into one empty element, so a card without a user yields an empty string.
            string[] names = OpponentName.Split(' ');
            return names[0];
        }
    }

    public int OpponenetLevel
    {
        get
        {
            return _suggestedUser != null ? _suggestedUser.StarLevel : 0;
        }
    }
    /// <summary>
    /// The five suggested-user kinds share one uppercased Play string. Tournament and fast-play
    /// cards delegate to texts that add an entry cost where one applies, and DMS cards use
    /// DmsPlayText.
    /// </summary>
    public string PlayButtonText
    {
        get
        {
            switch (_cardType)
            {
                case RecommendedGamesCardType.MatchOfTheDay:
                case RecommendedGamesCardType.FacebookFriends:
                case RecommendedGamesCardType.PhantomGames:
                case RecommendedGamesCardType.Buddies:
                case RecommendedGamesCardType.SmartMatch:
                    return LocalizationManager.GetString("Play", "Play", "Play button text in recommended games card").ToUpper();
                case RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCardType.TournamentPremium:
                    return TournamentPlayText;
                case RecommendedGamesCardType.FastPlay:
                    return FastPlayPlayText;
                case RecommendedGamesCardType.Dms:
                    return DmsPlayText;
                default:
                    return string.Empty;
            }
        }
    }

    public string LaterButtonText
    {
        get
        {
            return LocalizationManager.GetString("RecommendedGamesCardLater", "Later", "Later button text in recommended games card");
        }
    }

    /// <summary>
    /// DMS cards show the current master's large avatar, and tournament and fast-play cards show
    /// their icon URL. Every other kind, Unknown included, uses the user's large picture or an
    /// empty string.
    /// </summary>
    public string ProfileImagePath
    {
        get
        {
            switch (this.Type)
            {
                case RecommendedGamesCardType.Dms:
                    return CardDiceMaster.AvatarPathLarge;
                case RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCardType.TournamentPremium:
                    return _tournament.TournamentMetadata.IconUrl;
                case RecommendedGamesCardType.FastPlay:
                    return _sitAndGoTier.TierMetadata.TierIconUrl;
                default:
                    return _suggestedUser != null ? _suggestedUser.PictureLarge : string.Empty;
            }
        }
    }

    public bool IsSuggestedUser
    {
        get
        {
            return _suggestedUser != null;
        }
    }

    /// <summary>
    /// Empty when there is no user or no presence data; otherwise the sprite string for the
    /// presence status, which the buddy and Facebook titles place before the name.
    /// </summary>
    public string PresenceIndicator
    {
        get
        {
            return SuggestedUser != null && SuggestedUser.Presence != null ? CommodityStringHelper.GetPresenceSprite(SuggestedUser.Presence.Status) : string.Empty;
        }
    }

    public SitAndGoTierModel SitAndGoTier
    {
        get
        {
            return _sitAndGoTier;
        }
    }
    #endregion

    #region Match of the day

    public string MotdTitle
    {
        get
        {
            return LocalizationManager.GetString("RecommendedGamesCardMatchOfTheDayTitle", "<b>match</b> of the day", "The title of the Match of the Day cell in the main menu");
        }
    }

    /// <summary>
    /// The opponent name is passed with a leading space into the {0} slot.
    /// </summary>
    public string MotdSubtext
    {
        get
        {
            return string.Format(LocalizationManager.GetString("RecommendedGamesCardMatchOfTheDayDescription", "Start a game with <b>{0}</b>", "Recommended Games Card Match of the Day description"),
                " " + OpponentName);
        }
    }

    /// <summary>
    /// Uses only the first incentive: its Quantity followed by a sprite coloured with the named
    /// theme entry, so a quantity of 50 gives "50" and then the commodity's sprite.
    /// Incentives.Length is read directly, so this needs a suggested user with a non-null
    /// Incentives array. An empty array or a null first entry gives an empty string.
    /// </summary>
    public string MotdSubtext2
    {
        get
        {
            var matchOfTheDay = this.SuggestedUser;
            if (matchOfTheDay.Incentives.Length > 0 && matchOfTheDay.Incentives[0] != null)
            {
                return string.Format(LocalizationManager.GetString("MatchOfTheDayRewardLabelv2", "Earn {0} for playing!", "Displays the reward information in the Match of the Day cell"),
                    matchOfTheDay.Incentives[0].Quantity + CommodityStringHelper.GetColoredSprite(matchOfTheDay.Incentives[0].CommodityKey, ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorLightTextOnLightBackgroundContrast").colorValue));
            }
            return string.Empty;
        }
    }

    #endregion

    #region FB Friends
    /// <summary>
    /// A leading space, then the presence sprite, the Facebook sprite and the name, joined without
    /// separators.
    /// </summary>
    public string FacebookFriendsTitle
    {
        get
        {
            return " " + PresenceIndicator + CommodityStringHelper.GetFacebookSprite() + OpponentName;
        }
    }

    public string FacebookFriendsSubtext
    {
        get
        {
            return LocalizationManager.GetString("RecommendedGamesCardFacebookGamesFullContextText", "Start a game with your Facebook Friend!", "Recommended Games Card Facebook Friends FullContext Text");
        }
    }
    #endregion

    #region Phantom Game

    /// <summary>
    /// Built like the Facebook title but without a presence sprite.
    /// </summary>
    public string PhantomGameTitle
    {
        get
        {
            return " " + CommodityStringHelper.GetFacebookSprite() + OpponentName;
        }
    }

    /// <summary>
    /// Fills four slots: the first name, the first incentive's quantity or 0, its coloured sprite
    /// or empty, and the first name again. The NullSafeCount checks cover a missing incentive, but
    /// SuggestedUser is read without a check, so this needs a user.
    /// </summary>
    public string PhantomGameSubtext
    {
        get
        {
            return string.Format(LocalizationManager.GetString("RecommendedGamesCardPhantomGamesFullContextText", "Play with {0} and earn {1} {2} bonus rolls when {3} plays back", "Recommended Games Card PhantomGames FullContext Text"),
                OpponentFirstName,
                SuggestedUser.Incentives.NullSafeCount() > 0 ? SuggestedUser.Incentives[0].Quantity : 0, SuggestedUser.Incentives.NullSafeCount() > 0 ? CommodityStringHelper.GetColoredSprite(SuggestedUser.Incentives[0].CommodityKey, ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorLightTextOnLightBackgroundContrast").colorValue) : string.Empty, OpponentFirstName);
        }
    }

    #endregion

    #region  ingame buddy

    /// <summary>
    /// The buddy and promoted-buddy titles are built the same way: a space, the presence sprite,
    /// then the name.
    /// </summary>
    public string InGameBuddiesTitle
    {
        get
        {
            return " " + PresenceIndicator + OpponentName;
        }
    }

    #endregion

    #region Promoted buddy

    public string PromotedBuddiesTitle
    {
        get
        {
            return " " + PresenceIndicator + OpponentName;
        }
    }

    /// <summary>
    /// Shows "--" when the user, stats or average score is missing; otherwise the nullable's value
    /// as text.
    /// </summary>
    public string PromotedBuddiesAverageScore
    {
        get
        {
            return (SuggestedUser != null && SuggestedUser.Stats != null && SuggestedUser.Stats.AverageScore.HasValue) ? SuggestedUser.Stats.AverageScore.ToString() : "--";
        }
    }

    public string PromotedBuddiesAverageScoreTitle
    {
        get
        {
            return LocalizationManager.GetString("RecommendedGamesCardPromotedBuddiesAvgScore", "Avg Score", "Avg score for promoted buddies in recommended games card");
        }
    }

    public string PromotedBuddiesVanityDiceTitle
    {
        get
        {
            return string.Empty;
        }
    }
    #endregion

    #region Tournament
    /// <summary>
    /// Reads TournamentMetadata without a null check, so it is valid only after
    /// CreateCardWithTournamentDto; the same holds for TournamentId.
    /// </summary>
    public string TournamentTitle
    {
        get
        {
            return _tournament.TournamentMetadata.Name;
        }
    }

    public string TournamentId
    {
        get
        {
            return _tournament.TournamentMetadata.Id;
        }
    }

    public ClientTournamentDto CardTournament
    {
        get
        {
            return _tournament;
        }
    }

    public string TournamentSubtext
    {
        get
        {
            return LocalizationManager.GetString("RecommendedGamesCardTournamentPrizeText", "Grand prizes:", "Description for prizes in recommended games card tournament");
        }
    }

    /// <summary>
    /// False when there is no tournament or no PlayerData, so a card lacking player data shows the
    /// paid entry text.
    /// </summary>
    public bool TournamentFreeEntry
    {
        get
        {
            return _tournament == null || _tournament.PlayerData == null ? false : _tournament.HasFreeEntry();
        }
    }

    /// <summary>
    /// Appends entry costs only when entry is not free. With costs [100 of A, 5 of B], the
    /// uppercased Enter string is followed by " 100&lt;A sprite&gt; 5&lt;B sprite&gt;"; with one
    /// cost only the first is appended. With no cost, a space and EntryCostOne's empty string are
    /// appended.
    /// </summary>
    public string TournamentPlayText
    {
        get
        {
            string enterText = LocalizationManager.GetString("EnterText", "Enter", "Recommended games card enter").ToUpper();
            if (!TournamentFreeEntry)
            {
                if (_tournament.TournamentMetadata.EntryCost.NullSafeCount() > 1)
                {
                    enterText += " " + EntryCostOne + " " + EntryCostTwo;
                }
                else
                {
                    enterText += " " + EntryCostOne;
                }
            }

            return enterText;
        }
    }

    /// <summary>
    /// Quantity and sprite are joined with no space, so 100 becomes "100&lt;sprite&gt;". The result
    /// is empty when there is no tournament, no metadata or no first cost. EntryCostTwo does the
    /// same for the second cost.
    /// </summary>
    public string EntryCostOne
    {
        get
        {
            if (_tournament == null || _tournament.TournamentMetadata == null || _tournament.TournamentMetadata.EntryCost.NullSafeCount() == 0)
            {
                return string.Empty;
            }
            return string.Format("{0}{1}", _tournament.TournamentMetadata.EntryCost[0].Quantity, CommodityStringHelper.GetSprite(_tournament.TournamentMetadata.EntryCost[0].Key));
        }
    }

    public string EntryCostTwo
    {
        get
        {
            if (_tournament == null || _tournament.TournamentMetadata == null || _tournament.TournamentMetadata.EntryCost.NullSafeCount() < 2)
            {
                return string.Empty;
            }
            return string.Format("{0}{1}", _tournament.TournamentMetadata.EntryCost[1].Quantity, CommodityStringHelper.GetSprite(_tournament.TournamentMetadata.EntryCost[1].Key));
        }
    }

    /// <summary>
    /// The three prize slots index the prize list; slots past its end give an empty sprite or 0,
    /// and quantities are cast to int.
    /// </summary>
    public string TournamentPrizeSprite1
    {
        get
        {
            return TournamentGrandPrizes.Count > 0 ? CommodityStringHelper.GetSprite(TournamentGrandPrizes[0].Key) : string.Empty;
        }
    }

    public int TournamentPrizeQuantity1
    {
        get
        {
            return TournamentGrandPrizes.Count > 0 ? (int)TournamentGrandPrizes[0].Quantity : 0;
        }
    }

    public string TournamentPrizeSprite2
    {
        get
        {
            return TournamentGrandPrizes.Count > 1 ? CommodityStringHelper.GetSprite(TournamentGrandPrizes[1].Key) : string.Empty;
        }
    }

    public int TournamentPrizeQuantity2
    {
        get
        {
            return TournamentGrandPrizes.Count > 1 ? (int)TournamentGrandPrizes[1].Quantity : 0;
        }
    }

    public string TournamentPrizeSprite3
    {
        get
        {
            return TournamentGrandPrizes.Count > 2 ? CommodityStringHelper.GetSprite(TournamentGrandPrizes[2].Key) : string.Empty;
        }
    }

    public int TournamentPrizeQuantity3
    {
        get
        {
            return TournamentGrandPrizes.Count > 2 ? (int)TournamentGrandPrizes[2].Quantity : 0;
        }
    }

    /// <summary>
    /// The Rewards of Standings[0] serve as the prize list, and with no standings an empty list
    /// leaves every slot empty. _tournament is read directly, so this needs a tournament card.
    /// </summary>
    private List<TournamentCommodity> TournamentGrandPrizes
    {
        get
        {
            return _tournament.Standings.NullSafeCount() > 0 ? _tournament.Standings[0].Rewards : new List<TournamentCommodity>();
        }
    }

    /// <summary>
    /// Has three outcomes: empty when there is no end time, and the PlayNow string once End is at
    /// or before the approximate server time. Otherwise the remaining span is shown, so an End
    /// 2h30m away passes a 2:30:00 TimeSpan to FriendlyText(0) inside the Ends-in format.
    /// </summary>
    public string TournamentRemainingTimer
    {
        get
        {
            if (_tournament == null || _tournament.TournamentMetadata == null || _tournament.TournamentMetadata.End == null)
            {
                return string.Empty;
            }
            if (_tournament.TournamentMetadata.End <= NetworkService.ApproximateServerTime)
            {
                return LocalizationManager.GetString("PlayNow", null, null);
            }
            var timeSpan = _tournament.TournamentMetadata.End.Value -
                           NetworkService.ApproximateServerTime;
            return string.Format(LocalizationManager.GetString("CellEndTimer", "Ends in: {0}", "Timer shown on event cell"), timeSpan.FriendlyText(0));
        }
    }

    #endregion

    #region FastPlay

    public SitAndGoTierModel CardFastPlayTier
    {
        get
        {
            return _sitAndGoTier;
        }
    }

    /// <summary>
    /// These fast-play getters read _sitAndGoTier and its TierMetadata directly, so they need a
    /// card from CreateCardWithSitAndGoTierModel.
    /// </summary>
    public string FastPlayTitle
    {
        get
        {
            return _sitAndGoTier.TierMetadata.TierName;
        }
    }
    public int FastPlayTierId
    {
        get
        {
            return _sitAndGoTier.TierMetadata.TierId;
        }
    }

    public int FastPlayNextEntryCommodityQuantity
    {
        get
        {
            return _sitAndGoTier.NextEntryCommodityQuantity;
        }
    }

    public string FastPlayNetEntryCommodityKey
    {
        get
        {
            return _sitAndGoTier.NextEntryCommodityKey;
        }
    }

    public string FastPlaySubtext
    {
        get
        {
            return LocalizationManager.GetString("RecommendedGamesCardFastPlayPrizeText", "Grand prizes:", "Description for prizes in recommended games card fastplay");
        }
    }

    /// <summary>
    /// Empty when the tier or its metadata is missing. Unlike tournament costs, quantity and sprite
    /// are separated by a space: a quantity of 20 appends " 20 &lt;sprite&gt;" after the uppercased
    /// Enter string.
    /// </summary>
    public string FastPlayPlayText
    {
        get
        {
            if (_sitAndGoTier == null || _sitAndGoTier.TierMetadata == null)
            {
                return string.Empty;
            }

            string enterText = LocalizationManager.GetString("EnterText", "Enter", "Recommended games card enter").ToUpper();
            if (!FastPlayFreeEntry)
            {
                enterText += " " + _sitAndGoTier.NextEntryCommodityQuantity + " " + CommodityStringHelper.GetSprite(_sitAndGoTier.NextEntryCommodityKey);
            }
            return enterText;
        }
    }

    /// <summary>
    /// Free when there is no tier or the next entry quantity is zero or negative.
    /// </summary>
    public bool FastPlayFreeEntry
    {
        get
        {
            return _sitAndGoTier == null || _sitAndGoTier.NextEntryCommodityQuantity <= 0;
        }
    }

    public string FastPlayPrizeSprite1
    {
        get
        {
            return FastPlayGrandPrizes.Count > 0 ? CommodityStringHelper.GetSprite(FastPlayGrandPrizes[0].CommodityKey) : string.Empty;
        }
    }

    public int FastPlayPrizeQuantity1
    {
        get
        {
            return FastPlayGrandPrizes.Count > 0 ? FastPlayGrandPrizes[0].Quantity : 0;
        }
    }

    public string FastPlayPrizeSprite2
    {
        get
        {
            return FastPlayGrandPrizes.Count > 1 ? CommodityStringHelper.GetSprite(FastPlayGrandPrizes[1].CommodityKey) : string.Empty;
        }
    }

    public int FastPlayPrizeQuantity2
    {
        get
        {
            return FastPlayGrandPrizes.Count > 1 ? FastPlayGrandPrizes[1].Quantity : 0;
        }
    }

    public string FastPlayPrizeSprite3
    {
        get
        {
            return FastPlayGrandPrizes.Count > 2 ? CommodityStringHelper.GetSprite(FastPlayGrandPrizes[2].CommodityKey) : string.Empty;
        }
    }

    public int FastPlayPrizeQuantity3
    {
        get
        {
            return FastPlayGrandPrizes.Count > 2 ? FastPlayGrandPrizes[2].Quantity : 0;
        }
    }

    /// <summary>
    /// The Rewards of the first entry in RankRewards serve as the prize list. With no ranks the
    /// list is empty, so the three slots show empty sprites and 0.
    /// </summary>
    private List<SitAndGoReward> FastPlayGrandPrizes
    {
        get
        {
            return _sitAndGoTier.TierMetadata.RankRewards.NullSafeCount() > 0 ? _sitAndGoTier.TierMetadata.RankRewards[0].Rewards : new List<SitAndGoReward>();
        }
    }

    #endregion

    #region DMS

    public TowerInfoModel CardTower
    {
        get
        {
            return _towerInfo;
        }
    }

    public MasterModel CardDiceMaster
    {
        get
        {
            return this.CardMasterChallenge.Master;
        }
    }
    /// <summary>
    /// Recomputed on each access from the tower status: TierIndex 1 and MasterChallengeIndex 2
    /// select the third challenge of the second tier. CardDiceMaster, DmsTitle, DmsSubtext, the DMS
    /// image and DmsPrizes all go through here, so they need a card from CreateCardWithTowerInfo.
    /// </summary>
    public MasterChallengeModel CardMasterChallenge
    {
        get
        {
            int currentTierIndex = _towerInfo.Status.TierIndex;
            int currentMasterChallengeIndex = _towerInfo.Status.MasterChallengeIndex;
            return _towerInfo.Tower.Tiers[currentTierIndex].MasterChallenges[currentMasterChallengeIndex];
        }
    }


    /// <summary>
    /// DMS cards reuse the Play key and show no entry cost.
    /// </summary>
    public string DmsPlayText
    {
        get
        {
            string enterText = LocalizationManager.GetString("Play", "Play", "Play button text in recommended games card").ToUpper();
            return enterText;
        }
    }
    public string DmsTitle
    {
        get
        {
            return this.CardDiceMaster.Name;
        }
    }
    public string DmsSubtext
    {
        get
        {
            return string.Format(LocalizationManager.GetString("RecommendedGamesCardDmsSubtext", "Beat {0} to win", "Description for prizes in recommended games card dms"), this.CardDiceMaster.Name);
        }
    }

    public string DmsPrizeSprite1
    {
        get
        {
            return DmsPrizes.Count > 0 ? CommodityStringHelper.GetSprite(DmsPrizes[0].CommodityKey) : string.Empty;
        }
    }

    public int DmsPrizeQuantity1
    {
        get
        {
            return DmsPrizes.Count > 0 ? DmsPrizes[0].Quantity : 0;
        }
    }

    public string DmsPrizeSprite2
    {
        get
        {
            return DmsPrizes.Count > 1 ? CommodityStringHelper.GetSprite(DmsPrizes[1].CommodityKey) : string.Empty;
        }
    }

    public int DmsPrizeQuantity2
    {
        get
        {
            return DmsPrizes.Count > 1 ? DmsPrizes[1].Quantity : 0;
        }
    }

    public string DmsPrizeSprite3
    {
        get
        {
            return DmsPrizes.Count > 2 ? CommodityStringHelper.GetSprite(DmsPrizes[2].CommodityKey) : string.Empty;
        }
    }

    public int DmsPrizeQuantity3
    {
        get
        {
            return DmsPrizes.Count > 2 ? DmsPrizes[2].Quantity : 0;
        }
    }

    /// <summary>
    /// Copies the current challenge's Rewards into a fresh List on every access, which provides the
    /// Count and indexer the prize slots use. As a result, each slot getter rebuilds the list.
    /// </summary>
    private List<RewardModel> DmsPrizes
    {
        get
        {
            List<RewardModel> prizes = new List<RewardModel>();
            foreach (var prize in this.CardMasterChallenge.Rewards)
            {
                prizes.Add(prize);
            }
            return prizes;
        }
    }

    #endregion
}
