/*
 * Holds UI art set through Unity's Inspector: sprites, badge title colours and one texture. In
 * Start the component registers itself with CommonServiceFactory so other code can look it up by
 * type. Most public members just return one serialized field. The rest choose an asset from an
 * array or a category: profile pictures by user id or by the first letter of a name, commodity
 * icons by key, achievement icons by group, claimed state and scope, and season, level badge,
 * leaderboard, prize tier and chest images by number. Each lookup handles out-of-range input in
 * its own way (modulo, clamping, a fallback sprite, an error log with a null result, or leaving it
 * to the caller), so those rules are noted at each method.
 */
using UnityEngine;
using TorneVik.Common;

public class StaticImages : MonoBehaviour
{
    #region Level Badges
    /// <summary>
    /// GetBadgeTitleColorForLevel picks one of these five colours using fixed bands of ten levels:
    /// bronze for level 10 and under, up to amethyst for anything above 40.
    /// </summary>
    [SerializeField]
    Color _bronzeBadgeTitleColor;
    [SerializeField]
    Color _silverBadgeTitleColor;
    [SerializeField]
    Color _goldBadgeTitleColor;
    [SerializeField]
    Color _emeraldBadgeTitleColor;
    [SerializeField]
    Color _amethystBadgeTitleColor;
    #endregion

    #region Default Images

    /// <summary>
    /// This is the pool the two GetDefaultProfilePicture overloads index by modulo, and slot 0
    /// doubles as the fallback picture. The initializer only sets the size a new component starts
    /// with. The serialized Inspector array replaces it, so the real count can differ from 12.
    /// </summary>
    [SerializeField]
    Sprite[] _defaultProfilePictureSprite = new Sprite[12];
    [SerializeField]
    Sprite _alternateProfilePictureSprite;
    [SerializeField]
    Sprite _uknownUserGreen;

    [SerializeField]
    Sprite _defaultVanityFrameSprite;

    [SerializeField]
    Sprite _defaultVanityDiceSprite;

    [SerializeField]
    Sprite _defaultRankIconSprite;

    [SerializeField]
    Sprite _diamondsImageSprite;
    [SerializeField]
    Sprite _diamondsImageDarkSprite;

    [SerializeField]
    Sprite _bonusRollsImageSprite;
    [SerializeField]
    Sprite _bonusRollsImageDarkSprite;

    [SerializeField]
    Sprite _defaultBackArrowSprite;

    [SerializeField]
    Sprite _defaultInfoIconSprite;

    [SerializeField]
    Sprite _defaultHeaderBackgroundSprite;

    [SerializeField]
    Sprite _XPBannerSprite;

    [SerializeField]
    Sprite _EventCurrencyClueSprite;
    
    [SerializeField]
    Sprite _AchievementsSprite;

    [SerializeField]
    Sprite _loadingSpinnerSprite;

    [SerializeField]
    Sprite _defaultDieSprite;

    /// <summary>
    /// Handed out whole by DefaultDiceSkinSprite; nothing in this class indexes it.
    /// </summary>
    [SerializeField]
    Sprite[] _defaultDiceSkinSprite;

    #endregion

    /// <summary>
    /// Exposed whole through GameBoardsCellIcons; no lookup here clamps or checks it.
    /// </summary>
    [Header("Gameboards")]
    [SerializeField]
    Sprite[] _gameboardsCellIcons;

    #region DMS Images

    [Header("DMS Images")]
    [SerializeField]
    Sprite _defaultDMSMasterBackgroundSprite;

    [SerializeField]
    Sprite _defaultDMSTierHeaderChevronSprite;

    [SerializeField]
    Sprite _defaultDMSHighestReachedBannerSprite;

    [SerializeField]
    Sprite _defaultDMSWinStreakBannerSprite;

    [SerializeField]
    Sprite _defaultAvatarSlotImageSprite;

    [SerializeField]
    Sprite _defaultAvatarSlotCompletedImageSprite;

    [SerializeField]
    Sprite _defaultChallengeButtonSprite;

    /// <summary>
    /// Read by GetDmsChestSprite, which clamps the rank into this array's bounds, so the last entry
    /// also serves every higher rank.
    /// </summary>
    [SerializeField]
    Sprite[] _dmsChestsSprite;
    #endregion

