/*
 * Shows one recent dice duel: the opponent's picture, vanity frame and rank icon, a result line
 * and whether the game is still in progress. SetData or OnEnable start a Setup coroutine. Setup
 * waits for services and login, shows fallback art, requests the real picture and frame
 * asynchronously, then picks the result text and rank icon from the game's status. A second
 * coroutine raises TurnClock and Result once a second, while Update keeps the stored result
 * following the turn countdown during the opponent's turn. Start seeds default sprites and marks
 * the cell in progress so it renders before data arrives.
 */
using System;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.Modules.Localization;

public class RecentGameCellViewModel : ViewModel
{

	
	// Private
	private Sprite _opponentPicture;
	private Sprite _opponentVanityFrame;
	private Sprite _opponentRankIcon;
	private string _result;
	private bool _inProgress;
	private GameInfoDto _gameInfo;
    private RankedPlayManager _rankedPlayManager;
    private Coroutine _setupCellCor;
    private Coroutine _updateTimerRoutine;

    public RecentGameCellViewModel()
    {
        
    }

    // ViewModel methods
    protected override void Start()
    {
        // Cached here. Setup reads it later for the rank icon and uses the default icon if it is
        // null.
        _rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
        StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();

        _opponentPicture = staticImages.DefaultProfilePictureSprite;
        _opponentVanityFrame = staticImages.DefaultVanityFrameSprite;
        _opponentRankIcon = staticImages.DefaultRankIconSprite;

        // The cell counts as in progress until Setup decides otherwise, so AlphaValue stays at
        // full opacity while loading.
        _inProgress = true;

        RaisePropertyChanged(null, null);
    }

    

    private void Update()
    {
        // While the opponent is taking a turn, Result follows the turn countdown every frame.
        if (_inProgress && (_gameInfo == null || _gameInfo.Status == GameStatus.OpponentTurn))
        {
            _result = TurnClock;
        }
    }

