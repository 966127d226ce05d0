/*
 * Base view model for the end-of-game screen of a player-versus-player dice game. Subclasses set
 * _game and, optionally, head-to-head stats in _pvpStatsData. Properties here derive the winner,
 * outcome text, champion streak and trophy from those on read. The four picture and frame setters
 * raise change notifications. CanDismiss is set true on each enable, checked by the back handler
 * and cleared by Dismiss. Rematch either starts a new local game, or requests a buddy game from
 * the server, downloads it and opens it on a game board before leaving this screen.
 */
using UnityEngine;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.Modules.Game;
using System.Collections;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using System;
using Dice.Client.Modules.Networking;
using System.Collections.Generic;
using TorneVik.Common;
using TorneVik.Client.Services;


public class PVPGameCompletedViewModel : RentaFen.ViewModel {
  protected Game _game;
  protected DicePvPStatisticsDocument _pvpStatsData;

  protected Sprite _playerProfilePicture;
  protected Sprite _playerVanityFrame;
  protected Sprite _opponentProfilePicture;
  protected Sprite _opponentVanityFrame;

  /// <summary>
  /// Gates only the hardware back handler registered in Start; Dismiss itself does not check it.
  /// </summary>
  bool _canDismiss;

  public PVPGameCompletedViewModel()
  {

  }

  /// <summary>
  /// Set true while a rematch request is in flight and false when its response arrives.
  /// </summary>
  public bool IsRequestingRematch { get; set; }

  /// <summary>
  /// Closes the screen only while it is visible.
  /// </summary>
  public void OnGameChanged() {
    if (isActiveAndEnabled)
    {
      Dismiss();
    }
  }

  public virtual Sprite PlayerProfilePicture {
    get { return _playerProfilePicture; }
    protected set {
      _playerProfilePicture = value;
      RaisePropertyChanged("PlayerProfilePicture", PlayerProfilePicture);
    }
  }

  public virtual Sprite PlayerVanityFrame {
    get { return _playerVanityFrame; }
    protected set {
      _playerVanityFrame = value;
      RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
    }
  }

  /// <summary>
  /// A logged-in user's account name takes precedence over the display name stored on the game.
  /// </summary>
  public virtual string PlayerName {
    get {
      if (_game == null) {
        return null;
      }
      UserService service = CommonServiceFactory.GetService<UserService>();
      return service.IsLoggedIn ? service.User.Name : _game.DevicePlayer.DisplayName;
    }
  }

  public Sprite OpponentProfilePicture {
    get { return _opponentProfilePicture; }
    protected set {
      _opponentProfilePicture = value;
      RaisePropertyChanged("OpponentProfilePicture", OpponentProfilePicture);
    }
  }

  public Sprite OpponentVanityFrame {
    get { return _opponentVanityFrame; }
    protected set {
      _opponentVanityFrame = value;
      RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
    }
  }

  public virtual int TotalPlayerScore {
    get { return _game == null ? 0 : _game.DevicePlayer.Score; }
  }

  /// <summary>
  /// A resignation counts as a win when the other player resigned, and a finished game counts when
  /// the winner id is the device player's. Ties, declines and other statuses give false.
  /// </summary>
  public bool DevicePlayerWonGame {
    get {
      return _game != null && (
        (_game.Status == GameStatus.ResignedGame && _game.ResigningPlayerId != _game.DevicePlayer.UserId)
        || (_game.Status == GameStatus.FinishedGame && _game.WinningPlayerId == _game.DevicePlayer.UserId)
      );
    }
  }

  /// <summary>
  /// WinLossStreak is signed: positive means the device player holds the streak, negative means the
  /// opponent does, and zero means neither.
  /// </summary>
  public bool PlayerDefendingChamp {
    get { return _pvpStatsData != null && _pvpStatsData.WinLossStreak > 0; }
  }

  public bool OpponentDefendingChamp {
    get { return _pvpStatsData != null && _pvpStatsData.WinLossStreak < 0; }
  }

  /// <summary>
  /// The trophy depends on the streak length, whoever holds it: 3 or more gives gold, 2 gives
  /// silver, and anything lower gives bronze, including 0 before stats arrive. For example,
  /// WinLossStreak -4 gives streak 4 and a gold trophy. Returns null if StaticImages is not
  /// registered.
  /// </summary>
  public Sprite DefendingChampTexture {
    get {
      if (CommonServiceFactory.ServiceExists<StaticImages>()) {
        if(PlayerDefendingChampStreak >= 3){
          return CommonServiceFactory.GetService<StaticImages>().PVPGoldTrophySprite;
        } else if(PlayerDefendingChampStreak >= 2){
          return CommonServiceFactory.GetService<StaticImages>().PVPSilverTrophySprite;
        } else {
          return CommonServiceFactory.GetService<StaticImages>().PVPBronzeTrophySprite;
        }
      }
      return null;
    }
  }