    #region PVP Stats Images
    [Header("PVP Stats Images")]
    [SerializeField]
    Sprite _pvpBronzeTrophySprite;

    [SerializeField]
    Sprite _pvpSilverTrophySprite;

    [SerializeField]
    Sprite _pvpGoldTrophySprite;
    #endregion

    #region Tournament Images
    [Header("Tournament Images")]
    [SerializeField]
    Sprite _defaultBronzeTrophySprite;

    [SerializeField]
    Sprite _defaultSilverTrophySprite;

    [SerializeField]
    Sprite _defaultGoldTrophySprite;
    [SerializeField]
    Sprite _defaultFastPlayIconSprite;
    [SerializeField]
    Sprite _defaultFastPlayBronzeIconSprite;
    [SerializeField]
    Sprite _defaultFastPlaySilverIconSprite;
    [SerializeField]
    Sprite _defaultFastPlayGoldIconSprite;
    [SerializeField]
    Sprite _defaultTournamentIconSprite;
    [SerializeField]
    Sprite _defaultPremiumTournamentIconSprite;
    [SerializeField]
    Sprite _defaultCustomerServiceIconSprite;

	[SerializeField]
	Sprite _tournamentDetailBronzeSprite;
	[SerializeField]
	Sprite _tournamentDetailSilverSprite;
	[SerializeField]
	Sprite _tournamentDetailGoldSprite;
	    
	/// <summary>
	/// GetSeasonIconSprite returns this for tier 4 and for the level just past the end of tier 3,
	/// so it sits at the top of the season rank ladder.
	/// </summary>
	[SerializeField]
	Sprite _seasonMasterTierIconSprite;

    [Header("Tournament Prize Tier Images")]
    [SerializeField]
    Sprite[] _tournamentPrizeTierSprite = new Sprite[5];

    #endregion

    #region Level Badge Images
    [Header("Level Badge Images")]
    [SerializeField]
    private int NumLevelsPerTier = 10;

    [SerializeField]
    private Sprite[] _levelBadgesIconsSprite = new Sprite[21];
    #endregion

    #region Leaderboard Top Five Rank Images
    [Header("Leaderboard Top Five Rank Images")]
    [SerializeField]
    private Sprite[] _leaderboardTopFiveRankSprite = new Sprite[5];
    #endregion

    #region Season Rank Images
    [Header("Season Rank Images")]
    [SerializeField]
    private Sprite[] _seasonTier0IconsSprite = new Sprite[6];

    [SerializeField]
    private Sprite[] _seasonTier1IconsSprite = new Sprite[6];

    [SerializeField]
    private Sprite[] _seasonTier2IconsSprite = new Sprite[6];

    [SerializeField]
    private Sprite[] _seasonTier3IconsSprite = new Sprite[6];
    #endregion

    #region Achievement Images
    [Header("Achievement Images")]
    [SerializeField]
    Sprite _dailyGoalAchievementSprite;

    [SerializeField]
    Sprite _diceMasterShowdownAchievementSprite;

    [SerializeField]
    Sprite _totalScoreAchievementSprite;

    [SerializeField]
    Sprite _basicMasteryAchievementSprite;

    [SerializeField]
    Sprite _preciseScoreAchievementSprite;

    [SerializeField]
    Sprite _fourOfKindAchievementSprite;

    [SerializeField]
    Sprite _lowerSectionAchievementSprite;

    [SerializeField]
    Sprite _threeOfKindAchievementSprite;

    [SerializeField]
    Sprite _tournamentAchievementSprite;

    [SerializeField]
    Sprite _trickPlayAchievementSprite;

    [SerializeField]
    Sprite _upperSectionAchievementSprite;

    [SerializeField]
    Sprite _winnerAchievementSprite;

    [SerializeField]
    Sprite _weeklyChallengeAchievementSprite;
    #endregion

    #region Claimed Achievement Images
    [Header("Claimed Achievement Images")]
    [SerializeField]
    Sprite _claimedDailyGoalAchievementSprite;

    [SerializeField]
    Sprite _claimedDiceMasterShowdownAchievementSprite;

    [SerializeField]
    Sprite _claimedTotalScoreAchievementSprite;

    [SerializeField]
    Sprite _claimedBasicMasteryAchievementSprite;

    [SerializeField]
    Sprite _claimedPreciseScoreAchievementSprite;

