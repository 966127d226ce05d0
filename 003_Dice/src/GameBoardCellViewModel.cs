/*
 * Drives one scorecard cell for a single roll category, showing the device and opponent scores
 * read from each player's GameBoard array at the category's enum index. A click calls PlayDice,
 * which first calls the board's ClearAllScores and then asks the parent BaseGameBoardViewModel for
 * a pending score, shown until ClearScore or a submit. Game must be set before the icon, title and
 * subtitle are meaningful, because its setter resolves them. Scores above the category's plain
 * maximum are shown with 50 subtracted, and a bonus flag is set.
 */
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Dice.Common;
using System.Collections.Generic;

public class GameBoardCellViewModel : ViewModel
{
    [SerializeField]
    private RollCategory _rollCategory;

    /// <summary>
    /// Score the device player would get if this category were chosen now; null when nothing is
    /// pending.
    /// </summary>
    private int? _pendingScore = null;
    /// <summary>
    /// Set by the score getters when a shown score includes a bonus. Cleared only by ClearScore,
    /// and by ClearOppScore for the opponent flag.
    /// </summary>
    private bool _hasYahtzeeBonus;
    private bool _oppHasYahtzeeBonus;

    /// <summary>
    /// While set, PlayDice computes no scores and only reports the click to a tutorial board.
    /// </summary>
    private bool _isPendingScoreLocked;

    private string _cellSubtitle;
    private Sprite _cellIcon;

    private ScrollToMeOnCall _scrollingComponent;

    private bool _isTooltipVisible;

    [SerializeField]
    private Transform _inputScoreTargetTransform;

    private Game _game;

    /// <summary>
    /// Highest plain score in each category; for example, five sixes give 30 for Sixes and 30 for
    /// Chance. A score above this value is taken to include a 50-point bonus.
    /// </summary>
    private Dictionary<RollCategory, int> _sectionThreshold = new Dictionary<RollCategory, int>()
    {
        { RollCategory.Ones, 5 },
        { RollCategory.Twos, 10 },
        { RollCategory.Threes, 15 },
        { RollCategory.Fours, 20 },
        { RollCategory.Fives, 25 },
        { RollCategory.Sixes, 30 },
        { RollCategory.ThreeOfAKind, 30 },
        { RollCategory.FourOfAKind, 30 },
        { RollCategory.FullHouse, 25 },
        { RollCategory.SmallStraight, 30 },
        { RollCategory.LargeStraight, 40 },
        { RollCategory.FiveOfAKind, 50 },
        { RollCategory.Chance, 30 }
    };

    public Game Game
    {
        get { return _game; }
        set
        {
            _game = value;

            Sprite[] icons = CommonServiceFactory.GetService<StaticImages>().GameBoardsCellIcons;
            // The icon array is indexed by the category's enum value. A category past the end of
            // the array gets no icon, which makes HasIcon false.
            if ((int)_rollCategory < icons.Length)
            {
                _cellIcon = icons[(int)_rollCategory];
            }
            else
            {
                _cellIcon = null;
            }

            _cellSubtitle = RollCategoryLocalizedNames.GetLocalizedSubtitle(_rollCategory);

            RaisePropertyChanged("CellIcon", CellIcon);
            RaisePropertyChanged("HasIcon", HasIcon);
            RaisePropertyChanged("CellTitle", CellTitle);
            RaisePropertyChanged("CellSubtitle", CellSubtitle);
            RaisePropertyChanged("HasSubtitle", HasSubtitle);
        }
    }

    public bool IsOpponentLastRoll
    {
        get
        {
            // The TurnCount check keeps the cell from being marked before the opponent has a turn
            // counted.
            return _game != null
                && _game.OpponentPlayer != null
                && _game.OpponentPlayer.LastRoll != null
                && _game.OpponentPlayer.LastRoll.Category == _rollCategory
                && _game.OpponentPlayer.State.TurnCount > 0;
        }
    }

    public Sprite CellIcon
    {
        get { return _cellIcon; }
    }

    public bool HasIcon
    {
        get
        {
            // Icons appear only on small screens and outside tournament and fast-play games; a
            // null game counts as neither kind.
            return (CommonServiceFactory.GetService<ScreenManager>().IsLargeScreen == false
                && (_game == null || _game.IsTournament == false && _game.IsFastPlay == false)
                && _cellIcon != null);
        }
    }

    protected bool IsPendingScoreLocked
    {
        get { return _isPendingScoreLocked; }
    }

    public void CloseTooltip()
    {
        // Closing the tooltip also clears the pending scores through the board, when a board is
        // found.
        IsTooltipVisible = false;

        BaseGameBoardViewModel gameBoardVM = GetComponentInParent<BaseGameBoardViewModel>();
        if (gameBoardVM != null)
        {
            gameBoardVM.ClearAllScores();
        }
    }

