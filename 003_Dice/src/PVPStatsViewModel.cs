/*
 * Backs a head-to-head statistics screen between the signed-in user and one opponent, and offers
 * actions that start a game against that opponent or a random rival. Assigning OpponentDto sets
 * OpponentUserId, which fetches PvP stats for the pair at once if the object is active, or flags
 * the fetch for OnEnable if not. The fetch callback stores the response in _pvpStatsData, clears
 * the loading flag, then calls RefreshAllProperties and LoadImages. Nearly every public property
 * is a read-only figure derived from _pvpStatsData that falls back to 0, 0f, false or an empty
 * string while the data or a nested part is null. Opponent sprites are loaded in OnEnable and
 * published through RaisePropertyChanged.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;

/// <summary>
/// Relies on members of PlayerStatsViewModel (_userService, _statsManager, _staticImages,
/// _textureManager, _vanityItemManager, IsLoadingPlayerStats, RaisePropertyChanged,
/// RefreshAllProperties, LoadImages), so changes to that base class reach this one.
/// </summary>
public class PVPStatsViewModel : PlayerStatsViewModel
{
    /// <summary>
    /// Set by the OpponentUserId setter when the object is inactive. OnEnable issues the deferred
    /// fetch and then clears the flag, so an opponent chosen while hidden still gets stats once
    /// shown.
    /// </summary>
    protected bool _refreshStatsNextEnable = false;
    protected bool _allowComplimentDice;
    protected bool _allowComplimentFrame;

    /// <summary>
    /// Last PvP stats response for the user and opponent pair. It stays null until the first fetch
    /// completes, which is why every stat getter below checks it before reading.
    /// </summary>
    protected TorneVik.Dice.Common.DicePvPStatisticsDocument _pvpStatsData;

    protected int _opponentUserId;
    public int OpponentUserId
    {
        get { return _opponentUserId; }
        // Every assignment starts a new fetch, even when the id is unchanged, and a later response
        // overwrites an earlier one in _pvpStatsData.
        set
        {
            _opponentUserId = value;
            // A hidden object only marks the refresh as pending. OnEnable repeats the same request
            // when the object becomes active.
            if (gameObject.activeInHierarchy)
            {

                // Ids are sent as the signed-in user first and the opponent second. The getters
                // read Wins as the player's wins and Losses as the opponent's wins, so the
                // response is taken from the first id's point of view.
                long[] userIds = new long[2] { _userService.User.Id, OpponentUserId };

                // Stays true until the callback runs. If the callback never arrives, the flag is
                // never cleared here.
                IsLoadingPlayerStats = true;
                _statsManager.FetchPvPStats(userIds, false, (pvpStatsGetResponse) =>
                {
                    _pvpStatsData = pvpStatsGetResponse;
                    IsLoadingPlayerStats = false;
                    // Data is stored before RefreshAllProperties runs, so bound views read the new
                    // figures instead of the previous ones.
                    RefreshAllProperties();
                    LoadImages();
                });
            }
            else
            {
                _refreshStatsNextEnable = true;
            }
        }
    }

    protected TorneVik.Dice.Common.PlayerDto _opponentDto;
    public TorneVik.Dice.Common.PlayerDto OpponentDto
    {
        get { return _opponentDto; }
        set
        {
            _opponentDto = value;
            // Reads value.UserId immediately, so a non-null opponent is required. This setter does
            // not reload the opponent sprites; OnEnable does that through LoadOpponentImages.
            OpponentUserId = _opponentDto.UserId;
        }
    }
    protected string _opponentFrameNameShort;
    protected string _opponentFrameNameFull;

    /// <summary>
    /// Written only by LoadOpponentImages, which raises the change event itself because the
    /// property has no setter.
    /// </summary>
    private Sprite _opponentProfilePicture;
    public Sprite OpponentProfilePicture
    { get { return _opponentProfilePicture; } }

    private Sprite _opponentVanityFrame;
    public Sprite OpponentVanityFrame
    {
        get { return _opponentVanityFrame; }
        // A null sprite is replaced by the default frame, so bound views never receive null here
        // once _staticImages is set.
        private set
        {
            if (value == null)
            {
                _opponentVanityFrame = _staticImages.DefaultVanityFrameSprite;
            }
            else
            {
                _opponentVanityFrame = value;
            }

            RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
        }
    }

    /// <summary>
    /// Returns null until _staticImages is resolved in OnEnable. With no opponent it shows the
    /// level 1 badge, which matches the "1" reported by OpponentLevel.
    /// </summary>
    public Sprite OpponentBadgeRank
    {
        get
        {
            if (null != _staticImages)
            {
                if (null == OpponentDto)
                {
                    return _staticImages.LevelBadgeImageSprite(1);
                }
                else
                {
                    return _staticImages.LevelBadgeImageSprite(OpponentDto.Level);
                }
            }
            return null;
        }
    }

    public string OpponentLevel
    {
        get
        {
            if (null == OpponentDto)
            {
                return "1";
            }
            else
            {
                return OpponentDto.Level.ToString();
            }
        }
    }

    private Sprite _opponentVanityDice = null;
    public Sprite OpponentVanityDice
    {
        get { return _opponentVanityDice; }
        // Same fallback rule as OpponentVanityFrame: a null sprite becomes the default die sprite
        // before the change event is raised.
        private set
        {
            if (value == null)
            {
                _opponentVanityDice = _staticImages.DefaultDieSprite;
            }
            else
            {
                _opponentVanityDice = value;
            }

            RaisePropertyChanged("OpponentVanityDice", OpponentVanityDice);
        }
    }

    /// <summary>
    /// Same test as PlayerHasCurrentStreak, so a WinLossStreak of exactly 0 still counts as
    /// defending champion.
    /// </summary>
    public bool PlayerDefendingChamp
    {
        get { return PlayerHasCurrentStreak; }
    }

    /// <summary>
    /// The tier uses the streak's magnitude regardless of sign. A WinLossStreak of -4 gives
    /// PlayerDefendingChampStreak 4 and the gold trophy; 2 or -2 gives silver; 0 or ±1 gives
    /// bronze. With no opponent set, bronze is returned whatever the data holds.
    /// </summary>
    public Sprite DefendingChampTexture
    {
        get
        {
            if (_staticImages == null) return null;
            if (OpponentDto == null) return _staticImages.PVPBronzeTrophySprite;
            
            if (PlayerDefendingChampStreak >= 3)
                return _staticImages.PVPGoldTrophySprite;

            if (PlayerDefendingChampStreak >= 2)
                return _staticImages.PVPSilverTrophySprite;

            return _staticImages.PVPBronzeTrophySprite;
        }
    }

    public int PlayerDefendingChampStreak
    {
        get
        {
            if (_pvpStatsData != null)
            {
                // Absolute value, so a negative streak yields the same count as the positive one.
                return Mathf.Abs(_pvpStatsData.WinLossStreak);
            }
            else
            {
                return 0;
            }
        }
    }

    public string RivalsSince
    {
        get
        {
            if (_pvpStatsData != null)
            {
                // The localized text must keep a {0} placeholder, which receives the date.
                string rivalsSinceText = LocalizationManager.GetString("RivalsSince", "Rivals since {0}", "Header in PVP stats view to know since whent the player and opponent are rivals");
                DateTime since = _pvpStatsData.RivalsSince;
                // Formatted as a short date in the current thread culture, so the text varies by
                // device locale.
                string sinceText = since.ToShortDateString();
                return string.Format(rivalsSinceText, sinceText);
            }
            return string.Empty;
        }
    }

    public int PvpPlayerWins
    {
        get
        {
            if (_pvpStatsData != null)
            {
                return _pvpStatsData.Wins;
            }
            else
            {
                return 0;
            }
        }
    }

    public int OpponentWins
    {
        get
        {
            if (_pvpStatsData != null)
            {
                // The opponent's win count is the player's Losses from the same response.
                return _pvpStatsData.Losses;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Shared failure alert for both play actions. It fires for any failure they detect, not only
    /// for an empty rivals list.
    /// </summary>
    private void DisplayRivalConnectionError()
    {
        DomainEvents.Raise(new AlertEvent
        {
            Title = LocalizationManager.GetString("NoRivalsFoundErrorTitle", "Sorry!", "Shown when no rivals can be found for a player to fight."),
            Message = LocalizationManager.GetString("NoRivalsFoundErrorMessage", "No rivals can be found at this time. Please try again soon.", "Shown when no rivals can be found for a player to fight."),
        });
    }

    /// <summary>
    /// Requires _opponentDto to be set, since its Name is read before any check. The fullscreen
    /// transition and the popup stay up until the CreateGame callback runs, which removes both
    /// before deciding what to show.
    /// </summary>
    public void PlayRivalOpponent()
    {
        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));

        var popup = new IndeterminateOperationPopup();

        CommonServiceFactory.GetService<GamesManager>().CreateGame(_opponentDto.Name, (err, newGame) =>
        {
            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));

            popup.ReleaseReservation();

            // Only a null game leads to the error alert; the err argument is not inspected.
            if (newGame != null)
            {
                // load the PVPGameBoardViewModel
                CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
                {
                    // Populate the PVPGameBoardViewModel with the game to display
                    gameboardView.Game = newGame;

                    // Show the PVPGameBoardViewModel
                    gameboardView.Show();
                });
            }
            else
            {
                DisplayRivalConnectionError();
            }
        }, StartContext.Rivals);
    }

    /// <summary>
    /// Chains two network calls: first the rivals list, then CreateGame for one picked rival. The
    /// transition and the popup are opened once here and closed exactly once, in whichever callback
    /// ends the chain.
    /// </summary>
    public void PlayRandomRivalOpponent()
    {
        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));

        var popup = new IndeterminateOperationPopup(LocalizationManager.GetString("SearchingForRivalsPopup", "Searching for a rival...", "Shown when searching for a rival."));

        // Building the request does not send it. The request is queued at the end of the method,
        // and the callback runs only after the response arrives.
        var request = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>().GetRivals(response =>
        {
            // A transport error or a missing payload ends the flow the same way as finding no
            // rivals: the transition is removed, the popup released and the alert shown.
            if (response.Error != null || response.Data == null)
            {
                DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                popup.ReleaseReservation();
                DisplayRivalConnectionError();
                return;
            }

            var rivals = response.Data.Rivals;

            // When the rivals list counts zero, there is no one to index into, so the flow stops
            // before picking.
            if (rivals.NullSafeCount() == 0)
            {
                DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                popup.ReleaseReservation();

                DisplayRivalConnectionError();
                return;
            }
            else
            {
                // Random.Range with int arguments excludes the upper bound, so with three rivals
                // the index is 0, 1 or 2 and never out of range.
                UserInfo opponent = rivals[UnityEngine.Random.Range(0, rivals.Count)];

                CommonServiceFactory.GetService<GamesManager>().CreateGame(opponent.Name, (err, newGame) =>
                {
                    DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));

                    popup.ReleaseReservation();

                    if (newGame != null)
                    {
                        // load the PVPGameBoardViewModel
                        CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
                        {
                            // Populate the PVPGameBoardViewModel with the game to display
                            gameboardView.Game = newGame;

                            // Show the PVPGameBoardViewModel
                            gameboardView.Show();
                        });
                    }
                    else
                    {
                        DisplayRivalConnectionError();
                    }
                }, StartContext.Rivals);
            }
        });

        // Sends the rivals request. Everything after this point happens in the callback.
        NetworkService.QueueNetworkRequest(request);
    }

    /// <summary>
    /// Player wins as a fraction of games played. For example, 7 wins in 10 games gives 0.7. The
    /// TotalPlayed check avoids dividing by zero.
    /// </summary>
    public float WinsFillPercentage
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.TotalPlayed != 0)
            { return _pvpStatsData.Wins / ((float)_pvpStatsData.TotalPlayed); }
            else
            { return 0f; }
        }
    }

    public int PvpPlayerAverageScore
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.TotalPlayed != 0)
            {
                // Integer division truncates. A TotalScore of 1000 over 3 games gives 333.
                return _pvpStatsData.TotalScore / _pvpStatsData.TotalPlayed;
            }
            else
            {
                return 0;
            }
        }
    }

    public int OpponentAverageScore
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.TotalPlayed != 0)
            {
                // Divides by the same TotalPlayed as the player's average, because both players
                // share every game counted.
                return _pvpStatsData.OpponentTotalScore / _pvpStatsData.TotalPlayed;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Player's share of the two averages combined. Averages of 300 and 200 give 300 / 500 = 0.6;
    /// when both are 0 it returns 0 instead of dividing by zero.
    /// </summary>
    public float AverageScoreFillPercentage
    {
        get
        {
            float total = ((float)PvpPlayerAverageScore) + ((float)OpponentAverageScore);

            if (total != 0f)
            { return ((float)PvpPlayerAverageScore) / total; }
            else
            { return 0f; }
        }
    }

    public int PvpPlayerHighScore
    {
        get
        {
            if (_pvpStatsData != null)
            {
                return _pvpStatsData.HighScore;
            }
            else
            {
                return 0;
            }
        }
    }

    public int OpponentHighestScore
    {
        get
        {
            if (_pvpStatsData != null)
            {
                return _pvpStatsData.OpponentHighScore;
            }
            else
            {
                return 0;
            }
        }
    }

    public float HighestScoreFillPercentage
    {
        get
        {
            // Same share rule as the average bar, applied to high scores. A high score of 250
            // against 150 gives 0.625.
            float total = ((float)PvpPlayerHighScore) + ((float)OpponentHighestScore);

            if (total != 0f)
            { return ((float)PvpPlayerHighScore) / total; }
            else
            { return 0f; }
        }
    }

    /// <summary>
    /// The sign of WinLossStreak tells whose streak it is. Zero or above is reported as the
    /// player's; a negative value is not.
    /// </summary>
    public bool PlayerHasCurrentStreak
    {
        get
        {
            if (_pvpStatsData != null)
            {
                return _pvpStatsData.WinLossStreak >= 0;
            }
            else
            {
                return false;
            }
        }
    }

    public int CurrentStreak
    {
        get
        {
            if (_pvpStatsData != null)
            {
                // Magnitude only. A WinLossStreak of -2 reports 2, and its sign is read through
                // PlayerHasCurrentStreak.
                return Mathf.Abs(_pvpStatsData.WinLossStreak);
            }
            else
            {
                return 0;
            }
        }
    }

    public int CloseGames
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.CloseGames != null && _pvpStatsData.TotalPlayed != 0)
            {
                // Percentage of games in the CloseGames list, floored to a whole number. Three
                // close games out of 8 gives 37.5, reported as 37.
                return Mathf.FloorToInt(((float)_pvpStatsData.CloseGames.Count / (float)_pvpStatsData.TotalPlayed) * 100f);
            }
            else
            {
                return 0;
            }
        }
    }

    public int LifetimeGames
    {
        get
        {
            if (_pvpStatsData != null)
            {
                return _pvpStatsData.TotalPlayed;
            }
            else
            {
                return 0;
            }
        }
    }

    public int HighestCombined
    {
        get
        {
            if (_pvpStatsData != null)
            {
                return _pvpStatsData.HighCombinedScore;
            }
            else
            {
                return 0;
            }
        }
    }

    /// <summary>
    /// Both closest-game scores fall back to 0 when ClosestGame is missing, which makes
    /// ClosesGameFillPercentage return 0.
    /// </summary>
    public int ClosesGamePlayerScore
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.ClosestGame != null)
            {
                return _pvpStatsData.ClosestGame.Score;
            }
            else
            {
                return 0;
            }
        }
    }

    public int ClosesGameOpponentScore
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.ClosestGame != null)
            {
                return _pvpStatsData.ClosestGame.OpponentScore;
            }
            else
            {
                return 0;
            }
        }
    }

    public string ClosestGameDate
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.ClosestGame != null && _pvpStatsData.ClosestGame.CreationDate.HasValue)
            {
                // Uses the default DateTime.ToString for the current culture, so its form differs
                // from the fixed pattern in BiggestBlowoutDate.
                return _pvpStatsData.ClosestGame.CreationDate.Value.ToString();
            }
            else
            {
                return string.Empty;
            }
        }
    }

    public float ClosesGameFillPercentage
    {
        get
        {
            // Player's share of the closest game's combined score. A 120 to 118 game gives 120 /
            // 238, about 0.504.
            float total = ((float)ClosesGamePlayerScore) + ((float)ClosesGameOpponentScore);

            if (total != 0f)
            { return ((float)ClosesGamePlayerScore) / total; }
            else
            { return 0f; }
        }
    }

    public int BiggestBlowoutPlayerScore
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.BiggestBlowout != null)
            {
                return _pvpStatsData.BiggestBlowout.Score;
            }
            else
            {
                return 0;
            }
        }
    }

    public int BiggestBlowoutOpponentScore
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.BiggestBlowout != null)
            {
                return _pvpStatsData.BiggestBlowout.OpponentScore;
            }
            else
            {
                return 0;
            }
        }
    }

    public string BiggestBlowoutDate
    {
        get
        {
            if (_pvpStatsData != null && _pvpStatsData.BiggestBlowout != null && _pvpStatsData.BiggestBlowout.CreationDate != null)
            {
                // The custom pattern gives the full month name, a two-digit day, and the hour on a
                // 12-hour clock with minutes but no AM/PM marker.
                return _pvpStatsData.BiggestBlowout.CreationDate.Value.ToString("MMMM dd, h:mm");
            }
            else
            {
                return string.Empty;
            }
        }
    }

    public float BiggestBlowoutFillPercentage
    {
        get
        {
            // Player's share of the blowout's combined score. A 300 to 100 game gives 0.75; a
            // negative value is possible only if the scores themselves are negative.
            float total = ((float)BiggestBlowoutPlayerScore) + ((float)BiggestBlowoutOpponentScore);

            if (total != 0f)
            { return ((float)BiggestBlowoutPlayerScore) / total; }
            else
            { return 0f; }
        }
    }

    public float PvpPlayerUpperSectionBonus
    {
        get
        {
            // Each link in the chain is null-checked, and the key is tested with ContainsKey so
            // the indexer below cannot throw for an absent entry.
            if ((null != _pvpStatsData) && (null != _pvpStatsData.RollCategories) && (null != _pvpStatsData.RollCategories.Statistics)
                && _pvpStatsData.RollCategories.Statistics.ContainsKey("UpperBonuses")
                && (_pvpStatsData.TotalPlayed != 0))
            {
                // TimesPlayed for the "UpperBonuses" entry divided by games played. For example, 4
                // bonuses over 10 games gives 0.4.
                return ((float)_pvpStatsData.RollCategories.Statistics["UpperBonuses"].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int PvpPlayerUpperSectionBonusPercentage
    {
        get
        {
            float fPercent = this.PvpPlayerUpperSectionBonus * 100f;
            // Floors rather than rounds. A fraction of 0.456 becomes 45.6 and is shown as 45.
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float OpponentUpperSectionBonus
    {
        get
        {
            if ((null != _pvpStatsData) && (null != _pvpStatsData.OpponentRollCategories) && (null != _pvpStatsData.OpponentRollCategories.Statistics)
                && _pvpStatsData.OpponentRollCategories.Statistics.ContainsKey("UpperBonuses")
                && (_pvpStatsData.TotalPlayed != 0))
            {
                // Uses the opponent's category table but the shared TotalPlayed, since both
                // players took part in the same games.
                return ((float)_pvpStatsData.OpponentRollCategories.Statistics["UpperBonuses"].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int OpponentUpperSectionBonusPercentage
    {
        get
        {
            float fPercent = this.OpponentUpperSectionBonus * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float PvpPlayerThreeOfAKind
    {
        get
        {
            // The dictionary key comes from GetRollCategoryStatPctName, so ThreeOfAKind is looked
            // up as "ThreeOfAKindPct".
            if ((null != _pvpStatsData) && (null != _pvpStatsData.RollCategories) && (null != _pvpStatsData.RollCategories.Statistics)
                && _pvpStatsData.RollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.ThreeOfAKind))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                // Builds the same key again for the indexer; the ContainsKey test above guarantees
                // that the entry exists.
                return ((float)_pvpStatsData.RollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.ThreeOfAKind)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int PvpPlayerThreeOfAKindPercentage
    {
        get
        {
            float fPercent = this.PvpPlayerThreeOfAKind * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float OpponentThreeOfAKind
    {
        get
        {
            // Mirrors PvpPlayerThreeOfAKind, but reads OpponentRollCategories.
            if ((null != _pvpStatsData) && (null != _pvpStatsData.OpponentRollCategories) && (null != _pvpStatsData.OpponentRollCategories.Statistics)
                && _pvpStatsData.OpponentRollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.ThreeOfAKind))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.OpponentRollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.ThreeOfAKind)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int OpponentThreeOfAKindPercentage
    {
        get
        {
            float fPercent = this.OpponentThreeOfAKind * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float PvpPlayerFourOfAKind
    {
        get
        {
            // Same pattern with the key "FourOfAKindPct". Each Percentage property below floors
            // its fraction times 100.
            if ((null != _pvpStatsData) && (null != _pvpStatsData.RollCategories) && (null != _pvpStatsData.RollCategories.Statistics)
                && _pvpStatsData.RollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FourOfAKind))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.RollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FourOfAKind)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int PvpPlayerFourOfAKindPercentage
    {
        get
        {
            float fPercent = this.PvpPlayerFourOfAKind * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float OpponentFourOfAKind
    {
        get
        {
            if ((null != _pvpStatsData) && (null != _pvpStatsData.OpponentRollCategories) && (null != _pvpStatsData.OpponentRollCategories.Statistics)
                && _pvpStatsData.OpponentRollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FourOfAKind))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.OpponentRollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FourOfAKind)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int OpponentFourOfAKindPercentage
    {
        get
        {
            float fPercent = this.OpponentFourOfAKind * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float PvpPlayerFullHouse
    {
        get
        {
            // Same pattern with the key "FullHousePct". A missing key yields 0 rather than an
            // exception.
            if ((null != _pvpStatsData) && (null != _pvpStatsData.RollCategories) && (null != _pvpStatsData.RollCategories.Statistics)
                && _pvpStatsData.RollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FullHouse))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.RollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FullHouse)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int PvpPlayerFullHousePercentage
    {
        get
        {
            float fPercent = this.PvpPlayerFullHouse * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float OpponentFullHouse
    {
        get
        {
            if ((null != _pvpStatsData) && (null != _pvpStatsData.OpponentRollCategories) && (null != _pvpStatsData.OpponentRollCategories.Statistics)
                && _pvpStatsData.OpponentRollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FullHouse))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.OpponentRollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FullHouse)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int OpponentFullHousePercentage
    {
        get
        {
            float fPercent = this.OpponentFullHouse * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float PvpPlayerSmallStraight
    {
        get
        {
            // Same pattern with the key "SmallStraightPct".
            if ((null != _pvpStatsData) && (null != _pvpStatsData.RollCategories) && (null != _pvpStatsData.RollCategories.Statistics)
                && _pvpStatsData.RollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.SmallStraight))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.RollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.SmallStraight)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int PvpPlayerSmallStraightPercentage
    {
        get
        {
            float fPercent = this.PvpPlayerSmallStraight * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float OpponentSmallStraight
    {
        get
        {
            if ((null != _pvpStatsData) && (null != _pvpStatsData.OpponentRollCategories) && (null != _pvpStatsData.OpponentRollCategories.Statistics)
                && _pvpStatsData.OpponentRollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.SmallStraight))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.OpponentRollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.SmallStraight)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int OpponentSmallStraightPercentage
    {
        get
        {
            float fPercent = this.OpponentSmallStraight * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float PvpPlayerLargeStraight
    {
        get
        {
            // Same pattern with the key "LargeStraightPct".
            if ((null != _pvpStatsData) && (null != _pvpStatsData.RollCategories) && (null != _pvpStatsData.RollCategories.Statistics)
                && _pvpStatsData.RollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.LargeStraight))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.RollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.LargeStraight)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int PvpPlayerLargeStraightPercentage
    {
        get
        {
            float fPercent = this.PvpPlayerLargeStraight * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float OpponentLargeStraight
    {
        get
        {
            if ((null != _pvpStatsData) && (null != _pvpStatsData.OpponentRollCategories) && (null != _pvpStatsData.OpponentRollCategories.Statistics)
                && _pvpStatsData.OpponentRollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.LargeStraight))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.OpponentRollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.LargeStraight)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int OpponentLargeStraightPercentage
    {
        get
        {
            float fPercent = this.OpponentLargeStraight * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float PvpPlayerFiveOfAKind
    {
        get
        {
            // Same pattern with the key "FiveOfAKindPct".
            if ((null != _pvpStatsData) && (null != _pvpStatsData.RollCategories) && (null != _pvpStatsData.RollCategories.Statistics)
                && _pvpStatsData.RollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FiveOfAKind))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.RollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FiveOfAKind)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int PvpPlayerFiveOfAKindPercentage
    {
        get
        {
            float fPercent = this.PvpPlayerFiveOfAKind * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float OpponentFiveOfAKind
    {
        get
        {
            // Opponent side of the last roll category, divided by the shared game count like the
            // others.
            if ((null != _pvpStatsData) && (null != _pvpStatsData.OpponentRollCategories) && (null != _pvpStatsData.OpponentRollCategories.Statistics)
                && _pvpStatsData.OpponentRollCategories.Statistics.ContainsKey(GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FiveOfAKind))
                && (_pvpStatsData.TotalPlayed != 0))
            {
                return ((float)_pvpStatsData.OpponentRollCategories.Statistics[GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory.FiveOfAKind)].TimesPlayed) / ((float)_pvpStatsData.TotalPlayed);
            }
            else
            { return 0f; }
        }
    }

    public int OpponentFiveOfAKindPercentage
    {
        get
        {
            float fPercent = this.OpponentFiveOfAKind * 100f;
            return Mathf.FloorToInt(fPercent);
        }
    }

    public float LifetimePointsPlayed
    {
        get
        {
            if (_pvpStatsData != null)
            {
                // The integer TotalScore is widened to float for binding.
                return _pvpStatsData.TotalScore;
            }
            else
            {
                return 0f;
            }
        }
    }

    public string OpponentNameWithDice
    {
        get
        {
            // Empty until an opponent is set. Start re-raises this property from its handler, so
            // the localized label is refreshed there.
            if (_opponentDto == null) return string.Empty;
            // The presence string is prepended before the localized label, and the opponent's name
            // fills the label's {0}.
            return OpponentDto.GetPresenceString() + string.Format(LocalizationManager.GetString("StatsRivalsDice", "{0}'s Dice", "Label for the rival's dice skin"), _opponentDto.Name);
        }
    }

    public string PlayRivalButtonText
    {
        get
        {
            if (_opponentDto == null) return string.Empty;
            // Empty with no opponent, so a bound button shows no text instead of "Play" with a
            // blank name.
            return string.Format(LocalizationManager.GetString("PlayRivalButtonText", "Play {0}", "Button allowing user to play against a rival."), _opponentDto.Name);
        }
    }

    /// <summary>
    /// Key naming used by the category statistics dictionaries: the enum member name followed by
    /// "Pct".
    /// </summary>
    private string GetRollCategoryStatPctName(TorneVik.Dice.Common.RollCategory cat)
    {
        return cat.ToString() + "Pct";
    }

    public void OpenDiceOpponentDice()
    {
        // Hands the current opponent to the inherited compliment flow; _opponentDto may still be
        // null at this point.
        ComplimentVanityDice(_opponentDto);
    }

    public void OpenOpponentFrames()
    {
        ComplimentVanityFrame(_opponentDto);
    }

    /// <summary>
    /// Runs on every activation: it resolves images, issues a deferred fetch if one is pending,
    /// then reloads opponent sprites.
    /// </summary>
    protected override void OnEnable()
    {
        // Resolved here before anything below dereferences it: the sprite setters and
        // LoadOpponentImages both read _staticImages.
        if (null == _staticImages)
        {
            _staticImages = CommonServiceFactory.GetService<StaticImages>();
        }

        base.OnEnable();

        // The flag is cleared right after the request is issued, not when it completes, so
        // disabling and re-enabling during the fetch does not request again.
        if (_refreshStatsNextEnable == true)
        {
            long[] userIds = new long[2] { _userService.User.Id, OpponentUserId };

            IsLoadingPlayerStats = true;
            _statsManager.FetchPvPStats(userIds, false, (pvpStatsGetResponse) =>
            {
                _pvpStatsData = pvpStatsGetResponse;
                IsLoadingPlayerStats = false;
                RefreshAllProperties();
                LoadImages();
            });

            _refreshStatsNextEnable = false;
        }

        // Runs on every enable, even while a stats fetch is still in flight, because it depends
        // only on _opponentDto.
        LoadOpponentImages();
    }

    /// <summary>
    /// Loads the opponent's profile picture, frame and dice thumbnail. Each result is published
    /// through a change event so the views update when the asynchronous loads finish.
    /// </summary>
    protected void LoadOpponentImages()
    {
        // Only a non-empty medium picture URL triggers a download. Otherwise a default picture
        // chosen by user id is used immediately.
        if (_opponentDto != null && !string.IsNullOrEmpty(_opponentDto.PictureUrlMedium))
        {
            _textureManager.GetSpriteAsync(_opponentDto.PictureUrlMedium, true, (texture) =>
            {
                if (texture == null)
                {
                    // A failed download falls back to the same default picture that is used when
                    // there is no URL.
                    _opponentProfilePicture = _staticImages.GetDefaultProfilePicture(_opponentDto.UserId);
                }
                else
                {
                    _opponentProfilePicture = texture;
                }

                RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
            });
        }
        else
        {
            // With no opponent, -1 is passed as the user id when choosing the default picture.
            int userId = (_opponentDto == null ? -1 : _opponentDto.UserId);

            _opponentProfilePicture = _staticImages.GetDefaultProfilePicture(userId);
        }

        // Raised right away in both branches. In the download branch this publishes the picture
        // held before, possibly null, until the callback raises it again.
        RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);

        // Frame and dice lookups need EquippedVanityItems, so they run only when an opponent is
        // set; otherwise the previous sprites stay as they are.
        if (_opponentDto != null)
        {
            // +— Retrieve the Player's Frame Asset Name

            _vanityItemManager.LoadVanityFrameSprite(_opponentDto.EquippedVanityItems, (texture) =>
            {
                // +— Set the Frame Sprite
                OpponentVanityFrame = texture;
            });

            // +— Get the Player's Vanity Dice Thumbnail
            string diceKey = _opponentDto.EquippedVanityItems.GetCommodityKeyForVanityDice();
            // Started with StartCoroutine on this behaviour, so the thumbnail load is tied to this
            // component's lifetime and needs the object to be active.
            StartCoroutine(CommonServiceFactory.GetService<CommodityAssetManager>().GetDiceThumbnailSprite(diceKey,
                (sprite) =>
                {
                    if (sprite == null)
                    {
                        OpponentVanityDice = _staticImages.DefaultDieSprite;
                    }
                    else
                    {
                        OpponentVanityDice = sprite;
                    }
                }
                ));
            }
    }

    /// <summary>
    /// Registers this instance with CommonServiceFactory once, using the inherited flag to skip
    /// repeat registration, and only then runs the base start-up.
    /// </summary>
    protected override void Start()
    {
        if (!_hasRegisteredWithServiceFactory)
        {
            CommonServiceFactory.Register(this);
            _hasRegisteredWithServiceFactory = true;
        }

        base.Start();

        // Re-raises OpponentNameWithDice whenever the handler fires, so the label is rebuilt
        // through LocalizationManager.
        RegisterVersionChangeHandler(evt =>
        {
            RaisePropertyChanged("OpponentNameWithDice", OpponentNameWithDice);
        });
    }
}