    [SerializeField]
    Sprite _claimedFourOfKindAchievementSprite;

    [SerializeField]
    Sprite _claimedLowerSectionAchievementSprite;

    [SerializeField]
    Sprite _claimedThreeOfKindAchievementSprite;

    [SerializeField]
    Sprite _claimedTournamentAchievementSprite;

    [SerializeField]
    Sprite _claimedTrickPlayAchievementSprite;

    [SerializeField]
    Sprite _claimedUpperSectionAchievementSprite;

    [SerializeField]
    Sprite _claimedWinnerAchievementSprite;

    [SerializeField]
    Sprite _claimedWeeklyChallengeAchievementSprite;
    #endregion

    #region Event Lobby

    [Header("Event Lobby")]
    [SerializeField]
    Sprite _dailyAwardCellIconSprite;

    [SerializeField]
    Sprite _specialEventIconSprite;

    #endregion

    #region Scratchers

    [Header("Scratchers")]
    [SerializeField]
    Sprite _scratcherHowToPlay;

    [SerializeField]
    Sprite _scratcherHowToPlayHighlight;

    /// <summary>
    /// Kept as a Texture2D rather than a Sprite like the other assets, and returned unchanged by
    /// DefaultScratcher.
    /// </summary>
    [SerializeField]
    Texture2D _defaultScratcher;

    #endregion

    private void Start()
    {
        // Start runs once, when the component is first enabled, so the instance is registered only
        // from that point. Code that fetches it earlier, such as another component's Awake in the
        // same scene load, runs before this registration.
        CommonServiceFactory.Register<StaticImages>(this);
    }

    #region Default Profile Pictures

    /// <summary>
    /// Returns slot 0 of the profile picture pool, or null when the serialized array is empty. The
    /// overloads below fall back to this for a negative id or a missing name.
    /// </summary>
    public Sprite DefaultProfilePictureSprite
    {
        get
        {
            if (_defaultProfilePictureSprite.Length > 0)
            {
                return _defaultProfilePictureSprite[0];
            }
            return null;
        }
    }

    /// <summary>
    /// Maps a non-negative id onto the pool with modulo, so each user gets the same picture on
    /// every call. With 12 sprites, id 27 gives 27 % 12 = 3. In C# a negative id would give a
    /// negative remainder and so an invalid index, which is why negative ids go to the fallback
    /// first. The pool must not be empty, because a zero length makes the modulo throw
    /// DivideByZeroException.
    /// </summary>
    public Sprite GetDefaultProfilePicture(int userId)
    {
        if (userId < 0)
        {
            return DefaultProfilePictureSprite;
        }

        int spriteIndex = userId % _defaultProfilePictureSprite.Length;
        return _defaultProfilePictureSprite[spriteIndex];
    }

    /// <summary>
    /// Uses the UTF-16 code of the first character as the number, so every name starting with the
    /// same character gets the same picture, and case matters. With 12 sprites, 'A' (65) gives
    /// index 5 while 'a' (97) gives index 1. A char code is never negative, so no sign check is
    /// needed, unlike the id overload.
    /// </summary>
    public Sprite GetDefaultProfilePicture(string userName)
    {
        if (userName == null || userName.Length == 0)
        {
            return DefaultProfilePictureSprite;
        }

        int spriteIndex = userName[0] % _defaultProfilePictureSprite.Length;
        return _defaultProfilePictureSprite[spriteIndex];
    }

    public Sprite AlternateProfilePictureSprite
    {
        get
        {
            return _alternateProfilePictureSprite;
        }
    }

    public Sprite UnkownUserGreen
    {
        get
        {
            return _uknownUserGreen;
        }
    }

    #endregion

    #region Default Vanity
    public Sprite DefaultVanityFrameSprite
    {
        get
        {
            return _defaultVanityFrameSprite;
        }
    }

    public Sprite DefaultVanityDiceSprite
    {
        get
        {
            return _defaultVanityDiceSprite;
        }
    }
    #endregion

    #region Default Rank
    public Sprite DefaultRankIconSprite
    {
        get
        {
            return _defaultRankIconSprite;
        }
    }
    #endregion

    #region Back Arrow
    public Sprite DefaultBackArrowSprite
    {
        get
        {
            return _defaultBackArrowSprite;
        }
    }
    #endregion