  public int PlayerDefendingChampStreak {
    get { return _pvpStatsData == null ? 0 : Mathf.Abs(_pvpStatsData.WinLossStreak); }
  }

  /// <summary>
  /// The setter always raises a change, so bound controls follow every assignment.
  /// </summary>
  public bool CanDismiss {
    get { return _canDismiss;}
    set { _canDismiss = value; RaisePropertyChanged("CanDismiss", CanDismiss); }
  }

  protected override void Start()
  {
    base.Start();
    DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>((evt) => {
      if (isActiveAndEnabled && CanDismiss)
      {
        Dismiss();
      }
    });
  }

    /// <summary>
    /// Each enable re-allows dismissal and refreshes all bindings through a null property name.
    /// </summary>
    protected override void OnEnable()
    {
      base.OnEnable();

      CanDismiss = true;

      RaisePropertyChanged(null, null);
    }

  /// <summary>
  /// Empty here; subclasses override it to react to a game-over.
  /// </summary>
  public virtual void HandlerGameOver() {}

  /// <summary>
  /// Requires _game to be set. The device player's picture and frame start from defaults and are
  /// replaced by their callbacks when the loads finish.
  /// </summary>
  protected virtual void LoadImages()
  {
    // set up my own pic first so there's no blank image while remote images are loading
    PlayerProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_game.DevicePlayer.UserId);
    StartCoroutine(LoadPlayerProfilePicture(_game.DevicePlayer, (texture) =>
    {
      PlayerProfilePicture = texture;
    }));

    PlayerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
    VanityItemManager vim = CommonServiceFactory.GetService<VanityItemManager>();
    // The frame comes from the equipped VanityFrames commodity key, not from the player data on
    // the game.
    StartCoroutine(vim.GetEquippedCommodityKeyFromDomain("VanityFrames", (key) =>
    {
      vim.LoadVanityFrameSpriteFromCommodityKey(key, (texture) =>
      {
        PlayerVanityFrame = texture;
      });
    }));
  }

  /// <summary>
  /// With no player or no medium picture URL, the handler is never called and the default sprite
  /// stays.
  /// </summary>
  protected virtual IEnumerator LoadPlayerProfilePicture(PlayerDto player, System.Action<Sprite> handler) {
    // if my profile has a picture, pull it down and set myself
    if (player != null && !string.IsNullOrEmpty(player.PictureUrlMedium))
    {
      yield return StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(player.PictureUrlMedium, true, (sprite) =>
      {
        handler(sprite);
      }));
    }

  }

  /// <summary>
  /// Claims rewards only for a logged-in user with a game; otherwise it does nothing.
  /// </summary>
  protected void ApplyRewards() {
    if (_game != null && TorneVik.Common.Singleton<TorneVik.Client.Services.UserService>.Instance.IsLoggedIn) {
      CommonServiceFactory.GetService<EventManager>().ClaimRewardsForGameId(_game.GameId);
    }
  }

  /// <summary>
  /// Returns null without a game. It also returns null for any status not handled below, and that
  /// case is logged.
  /// </summary>
  public string GameOutcomeText {
    get {
      string outcome = null;
      if (_game != null) {
        if (_game.Status == GameStatus.FinishedGame) {
          if (_game.WinningPlayerId == _game.DevicePlayer.UserId) {
            outcome = string.Format(LocalizationManager.GetString("EndOfGameOverlayYouWon", "YOU WON!", "Displayed on the end of game overlay"), _game.DevicePlayer.DisplayName);
          }
          else {
            outcome = string.Format(LocalizationManager.GetString("EndOfGameOverlayNameWon", "{0} WON!", "Displayed on the end of game overlay"), _game.OpponentPlayer.DisplayName);
          }

        }
        else if (_game.Status == GameStatus.TiedGame) {
          outcome = LocalizationManager.GetString("EndOfGameOverlayTied", "YOU TIED", "Shown to the user then they the same points as their opponent in a finished game");
        }
        else if (_game.Status == GameStatus.ResignedGame) {
          // In a resignation, the player who did not resign is named as the winner.
          if (_game.ResigningPlayerId == _game.DevicePlayer.UserId) {
            outcome = string.Format(LocalizationManager.GetString("EndOfGameOverlayNameWon", "{0} WON!", "Displayed on the end of game overlay"), _game.OpponentPlayer.DisplayName);
          }
          else {
            outcome = string.Format(LocalizationManager.GetString("EndOfGameOverlayYouWon", "YOU WON!", "Displayed on the end of game overlay"), _game.DevicePlayer.DisplayName);
          }
        }
        else if(_game.Status == GameStatus.DeclinedGame){
          // If the current turn is not the device player's, the device player is shown as the one
          // who declined. Otherwise the opponent's display name is passed to LeanFormat for the ~
          // in the text.
          if(_game.CurrentPlayerId != _game.DevicePlayer.UserId){
            outcome = LocalizationManager.GetString("EndOfGameOverlayDeclined2", "YOU DECLINED", "Shown to the user after they have rejected an invited game");
          } else {
            outcome = LocalizationManager.GetString("EndOfGameOverlayWereDeclinedv3", "~ DECLINED", "Shown to the user after they have been rejected from an invited game").LeanFormat(_game.OpponentPlayer.DisplayName);
          }
        }

        if (outcome == null) {
          Debug.Log("Unknown game outcome status = " + _game.Status + " WinningPlayerId = " + _game.WinningPlayerId);
        }

      }
      return outcome;
    }

  }

  /// <summary>
  /// A Player2 id of -1 is treated as a local game. A fresh local game is prepared on a game board,
  /// and this screen transitions out without any network call.
  /// </summary>
  public virtual void Rematch()
  {
    // if this is a local game, then just start a new game with them
    if(_game.Player2.UserId == -1){
      CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) => {
        gameboardView.PrepareLocalGame(false);
        TransitionOut();
      });
    } else {
      IsRequestingRematch = true;
      RaisePropertyChanged("IsRequestingRematch", IsRequestingRematch);

      // The popup and the fullscreen transition are both undone at the top of the response
      // callback, before any branch runs, so every response path releases them.
      IndeterminateOperationPopup popup = new IndeterminateOperationPopup();

      DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));

      NetworkRequest req = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePvpBuddyGame(_game.OpponentPlayer.UserId, StartContext.GameOverRematch, false, (gameResponse) =>
      {

        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
        popup.ReleaseReservation();

        IsRequestingRematch = false;
        RaisePropertyChanged("IsRequestingRematch", IsRequestingRematch);

        // Errors raise an alert and leave this screen open. A blocked-user error gets its own
        // message naming the opponent; every other error code gets a generic one.
        if (gameResponse.Error != null)
        {
          if (gameResponse.Error.ErrorCode == TorneVik.Common.Errors.Games.UserHasBlockedYou.ErrorCode)
          {
            DomainEvents.Raise(new AlertEvent() { Title = LocalizationManager.GetString("CannotPlayBlockedTitle", "Blocked Request", "Shown when a game has failed to be created after the user tries to play against a user who has blocked him."), Message = LocalizationManager.GetString("CannotPlayBlockedMessage", "~ has blocked game requests from you.", "Shown when a game has failed to be created after the user tries to start a game with a user who has blocked him.").LeanFormat(_game.OpponentPlayer.DisplayName) });
          }
          else {
            DomainEvents.Raise(new AlertEvent() { Title = LocalizationManager.GetString("GameNotFoundErrorTitle", "Game Not Found", "Shown when a game has failed to be created when requesting a random game"), Message = LocalizationManager.GetString("GameNotFoundErrorMessage", "We could not find a game at this time. Please try again in a moment.", "Shown when a game has failed to be created when requesting a random game") });
          }
        }
        else if (gameResponse.Data != null)
        {
          // The new game is downloaded before it is opened; a failed or empty download raises an
          // alert and stays here.
          CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameResponse.Data.Game.GameId, (error, game) =>
          {
            if (error != null || game == null)
            {
              DomainEvents.Raise(new AlertEvent() { Title = LocalizationManager.GetString("OpenGameErrorTitle"), Message = LocalizationManager.GetString("OpenGameErrorMessage") });
            }
            else
            {
              CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
              {
                gameboardView.Game = game;
                TransitionOut();
              });
            }
          });

        }
        else
        {
          Debug.LogError("Got response with null data");
        }

      });

      // The request is built above and only queued here; its callback runs when the response is
      // delivered.
      NetworkService.QueueNetworkRequest(req);
    }
  }

  /// <summary>
  /// Transitions out, then clears CanDismiss, so later back presses fail the CanDismiss check in
  /// the Start handler and are ignored.
  /// </summary>
  public void Dismiss()
  {
    TransitionOut();
    CanDismiss = false;
  }
}