    public bool IsTooltipVisible
    {
        get { return _isTooltipVisible; }
        set
        {
            _isTooltipVisible = value;
            RaisePropertyChanged("IsTooltipVisible", value);
            RaisePropertyChanged("IsCondensedTooltip", IsCondensedTooltip);
        }
    }

    public bool IsCondensedTooltip
    {
        get
        {
            // EnableScoreTips defaults to 1, so tooltips are condensed only after the value has
            // been stored as 0.
            return PlayerPrefs.GetInt("EnableScoreTips", 1) == 0;
        }
    }

    public string CellTitle
    {
        get
        {
            // Tournament games use the large-screen name even on small screens.
            if (CommonServiceFactory.GetService<ScreenManager>().IsLargeScreen == false && (_game == null || _game.IsTournament == false))
            {
                return RollCategoryLocalizedNames.GetLocalizedName(_rollCategory);
            }
            return RollCategoryLocalizedNames.GetLocalizedLargeScreenName(_rollCategory);
        }
    }

    public string CellSubtitle
    {
        get { return _cellSubtitle; }
    }

    public bool HasSubtitle
    {
        // A subtitle made only of whitespace counts as absent.
        get { return _cellSubtitle != null && !string.IsNullOrEmpty(_cellSubtitle.Trim()); }
    }

    public bool ShowYahtzeeLogo
    {
        get { return _rollCategory == RollCategory.FiveOfAKind && ThemesDatabase.CurrentTheme == ThemesDatabase.Themes.Dice; }
    }

    public bool IsNorsavanStyle
    {
        get { return ThemesDatabase.CurrentTheme == ThemesDatabase.Themes.Norsavan; }
    }

    public Transform ScoreTargetTransform
    {
        get { return _inputScoreTargetTransform; }
    }

    public RollCategory RollCategory
    {
        get { return _rollCategory; }
    }

    public bool IsScoreLocked
    {
        // Locked means the device player has already scored this category, so its board entry is
        // zero or more.
        get { return Game != null && IsPlayerScoreLocked(Game.DevicePlayer); }
    }

    public bool GameboardIsPlayerTurn
    {
        // Reads IsPlayerTurn from the parent view model and falls back to false.
        get { return GetParentViewModelValue("IsPlayerTurn", false); }
    }

    public bool HasPendingScore
    {
        get { return _pendingScore != null; }
    }

    public int DevicePlayerScore
    {
        get
        {
            if (Game != null)
            {
                // A pending score takes precedence over the stored one.
                int score = HasPendingScore ? _pendingScore.Value : GetScore(Game.DevicePlayer);
                // Example: a pending FiveOfAKind of 100 exceeds 50, so 50 is shown and
                // HasYahtzeeBonus is set; a Threes score of 59 exceeds 15 and shows 9. Reading
                // this property therefore changes the bonus flag.
                if (score > _sectionThreshold[_rollCategory])
                {
                    _hasYahtzeeBonus = true;
                    score -= 50;
                    RaisePropertyChanged("HasYahtzeeBonus", HasYahtzeeBonus);
                }
                return score;
            }
            return 0;
        }
    }

    public int OpponentPlayerScore
    {
        get
        {
            // An unscored opponent entry reads as 0 through GetScore.
            int score = Game == null ? 0 : GetScore(Game.OpponentPlayer);
            if (score > _sectionThreshold[_rollCategory])
            {
                _oppHasYahtzeeBonus = true;
                score -= 50;
                RaisePropertyChanged("OppHasYahtzeeBonus", OppHasYahtzeeBonus);
            }
            return score;
        }
    }

    public bool HasYahtzeeBonus
    {
        get { return _hasYahtzeeBonus; }
    }

    public bool OppHasYahtzeeBonus
    {
        get { return _oppHasYahtzeeBonus; }
    }

    public string OpponentPlayerScoreText
    {
        get
        {
            string scoreText = string.Empty;
            // The opponent score appears only once that category is scored; until then an empty
            // string is returned. {0:n0} adds group separators, so 1500 prints as "1,500" where
            // commas are used.
            if (Game != null && IsPlayerScoreLocked(Game.OpponentPlayer))
            {                
                scoreText = string.Format("{0:n0}", OpponentPlayerScore);
            }
            return scoreText;
        }
    }