    #region Info Icon
    public Sprite DefaultInfoIconSprite
    {
        get
        {
            return _defaultInfoIconSprite;
        }
    }
    #endregion
    
    #region Diamonds
    public Sprite DiamondsImageSprite
    {
        get
        {
            return _diamondsImageSprite;
        }
    }

    public Sprite DiamondsImageDarkSprite
    {
        get
        {
            return _diamondsImageDarkSprite;
        }
    }
    #endregion

    #region Bonus Rolls
    public Sprite BonusRollsImageSprite
    {
        get
        {
            return _bonusRollsImageSprite;
        }
    }

    public Sprite BonusRollsImageDarkSprite
    {
        get
        {
            return _bonusRollsImageDarkSprite;
        }
    }
    #endregion

    public Sprite XPBannerSprite
    {
        get
        {
            return _XPBannerSprite;
        }
    }

    public Sprite LoadingSpinnerSprite
    {
        get
        {
            return _loadingSpinnerSprite;
        }
    }

    #region Dice Skins
    public Sprite DefaultDieSprite
    {
        get
        {
            return _defaultDieSprite;
        }
    }

    /// <summary>
    /// Returns the array itself, not a copy, so a caller that writes into it changes the sprites
    /// every other caller sees.
    /// </summary>
    public Sprite[] DefaultDiceSkinSprite
    {
        get
        {
            return _defaultDiceSkinSprite;
        }
    }
    #endregion

    /// <summary>
    /// As with DefaultDiceSkinSprite, the live array is returned, and writes through it reach this
    /// component's field.
    /// </summary>
    public Sprite[] GameBoardsCellIcons
    {
        get
        {
            return _gameboardsCellIcons;
        }
    }