	public override void SetData (object data)
	{
		// A hard cast: a non-GameInfoDto argument throws an InvalidCastException, while null is
		// accepted.
		_gameInfo = (GameInfoDto)data;
		// Coroutines are only started on an active component. When the cell is inactive, OnEnable
		// starts them later with the stored game info.
		if(isActiveAndEnabled)
		{
		    this.StartOrRestartCoroutine(ref _setupCellCor, Setup(_gameInfo));
			this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());
		}
	}

    protected override void OnEnable()
    {
        base.OnEnable();
        // The timer runs even without game info, in which case TurnClock returns null.
        this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());    
        if (_gameInfo != null)
        {
            this.StartOrRestartCoroutine(ref _setupCellCor, Setup(_gameInfo));
        }
    }

    private System.Collections.IEnumerator UpdateTimer()
    {
        while(gameObject.activeInHierarchy) {
            // The loop waits before its first raise, so the first refresh comes one second after
            // it starts.
            yield return new WaitForSeconds(1);
            RaisePropertyChanged("TurnClock", TurnClock);
            RaisePropertyChanged("Result", Result);
        }
    }

    // Private Method
    private System.Collections.IEnumerator Setup(GameInfoDto gameInfo)
    {
        UserService _userService = CommonServiceFactory.GetService<UserService>();

        // The condition is checked each frame until services are initialized and the
        // authentication manager reports it is ready to play.
        yield return new WaitWhile(() => !Dice.Client.AppConfig.IsTorneVikServicesInitialized || !CommonServiceFactory.GetService<Dice.Client.AuthenticationManager>().IsReadyToPlay);

        // Figure out the (non-me) opponent.
        PlayerInfoDto opponent = gameInfo.OpponentUserId == gameInfo.Player1.UserId ? gameInfo.Player1 : gameInfo.Player2;

        // Update component with fallback content.
        StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();
        // The default picture is chosen from the opponent's user id, so different opponents can
        // get different fallbacks.
        _opponentPicture = staticImages.GetDefaultProfilePicture(opponent.UserId);
        _opponentVanityFrame = staticImages.DefaultVanityFrameSprite;
        _opponentRankIcon = staticImages.DefaultRankIconSprite;
        RaisePropertyChanged(null, null);

        // Load profile picture.
        if (_userService != null && opponent.PictureUrlLarge != null)
        {
            // Only a non-null sprite replaces the fallback, so a failed load leaves the default
            // picture showing.
            CommonServiceFactory.GetService<Dice.Client.TextureManager>().GetSpriteAsync (opponent.PictureUrlLarge, true, texture => {
                if(texture != null) {
                    _opponentPicture = texture;
                    RaisePropertyChanged("OpponentPicture", OpponentPicture);
                }
            });
        }

        // Load the vanity frame.
        VanityItemManager vanItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        // Polled once per frame, so the frame is only requested after the vanity manager has
        // finished loading its items.
        while(!vanItemManager.HasFinishedLoadingItems)
        {
            yield return null;
        }

        vanItemManager.LoadVanityFrameSprite(opponent.EquippedVanityItems, texture => 
        {
            if (texture != null) 
            {
                _opponentVanityFrame = texture;
                RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
            }
        });


        // Reset first so that only the two in-progress branches below turn it back on. InProgress
        // is raised only in those branches, and the final full refresh covers the rest.
        _inProgress = false;
        // Opponent's turn
        if (gameInfo.Status == GameStatus.OpponentTurn )
        {
            _result = TurnClock;
            _inProgress = true;
            RaisePropertyChanged("InProgress", InProgress);
        }
        // Waiting for someone to join
        else if (gameInfo.Status == GameStatus.WaitingForPlayer)
        {
            _result = LocalizationManager.GetString("Searching", "Searching...", "Searching label for recent dice duel game cell");
            _inProgress = true;
            RaisePropertyChanged("InProgress", InProgress);
        }
        // Opponent resigned.
        else if (gameInfo.Status == GameStatus.Resigned && gameInfo.ResigningPlayerId != _userService.User.Id)
        {
            // A resignation by anyone other than the local user counts as a win.
            _result = LocalizationManager.GetString("RecentRankedResultWin", "You Won!", "Subtitle shown in Dice Duels Main Tab recent game cell when the player won this match.");
        }
        // User won the game.
        else if (gameInfo.Status == GameStatus.Complete && _gameInfo.WinningPlayerId == _userService.User.Id)
        {
            _result = LocalizationManager.GetString("RecentRankedResultWin", "You Won!", "Subtitle shown in Dice Duels Main Tab recent game cell when the player won this match.");
        }
        // Game is tied.
        else if (gameInfo.Status == GameStatus.Tied)
        {
            _result = LocalizationManager.GetString("RecentRankedResultTied", "You Tied!", "Subtitle shown in Dice Duels Main Tab recent game cell when the player tied this match.");
        }
        // Game is lost.
        else
        {
            // Catch-all: any status not matched above shows as a loss, including the local user
            // resigning or a completed game won by someone else.
            _result = LocalizationManager.GetString("RecentRankedResultLoss", "You Lost!", "Subtitle shown in Dice Duels Main Tab recent game cell when the player lost this match.");
        }

        // Set the icon.
        if (_rankedPlayManager == null || opponent == null || opponent.RankedPlayRank == null)
        {
            _opponentRankIcon = staticImages.DefaultRankIconSprite;
        } 
        else 
        {
            // The rank image is chosen from the opponent's win count and master win streak.
            _opponentRankIcon = _rankedPlayManager.GetRankImage(opponent.RankedPlayRank.Wins,
                opponent.RankedPlayRank.MasterWinStreak);
        }

        // One full refresh publishes the result, the in-progress flag and the rank icon together.
        RaisePropertyChanged(null, null);
    }

    /// <summary>
    /// Also the source for Result while it is the opponent's turn, both in Setup and in Update.
    /// </summary>
    private string TurnClock
    {
        get
        {
            // Return null, indicating there is no timer, in case we don't have the turn time info yet.
            if (_gameInfo == null || !_gameInfo.TimeLimitLastTurnDate.HasValue || !_gameInfo.TurnTimeLimitMinutes.HasValue) 
            {
                return null;
            }

            // The deadline is the last turn date plus the turn limit. For example, a last turn at
            // 10:00 with a 60-minute limit gives 11:00. At 10:15 server time 45 minutes remain,
            // and at 11:00 or later the span is zero or negative.
            TimeSpan time = _gameInfo.TimeLimitLastTurnDate.Value.AddMinutes(_gameInfo.TurnTimeLimitMinutes.Value) -
                            NetworkService.ApproximateServerTime;

            // If the expireation timespan is invalid/negative, return expired.
            if (time.TotalSeconds <= 0) 
            {
                return LocalizationManager.GetString("RankedTimerExpired", "Expired", "Shown as the time remaining on a main menu game cell when the time to play has elapsed");
            }

            // Otherwise, show the approximate remaining time.
            return LocalizationManager.GetString("DiceDuelTurnClock", "~", "Timer shown on recent game cell").LeanFormat(
                time.FriendlyText());
        }
    }

	// Exported Sprite
	public Sprite OpponentVanityFrame
	{
		get { return _opponentVanityFrame; }
	}

    public Sprite OpponentPicture
    {
        get { return _opponentPicture; }
    }

    public Sprite OpponentRankIcon
    {
        get { return _opponentRankIcon; }
    }

    public string Result
    {
        get { return _result; }
    }

	public bool InProgress
	{
		get { return _inProgress; }
	}

	public float AlphaValue
	{

		get
		{
            if (!_inProgress)
            {
                // Finished games are drawn at half opacity and in-progress ones at full opacity.
                return 0.5f;
            }
            else
            {
                return 1.0f;
            }
		}
	}
}