    public virtual void PlayDice()
    {
        // A locked cell only forwards the click to a tutorial board, if it sits under one.
        if (_isPendingScoreLocked)
        {
            // Check if we are in the tutorial, if we are, send an event notification that we selected a cell.
            TutorialGameboardViewModel tutorialViewModel = GetComponentInParent<TutorialGameboardViewModel>();
            if (tutorialViewModel != null)
            {  
                tutorialViewModel.LockedCellClicked(_rollCategory);
            }

            return;
        }

        BaseGameBoardViewModel gameBoardVM = GetComponentInParent<BaseGameBoardViewModel>();
        // Ignored until the device player has rolled, while a turn is being submitted, and once
        // this category has been scored.
        if (!gameBoardVM.DevicePlayerHasRolled || gameBoardVM.IsSubmittingTurn || IsScoreLocked)
        {
            return;
        }

        // The other cells are cleared before this one takes its new pending score from the board.
        gameBoardVM.ClearAllScores();
        _pendingScore = gameBoardVM.PlayDice(_rollCategory);
        RaisePropertyChanged("HasPendingScore", HasPendingScore);
        RaisePropertyChanged("DevicePlayerScore", DevicePlayerScore);
        // Raised after DevicePlayerScore, because reading that getter is what sets the flag.
        RaisePropertyChanged("HasYahtzeeBonus", HasYahtzeeBonus);
    }

    public void Submit()
    {
        BaseGameBoardViewModel gameboardVM = GetComponentInParent<BaseGameBoardViewModel>();
        // When the board handles a use-all-rolls prompt and returns true, nothing else happens
        // here and the tooltip stays open.
        if (!gameboardVM.HandleUseAllRollsContextualPrompt())
        {
            IsTooltipVisible = false;

            if (gameboardVM.DevicePlayerHasRolled && !gameboardVM.IsSubmittingTurn)
            {
                // Same guard as in PlayDice, so a tap while a turn is being submitted is ignored.
                gameboardVM.SubmitTurn();
            }
        }
    }

    public void ClearScore()
    {
        if (Game != null)
        {            
            // The flags are reset before the raises so the score getters below recompute them. A
            // scored value over the threshold sets its flag again.
            _pendingScore = null;
            _hasYahtzeeBonus = false;
            _oppHasYahtzeeBonus = false;
            RaisePropertyChanged("DevicePlayerScore", DevicePlayerScore);
            RaisePropertyChanged("OpponentPlayerScore", OpponentPlayerScore);
            RaisePropertyChanged("HasPendingScore", HasPendingScore);
            RaisePropertyChanged("IsScoreLocked", IsScoreLocked);
            RaisePropertyChanged("HasYahtzeeBonus", HasYahtzeeBonus);
            RaisePropertyChanged("OppHasYahtzeeBonus", OppHasYahtzeeBonus);
        }
    }

    public void ClearOppScore()
    {
        if (Game != null)
        {
            // Only the flag is cleared; the opponent score itself is not raised again here.
            _oppHasYahtzeeBonus = false;
            RaisePropertyChanged("OppHasYahtzeeBonus", OppHasYahtzeeBonus);
        }
    }
    
    public void RefreshAllProperties()
    {
        RaisePropertyChanged(null, null);
    }

    public void SetPendingScoreLock(bool isLocked)
    {
        // Set from outside. While it is true, PlayDice ignores ordinary clicks.
        _isPendingScoreLocked = isLocked;
    }

    public bool IsUpperCell()
    {
        // The six number categories form the upper section.
        if (this.RollCategory == RollCategory.Ones ||
            this.RollCategory == RollCategory.Twos ||
            this.RollCategory == RollCategory.Threes ||
            this.RollCategory == RollCategory.Fours ||
            this.RollCategory == RollCategory.Fives ||
            this.RollCategory == RollCategory.Sixes)
        {
            return true;
        }
        return false;
    }

    private int GetScore(PlayerDto player)
    {
        // Any negative entry counts as unscored, so an entry of -1 returns 0 instead of the raw
        // value.
        return IsPlayerScoreLocked(player) ? player.State.GameBoard[(int)_rollCategory] : 0;
    }

    private bool IsPlayerScoreLocked(PlayerDto player)
    {
        return (player != null
            && player.State != null
            && player.State.GameBoard != null
            && player.State.GameBoard.Length > (int)_rollCategory
            && player.State.GameBoard[(int)_rollCategory] >= 0);
    }

    public void BeginScrollTo(float timeToArrive = 1.0f)
    {
        // Reuses an existing ScrollToMeOnCall component, adding one the first time.
        _scrollingComponent = this.gameObject.GetComponent<ScrollToMeOnCall>();
        if (_scrollingComponent == null)
            _scrollingComponent = this.gameObject.AddComponent<ScrollToMeOnCall>();

        if (_scrollingComponent != null)
        {
            _scrollingComponent.SetScrollDuration(timeToArrive);
            // The scroll duration defaults to one second.
            _scrollingComponent.BeginScroll(false);
        }
    }
}