    /// <summary>
    /// Vanity keys are matched by substring against the domain values from VanityItemManager, so
    /// any key containing the dice domain gets the generic vanity dice sprite. The dice test runs
    /// first, so a key containing both domains is treated as dice. An unknown key returns null, and
    /// a null key makes the first Contains call throw.
    /// </summary>
    public Sprite CommodityImageSprite(string commodityKey, bool isDark = false)
    {
        if (commodityKey.Contains(VanityItemManager.VanityDiceDomain))
        {
            return DefaultVanityDiceSprite;
        }
        else if (commodityKey.Contains(VanityItemManager.VanityFrameDomain))
        {
            return DefaultVanityFrameSprite;
        }
        else
        {
            // The remaining keys need an exact, case-sensitive match, so "bonusroll" falls to the
            // default and returns null. isDark only matters for BonusRoll and DiamondDice.
            switch (commodityKey)
            {
                case "BonusRoll":
                    if (!isDark)
                    {
                        return BonusRollsImageSprite;
                    }
                    else
                    {
                        return BonusRollsImageDarkSprite;
                    }
                case "DiamondDice":
                    if (!isDark)
                    {
                        return DiamondsImageSprite;
                    }
                    else
                    {
                        return DiamondsImageDarkSprite;
                    }
                // "Stars" reuses the XP banner and ignores isDark.
                case "Stars":
                    return XPBannerSprite;

                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Chooses between two parallel tables, claimed and unclaimed, that list the same groups in the
    /// same order, so a new group needs a case in both switches. Any group without a case gets the
    /// matching winner sprite rather than null.
    /// </summary>
    public Sprite AchievementImageSprite(AchievementGroup group, bool isClaimed, TorneVik.Common.AchievementScope scope)
    {
        // Daily scope overrides the group that was passed in, so every daily achievement shows the
        // daily goal sprite whatever its group.
        if (scope == TorneVik.Common.AchievementScope.Daily)
        {
            group = AchievementGroup.DailyAchievement;
        }
        if (isClaimed)
        {
            switch (group)
            {
                case AchievementGroup.BasicMastery:
                    return _claimedBasicMasteryAchievementSprite;
                case AchievementGroup.DailyAchievement:
                    return _claimedDailyGoalAchievementSprite;
                case AchievementGroup.DiceMasterShowdown:
                    return _claimedDiceMasterShowdownAchievementSprite;
                case AchievementGroup.ExactlyXPoints:
                    return _claimedPreciseScoreAchievementSprite;
                case AchievementGroup.FourKind:
                    return _claimedFourOfKindAchievementSprite;
                case AchievementGroup.LowerSection:
                    return _claimedLowerSectionAchievementSprite;
                case AchievementGroup.ThreeKind:
                    return _claimedThreeOfKindAchievementSprite;
                case AchievementGroup.UpperSection:
                    return _claimedUpperSectionAchievementSprite;
                case AchievementGroup.Winning:
                    return _claimedWinnerAchievementSprite;
                case AchievementGroup.TrickPlay:
                    return _claimedTrickPlayAchievementSprite;
                case AchievementGroup.AtLeastXPoints:
                    return _claimedTotalScoreAchievementSprite;
                case AchievementGroup.WeeklyChallenge:
                    return _claimedWeeklyChallengeAchievementSprite;
                default:
                    return _claimedWinnerAchievementSprite;
            }
        }
        else
        {
            switch (group)
            {
                case AchievementGroup.BasicMastery:
                    return _basicMasteryAchievementSprite;
                case AchievementGroup.DailyAchievement:
                    return _dailyGoalAchievementSprite;
                case AchievementGroup.DiceMasterShowdown:
                    return _diceMasterShowdownAchievementSprite;
                case AchievementGroup.ExactlyXPoints:
                    return _preciseScoreAchievementSprite;
                case AchievementGroup.FourKind:
                    return _fourOfKindAchievementSprite;
                case AchievementGroup.LowerSection:
                    return _lowerSectionAchievementSprite;
                case AchievementGroup.ThreeKind:
                    return _threeOfKindAchievementSprite;
                case AchievementGroup.UpperSection:
                    return _upperSectionAchievementSprite;
                case AchievementGroup.Winning:
                    return _winnerAchievementSprite;
                case AchievementGroup.TrickPlay:
                    return _trickPlayAchievementSprite;
                case AchievementGroup.AtLeastXPoints:
                    return _totalScoreAchievementSprite;
                case AchievementGroup.WeeklyChallenge:
                    return _weeklyChallengeAchievementSprite;
                default:
                    return _winnerAchievementSprite;
            }
        }
    }

    #region SeasonRankImages

    /// <summary>
    /// The tier selects one of the four rank arrays and the level indexes into it. A level one past
    /// the end moves to the first icon of the next tier; from tier 3 that step lands on the master
    /// icon, which tier 4 also returns for any level. With 6-entry arrays: tier 2 level 4 gives
    /// tier 2 entry 4, tier 2 level 6 gives tier 3 entry 0, and tier 2 level 7 falls through to
    /// null, as does any tier below 0 or above 4. The level must not be negative, because a
    /// negative level passes the first length check and the array access throws.
    /// </summary>
    public Sprite GetSeasonIconSprite(int tier, int level)
    {
        switch (tier)
        {
            case 0:
                if (_seasonTier0IconsSprite.Length > level)
                {
                    return _seasonTier0IconsSprite[level];
                }
                else if (level == _seasonTier0IconsSprite.Length)
                {
                    return _seasonTier1IconsSprite[0];
                }
                break;
            case 1:
                if (_seasonTier1IconsSprite.Length > level)
                {
                    return _seasonTier1IconsSprite[level];
                }
                else if (level == _seasonTier0IconsSprite.Length)
                {
                    return _seasonTier2IconsSprite[0];
                }
                break;
            case 2:
                if (_seasonTier2IconsSprite.Length > level)
                {
                    return _seasonTier2IconsSprite[level];
                }
                else if (level == _seasonTier2IconsSprite.Length)
                {
                    return _seasonTier3IconsSprite[0];
                }
                break;
            case 3:
                if (_seasonTier3IconsSprite.Length > level)
                {
                    return _seasonTier3IconsSprite[level];
                }
                else if (level == _seasonTier3IconsSprite.Length)
                {
                    return _seasonMasterTierIconSprite;
                }
                break;
            case 4:
                return _seasonMasterTierIconSprite;
            default:
                break;
        }
        return null;
    }
    #endregion

    #region Leaderboards

    public Sprite DefaultHeaderBackgroundSprite
    {
        get
        {
            return _defaultHeaderBackgroundSprite;
        }
    }
    #endregion

    #region DMS Getters

    public Sprite DefaultDMSMasterBackgroundSprite
    {
        get
        {
            return _defaultDMSMasterBackgroundSprite;
        }
    }

    public Sprite DefaultDMSTierHeaderChevronSprite
    {
        get
        {
            return _defaultDMSTierHeaderChevronSprite;
        }
    }

    public Sprite DefaultDMSHighestReachedBannerSprite
    {
        get
        {
            return _defaultDMSHighestReachedBannerSprite;
        }
    }

    public Sprite DefaultDMSWinStreakBannerSprite
    {
        get
        {
            return _defaultDMSWinStreakBannerSprite;
        }
    }

    public Sprite DefaultAvatarSlotImageSprite
    {
        get
        {
            return _defaultAvatarSlotImageSprite;
        }
    }
    public Sprite DefaultAvatarSlotCompletedImageSprite
    {
        get
        {
            return _defaultAvatarSlotCompletedImageSprite;
        }
    }

    public Sprite DefaultChallengeButtonSprite
    {
        get
        {
            return _defaultChallengeButtonSprite;
        }
    }

    #endregion

    #region PVP Stats Getters

    public Sprite PVPBronzeTrophySprite
    {
        get
        {
            return _pvpBronzeTrophySprite;
        }
    }

    public Sprite PVPSilverTrophySprite
    {
        get
        {
            return _pvpSilverTrophySprite;
        }
    }

    public Sprite PVPGoldTrophySprite
    {
        get
        {
            return _pvpGoldTrophySprite;
        }
    }

    #endregion

    #region Tournaments Getters

    public Sprite DefaultBronzeTrophySprite
    {
        get
        {
            return _defaultBronzeTrophySprite;
        }
    }

    public Sprite DefaultSilverTrophySprite
    {
        get
        {
            return _defaultSilverTrophySprite;
        }
    }

    public Sprite DefaultGoldTrophySprite
    {
        get
        {
            return _defaultGoldTrophySprite;
        }
    }

    public Sprite DefaultFastPlayIconSprite
    {
        get
        {
            return _defaultFastPlayIconSprite;
        }
    }

    public Sprite DefaultFastPlayBronzeIconSprite
    {
        get
        {
            return _defaultFastPlayBronzeIconSprite;
        }
    }

    public Sprite DefaultFastPlaySilverIconSprite
    {
        get
        {
            return _defaultFastPlaySilverIconSprite;
        }
    }
    public Sprite DefaultTournamentDeatilBronzeSprite
    {
        get
        {
            return _tournamentDetailBronzeSprite;
        }
    }

    public Sprite DefaultTournamentDeatilSilverSprite
    {
        get
        {
            return _tournamentDetailSilverSprite;
        }
    }

    public Sprite DefaultTournamentDeatilGoldSprite
    {
        get
        {
            return _tournamentDetailGoldSprite;
        }
    }

    #endregion

    #region Tournament Scratchers Getters
    public Sprite ScratcherHowToPlayHighlight
    {
        get
        {
            return _scratcherHowToPlayHighlight;
        }
    }

    public Sprite ScratcherHowToPlay
    {
        get
        {
            return _scratcherHowToPlay;
        }
    }

    public Texture2D DefaultScratcher
    {
        get
        {
            return _defaultScratcher;
        }
    }

    public Sprite DefaultFastPlayGoldIconSprite
    {
        get
        {
            return _defaultFastPlayGoldIconSprite;
        }
    }

    public Sprite DefaultTournamentIconSprite
    {
        get
        {
            return _defaultTournamentIconSprite;
        }
    }

    public Sprite DefaultPremiumTournamentIconSprite
    {
        get
        {
            return _defaultPremiumTournamentIconSprite;
        }
    }

    public Sprite DefaultCustomerServiceIconSprite
    {
        get
        {
            return _defaultCustomerServiceIconSprite;
        }
    }
    #endregion

    #region Level Badge

    /// <summary>
    /// The result starts at 1, so when the badge array is null or empty the error is logged and
    /// index 1 is still returned. Otherwise integer division buckets the level. With 10 levels per
    /// tier, level 9 gives 0, level 37 gives 3, and level 250 gives 25, which is clamped to 20 for
    /// a 21-slot array. A negative level such as -15 divides to -1 and is clamped up to 0.
    /// </summary>
    public int GetLevelBadgeImageIndexForLevel(int level)
    {
        // error checking
        int num = 1;
        if (_levelBadgesIconsSprite == null || _levelBadgesIconsSprite.Length == 0)
        {
            Debug.LogError("Level badges aren't assigned on StaticImages", this);
        }
        else
        {
            num = level / NumLevelsPerTier;
            num = Mathf.Clamp(num, 0, _levelBadgesIconsSprite.Length - 1);
        }

        return num;
    }

    /// <summary>
    /// Gets its index from GetLevelBadgeImageIndexForLevel, so a given level always maps to the
    /// same slot in both methods. An empty slot is logged but still returned as null, so callers
    /// must handle a null sprite.
    /// </summary>
    public Sprite LevelBadgeImageSprite(int level)
    {
        int spriteIndex = GetLevelBadgeImageIndexForLevel(level);

        Sprite spriteToReturn = _levelBadgesIconsSprite[spriteIndex];
        if (spriteToReturn == null)
        {
            Debug.LogError("Level badge image for index " + spriteIndex + " is missing and should be fixed", this);
        }

        return spriteToReturn;
    }

    /// <summary>
    /// Uses fixed bands of ten with inclusive upper bounds: up to 10 is bronze, 11 to 20 silver, 21
    /// to 30 gold, 31 to 40 emerald, and anything above 40 amethyst. Zero and negative levels get
    /// bronze. These bounds do not read NumLevelsPerTier, so level 10 is bronze here while its
    /// badge index, at 10 levels per tier, is already 1.
    /// </summary>
    public Color GetBadgeTitleColorForLevel(int level)
    {
        if (level <= 10)
        {
            return _bronzeBadgeTitleColor;
        } 
        else if (level <= 20)
        {
            return _silverBadgeTitleColor;
        }
        else if (level <= 30)
        {
            return _goldBadgeTitleColor;
        }
        else if (level <= 40)
        {
            return _emeraldBadgeTitleColor;
        }
        {
            // Reached only when every test above fails, that is, for levels above 40.
            return _amethystBadgeTitleColor;
        }
    }

    #endregion

    #region Leaderboards

    /// <summary>
    /// Rank is 1-based, so rank 1 reads slot 0 and rank 3 reads slot 2. The clamp sends rank 0 and
    /// negative ranks to slot 0 and, with five slots, sends rank 9 to slot 4. A null or empty array
    /// logs an error and returns null; an empty slot is logged but still returned.
    /// </summary>
    public Sprite LeaderboardTopFiveRankSprite(int rank)
    {
        if (_leaderboardTopFiveRankSprite == null || _leaderboardTopFiveRankSprite.Length == 0)
        {
            Debug.LogError("Rank images aren't assigned on StaticImages", this);
            return null;
        }
        
        int spriteIndex = Mathf.Clamp(rank-1, 0, _leaderboardTopFiveRankSprite.Length - 1);

        Sprite spriteToReturn = _leaderboardTopFiveRankSprite[spriteIndex];
        if (spriteToReturn == null)
        {
            Debug.LogError("Rank image for index " + spriteIndex + " is missing and should be fixed", this);
        }

        return spriteToReturn;
    }

    /// <summary>
    /// Unlike the rank lookup above, the tier is a 0-based index used without clamping, so a tier
    /// outside the array throws IndexOutOfRangeException once the empty check has passed. A missing
    /// image in a valid slot is logged and returned as null.
    /// </summary>
    public Sprite TournamentLeaderboardPrizeTierSprite(int tier)
    {
        if (_tournamentPrizeTierSprite == null || _tournamentPrizeTierSprite.Length == 0)
        {
            Debug.LogError("Tournament Prize Tier images aren't assigned on StaticImages", this);
            return null;
        }

        Sprite spriteToReturn = _tournamentPrizeTierSprite[tier];
        if (spriteToReturn == null)
        {
            Debug.LogError("Tournament Prize Tier image for index " + tier + " is missing and should be fixed", this);
        }

        return spriteToReturn;
    }

    #endregion

    #region Achievements

    public Sprite DailyGoalAchievementSprite
    {
        get
        {
            return _dailyGoalAchievementSprite;
        }
    }

    public Sprite DiceMasterShowdownAchievementSprite
    {
        get
        {
            return _diceMasterShowdownAchievementSprite;
        }
    }

    public Sprite TotalScoreAchievementSprite
    {
        get
        {
            return _totalScoreAchievementSprite;
        }
    }

    public Sprite BasicMasteryAchievementSprite
    {
        get
        {
            return _basicMasteryAchievementSprite;
        }
    }

    public Sprite PreciseScoreAchievementSprite
    {
        get
        {
            return _preciseScoreAchievementSprite;
        }
    }

    public Sprite FourOfKindAchievementSprite
    {
        get
        {
            return _fourOfKindAchievementSprite;
        }
    }

    public Sprite LowerSectionAchievementSprite
    {
        get
        {
            return _lowerSectionAchievementSprite;
        }
    }

    public Sprite ThreeOfKindAchievementSprite
    {
        get
        {
            return _threeOfKindAchievementSprite;
        }
    }

    /// <summary>
    /// Reachable only through this getter, because AchievementImageSprite has no case that returns
    /// this sprite; the same holds for ClaimedTournamentAchievementSprite.
    /// </summary>
    public Sprite TournamentAchievementSprite
    {
        get
        {
            return _tournamentAchievementSprite;
        }
    }

    public Sprite TrickPlayAchievementSprite
    {
        get
        {
            return _trickPlayAchievementSprite;
        }
    }

    public Sprite UpperSectionAchievementSprite
    {
        get
        {
            return _upperSectionAchievementSprite;
        }
    }

    public Sprite WinnerAchievementSprite
    {
        get
        {
            return _winnerAchievementSprite;
        }
    }

    #endregion

    #region Claimed Achievements

    public Sprite ClaimedDailyGoalAchievementSprite
    {
        get
        {
            return _claimedDailyGoalAchievementSprite;
        }
    }

    public Sprite ClaimedDiceMasterShowdownAchievementSprite
    {
        get
        {
            return _claimedDiceMasterShowdownAchievementSprite;
        }
    }

    public Sprite ClaimedTotalScoreAchievementSprite
    {
        get
        {
            return _claimedTotalScoreAchievementSprite;
        }
    }

    public Sprite ClaimedBasicMasteryAchievementSprite
    {
        get
        {
            return _claimedBasicMasteryAchievementSprite;
        }
    }

    public Sprite ClaimedPreciseScoreAchievementSprite
    {
        get
        {
            return _claimedPreciseScoreAchievementSprite;
        }
    }

    public Sprite ClaimedFourOfKindAchievementSprite
    {
        get
        {
            return _claimedFourOfKindAchievementSprite;
        }
    }

    public Sprite ClaimedLowerSectionAchievementSprite
    {
        get
        {
            return _claimedLowerSectionAchievementSprite;
        }
    }

    public Sprite ClaimedThreeOfKindAchievementSprite
    {
        get
        {
            return _claimedThreeOfKindAchievementSprite;
        }
    }

    public Sprite ClaimedTournamentAchievementSprite
    {
        get
        {
            return _claimedTournamentAchievementSprite;
        }
    }

    public Sprite ClaimedTrickPlayAchievementSprite
    {
        get
        {
            return _claimedTrickPlayAchievementSprite;
        }
    }

    public Sprite ClaimedUpperSectionAchievementSprite
    {
        get
        {
            return _claimedUpperSectionAchievementSprite;
        }
    }

    public Sprite ClaimedWinnerAchievementSprite
    {
        get
        {
            return _claimedWinnerAchievementSprite;
        }
    }

    #endregion

    #region Event Lobby Getter

    public Sprite DailyAwardCellIconSprite
    {
        get
        {
            return _dailyAwardCellIconSprite;
        }
    }

    public Sprite SpecialEventIconSprite
    {
        get
        {
            return _specialEventIconSprite;
        }
    }

    #endregion

    #region DMS Chests Getter

    /// <summary>
    /// The rank is used directly as a 0-based index and clamped into the array. With four chests,
    /// rank 0 gives slot 0, rank 7 gives slot 3, and a negative rank gives slot 0. Unlike the
    /// leaderboard lookups there is no empty-array check, so the array needs at least one entry.
    /// </summary>
    public Sprite GetDmsChestSprite(int rank)
    {
        return _dmsChestsSprite[Mathf.Clamp(rank, 0, _dmsChestsSprite.Length - 1)];
    }

    #endregion
}
