/*
 * Keeps the state behind the gift-duplicate and gifting-game screens: the key of the dice to give,
 * the chosen friend, and the player, opponent and friend sprites that view models follow through
 * property-change notifications. Awake registers the instance as a service. The Start coroutine
 * then looks up the other services and subscribes to opponent and buddy changes and to
 * GiftingGameAvailableEvent. Once services are initialized and the player is ready, it also
 * handles app-open gift-game pushes by downloading the game and showing its challenge request.
 * StartGiftGame creates a gift game on the server, downloads it and shows the PVP gameboard; the
 * command handlers are debug entry points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Opencoding.CommandHandlerSystem;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.GiftingGame;
using UnityEngine;
using Dice.Client;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;

[RegisteredSingleton("RecurringChallenges")]
public class GiftDuplicateManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// Looked up in Start, so these are null until Start has run; LoadPlayerProfilePicture checks
    /// _textureManager for that reason.
    /// </summary>
    private PlayerInfoManager _playerInfoManager;
    private VanityItemManager _vanityItemManager;
    private TextureManager _textureManager;

    /// <summary>
    /// Commodity key of the frame now held in _opponentVanityFrame; a new opponent with the same
    /// key does not trigger a reload.
    /// </summary>
    private string _opponentVanityFrameCommodityKey;
    /// <summary>
    /// Null until loaded, in which case the public getters return default sprites.
    /// </summary>
    private Sprite _opponentVanityFrame;
    private Sprite _opponentProfilePicture;
    /// <summary>
    /// Key of the frame currently in PlayerVanityFramePicture, or null while the default frame is
    /// shown.
    /// </summary>
    private string _playerFrameCommodityKey;
    /// <summary>
    /// -1 means no friend is selected; LoadSelectedFriendPicture treats any value at or below -1
    /// that way.
    /// </summary>
    private int _selectedFriendId = -1;

    public GiftDuplicateManager()
    {

    }

    /// <summary>
    /// Returns the shared default frame until an opponent frame has loaded.
    /// </summary>
    public Sprite OpponentVanityFrame {
        get {
            return _opponentVanityFrame == null ? CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite : _opponentVanityFrame;
        }
    }

    public Sprite OpponentProfilePicture {
        get {
            // With no opponent added yet, the default picture is requested for id -1.
            int opponentUserId = _playerInfoManager.LastOpponentAdded == null ? -1 : _playerInfoManager.LastOpponentAdded.UserId;
            return _opponentProfilePicture == null ? CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(opponentUserId) : _opponentProfilePicture;
        }
    }

    public Sprite PlayerProfilePicture { get; private set; }

    public Sprite PlayerVanityFramePicture { get; private set; }

    public Sprite SelectedFriendProfilePicture { get; private set; }

    public Sprite SelectedFriendFramePicture { get; private set; }

    /// <summary>
    /// Returns an empty string when UserService has no user.
    /// </summary>
    public string PlayerDisplayName {
        get {
            var user = CommonServiceFactory.GetService<UserService>().User;
            if (user == null) {
                return string.Empty;
            } else {
                return user.DisplayName;
            }
        }
    }

    /// <summary>
    /// Key of the duplicate dice to gift. It is set by GiftingGameAvailableEvent or by debug
    /// commands, and read by the parameterless StartGiftGame.
    /// </summary>
    public string DuplicateItemCommodityKey { get; set; }
    
    public int SelectedFriendId
    {
        get{ return _selectedFriendId; }
        set{ _selectedFriendId = value; }
    }

    /// <summary>
    /// Refreshes PlayerVanityFramePicture for the frame the current player has equipped, tracked by
    /// commodity key. Example: the equipped key changes from A to B, so the default sprite is shown
    /// and the stored key cleared; B's sprite is then requested and, if it is non-null, stored with
    /// key B and announced. The classic frame always ends on the default sprite. This method relies
    /// on _vanityItemManager, which Start sets.
    /// </summary>
    public void LoadPlayerVanityFramePicture() {
        string playerVanityFrameCommodityKey = _vanityItemManager.GetEquippedVanityItemForCurrentPlayer(VanityItemManager.VanityFrameDomain).CommodityKey;
        // The frame loaded for the equipped key stays; any other key shows the default until its
        // frame arrives.
        if (_playerFrameCommodityKey != playerVanityFrameCommodityKey) {
            PlayerVanityFramePicture = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
            _playerFrameCommodityKey = null;
        }
        // The classic frame and an already loaded key skip the download.
        if (playerVanityFrameCommodityKey != VanityItemManager.ClassicVanityFrameCommodityKey && _playerFrameCommodityKey != playerVanityFrameCommodityKey){
            _vanityItemManager.LoadVanityFrameSpriteFromCommodityKey(playerVanityFrameCommodityKey, delegate (Sprite texture) {
                if (texture != null) {
                    _playerFrameCommodityKey = playerVanityFrameCommodityKey;
                    PlayerVanityFramePicture = texture;
                    RaisePropertyChanged("PlayerVanityFramePicture");
                }
            });
        }
        // Raised on every call so views pick up the default or current sprite even when no
        // download starts; the callback raises again once a frame arrives.
        RaisePropertyChanged("PlayerVanityFramePicture");
    }

    /// <summary>
    /// Shows the default picture for the user's id, or for -1 without a user, and announces it
    /// before any download. The user's medium picture, when it has one, then replaces it in the
    /// async callback.
    /// </summary>
    public void LoadPlayerProfilePicture()
    {
        // Start has not yet looked up the texture service, so nothing can load.
        if (_textureManager == null)
        {
            return;
        }

        var userService = CommonServiceFactory.GetService<UserService>();
        PlayerProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(userService.User != null ? userService.User.Id : -1);
        RaisePropertyChanged("PlayerProfilePicture");

        if (userService.User == null || userService.User.UserPicture.Medium == null)
        {
            return;
        }
        
        _textureManager.GetSpriteAsync(userService.User.UserPicture.Medium, delegate (Sprite texture)
        {
            PlayerProfilePicture = texture;
            RaisePropertyChanged("PlayerProfilePicture");
        });
    }
    
    /// <summary>
    /// Sets the default picture only when no friend is selected; with a friend selected, the
    /// current SelectedFriendProfilePicture stays. The change is announced either way.
    /// </summary>
    public void LoadSelectedFriendPicture()
    {
        if(SelectedFriendId <= -1)
        {
            SelectedFriendProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(-1);
        }
        RaisePropertyChanged("SelectedFriendProfilePicture");
    }

    /// <summary>
    /// Debug helper that sets DuplicateItemCommodityKey to a fixed dice key.
    /// </summary>
    public void TestSetDuplicateItem() {
        string _DuplicateItemCommodityKey = "Turkey.VanityDice";
        DuplicateItemCommodityKey = _DuplicateItemCommodityKey == null ? "SkyBlue.VanityDice" : _DuplicateItemCommodityKey;
    }

	/// <summary>
	/// Registering in Awake makes the instance available as a service before its Start runs.
	/// </summary>
	private void Awake()
	{
		CommonServiceFactory.Register(this);
	}

	/// <summary>
	/// Runs as a coroutine so that it can wait for initialization. Everything before the yield is
	/// set up when Start first runs.
	/// </summary>
	private IEnumerator Start()
    {
        CommandHandlers.RegisterCommandHandlers(this);

        _vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        _textureManager = CommonServiceFactory.GetService<TextureManager>();

        _playerInfoManager = CommonServiceFactory.GetService<PlayerInfoManager>();
        // Reacts only to LastOpponentAdded changes while an opponent is present. The frame is
        // requested only when the opponent's frame key differs from the loaded one. That key is
        // recorded only in the sprite callback, so a second change before the callback requests
        // the frame again. The large picture is fetched when it has a URL, and a null result
        // leaves _opponentProfilePicture unchanged.
        _playerInfoManager.OnPropertyChanged += delegate (string propertyName) {
            if (_playerInfoManager.LastOpponentAdded == null) {
                return;
            }
            if (propertyName == "LastOpponentAdded") {
                string vanityFrameCommodityKey = _playerInfoManager.LastOpponentAdded.EquippedVanityItems.GetCommodityKeyForVanityFrame();
                if (vanityFrameCommodityKey != _opponentVanityFrameCommodityKey) {
                    _vanityItemManager.LoadVanityFrameSprite(_playerInfoManager.LastOpponentAdded.EquippedVanityItems, delegate (Sprite texture) {
                        _opponentVanityFrameCommodityKey = vanityFrameCommodityKey;
                        _opponentVanityFrame = texture;
                        RaisePropertyChanged("OpponentVanityFrame");
                    });
                }
                if (_playerInfoManager.LastOpponentAdded.PictureUrlLarge != null) {
                    _textureManager.GetSpriteAsync(_playerInfoManager.LastOpponentAdded.PictureUrlLarge, delegate (Sprite texture) {
                        if (texture != null) {
                            _opponentProfilePicture = texture;
                            RaisePropertyChanged("OpponentProfilePicture");
                        }
                    });
                }
            }
        };

        // Copies the id of the buddy picked in the buddies list into SelectedFriendId, which the
        // parameterless StartGiftGame sends as the opponent.
        CommonServiceFactory.GetService<SelectBuddiesChallengeManager>().OnPropertyChanged += delegate (string propertyName) {
            if(propertyName == "BuddySelectedInTheBuddiesList")
            {
                SelectedFriendId = CommonServiceFactory.GetService<SelectBuddiesChallengeManager>().GiftDuplicateBuddySelectedInList.User.UserId;
            }
        };

        // Registered before the wait, so gift-duplicate offers are handled even before the player
        // is ready to play.
        DomainEvents.RegisterDomainEventHandler<GiftingGameAvailableEvent>(HandlerGiftingGameAvailableEvent);

        AuthenticationManager authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // The gift-game download below can never be requested before TorneVik services are
        // initialized and the player is ready to play.
        yield return new WaitWhile(() => {
            return !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay;
        });
        
        // Only GiftGameChallengeForRecipient pushes with IsFromAppOpen set lead to a download;
        // this handler ignores all others.
        DomainEvents.RegisterDomainEventHandler<PushMessageReceivedEvent>(evt => {
            if (evt.IsFromAppOpen && evt.Message.Type == PushMessageType.GiftGameChallengeForRecipient) {
                CommonServiceFactory.GetService<GamesManager>().DownloadGame(evt.Message.GameId, HandlerNewGiftingGameForRecipient);
            }
        });
    }

    /// <summary>
    /// Opens the challenge request view for a downloaded gift game, using the GameSummaries entry
    /// whose GameId matches. A download error, a null game or a missing summary each raise the same
    /// localized open-game error alert.
    /// </summary>
    private void HandlerNewGiftingGameForRecipient(Error error, Game response) {
        if (error == null && response != null) {
            GameInfoDto giftingGameSummary = CommonServiceFactory.GetService<GamesManager>().GameSummaries.FirstOrDefault(gameInSummary => gameInSummary.GameId == response.GameId);
            if(giftingGameSummary != null) {
                CommonServiceFactory.GetService<Views>().RecurringChallengeGiftingGameChallengeRequestViewModel.SetDataVM(giftingGameSummary, null, true);
                CommonServiceFactory.GetService<Views>().RecurringChallengeGiftingGameChallengeRequestViewModel.Transition();
            } else {
                DomainEvents.Raise<AlertEvent>(new AlertEvent {
                    Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                    Message = LocalizationManager.GetString("OpenGameErrorMessage")
                });
            }
        } else {
            DomainEvents.Raise<AlertEvent>(new AlertEvent {
                Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                Message = LocalizationManager.GetString("OpenGameErrorMessage")
            });
        }

    }


    /// <summary>
    /// Stores the offered dice key before showing the view, so the view reads the new key.
    /// </summary>
    private void HandlerGiftingGameAvailableEvent(GiftingGameAvailableEvent evt) {
        DuplicateItemCommodityKey = evt.CommodityKey;
        RecurringChallengeGiftDuplicateViewModel.Show();
    }

    /// <summary>
    /// Uses SelectedFriendId and DuplicateItemCommodityKey as they were set earlier by selection,
    /// events or commands.
    /// </summary>
    public void StartGiftGame(bool feelingLuckyGame = false) {
        StartGiftGame(SelectedFriendId, DuplicateItemCommodityKey, feelingLuckyGame);
    }

    /// <summary>
    /// Does nothing unless the RecurringChallenges feature is on. A feeling-lucky game sends a null
    /// opponent id; otherwise opponentIdValue, for example 42, is sent. On success the new game is
    /// downloaded by id and shown on a PVP gameboard. A failed create or download raises the
    /// open-game error alert, while a response without data or game is only logged.
    /// </summary>
    public void StartGiftGame(Int32 opponentIdValue, string commodityKey, bool feelingLuckyGame = false) {
        if (!Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges")) {
            return;
        }

        int? opponentId = null;
        if (!feelingLuckyGame) {
            opponentId = opponentIdValue;
        }
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreateGiftGame(commodityKey, opponentId, StartContext.InGameChallengePage, true, delegate(Response<GameGetResponse> gameResponse) {
            if (gameResponse == null || gameResponse.Error != null) {
                DomainEvents.Raise<AlertEvent>(new AlertEvent {
                    Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                    Message = LocalizationManager.GetString("OpenGameErrorMessage")
                });
                Debug.Log("Failed");
            } else if (gameResponse.Data != null && gameResponse.Data.Game != null) {
                CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameResponse.Data.Game.GameId, delegate(Error error, Game response) {
                    if (error != null || response == null) {
                        DomainEvents.Raise<AlertEvent>(new AlertEvent {
                            Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                            Message = LocalizationManager.GetString("OpenGameErrorMessage")
                        });
                    } else {
                        CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(delegate(PVPGameBoardViewModel gameboardView) {
                            gameboardView.Game = response;
                            gameboardView.Show();
                        });
                    }
                });
            } else {
                Debug.LogError("Got response with null data");
            }
        });
        NetworkService.QueueNetworkRequest(request);
    }


    [CommandHandler(Name = "startgiftgame", Description = "Start gigting game")]
    public void TestStartGiftGame(Int32 opponentID, string usedVanityDiceName) {
        if (!Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges")) {
            return;
        }

        // Appends the ".VanityDice" suffix, so "Social" becomes "Social.VanityDice".
        string _commodityKey = usedVanityDiceName + ".VanityDice";
        StartGiftGame(opponentID, _commodityKey,false);
    }

    /// <summary>
    /// Only sets the test duplicate dice key; this method shows no view itself.
    /// </summary>
    [CommandHandler(Name = "loadgiftcompletepanel", Description = "Just opens panel")]
    public void LoadGiftCompletePanel() {
        if (!Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges")) {
            return;
        }

        TestSetDuplicateItem();
    }

    /// <summary>
    /// Follows the same path as a GiftingGameAvailableEvent, but with a typed commodity key.
    /// </summary>
    [CommandHandler(Name = "loadgiftduplicatepanel", Description = "Opens gift duplicate panel. Tap duplicated commodity key, i.e: Social.VanityDice")]
    public void LoadGiftDuplicatePanel(string commodityKeyDuplicatedDiceToGive) {
        if (!Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges")) {
            return;
        }

        DuplicateItemCommodityKey = commodityKeyDuplicatedDiceToGive;
        RecurringChallengeGiftDuplicateViewModel.Show();
    }

    /// <summary>
    /// Requests the games list with an empty version list and only logs the result.
    /// </summary>
    [CommandHandler(Name = "getgames", Description = "get games list - debug")]
    public void GetGames() {
        if (!Singleton<FeatureService>.Instance.HasFeature("RecurringChallenges")) {
            return;
        }

        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetGames(new List<GameVersionDto>(), delegate(Response<GameListResponse> gamesListResponse) {
            if (gamesListResponse.Error != null) {
                Debug.Log("Error getting games list from API: " + gamesListResponse.Error);
            } else if (gamesListResponse.Data == null) {
                Debug.Log("Got response with null data");
            } else {
                Debug.Log("Got response " + gamesListResponse.Data);
            }
        });
        NetworkService.QueueNetworkRequest(request);
    }

    /// <summary>
    /// Sets a fixed friend id so StartGiftGame can be tested without picking a buddy.
    /// </summary>
    [CommandHandler(Name = "setselectedfriendid", Description = "setselectedfriendid")]
    public void TestSetSelectedFriendId() {
        SelectedFriendId = 60977216;
    }

    [CommandHandler(Name = "loadmisterydiceanim", Description = "")]
    public void LoadMisteryDice() {
        CommonServiceFactory.GetService<Views>().RecurringChallengeMisteryDiceSequenceViewModel.Show();
    }

    /// <summary>
    /// Sends the autoplay request with the score ranges for both sides and only logs the outcome.
    /// </summary>
    private void AutoplayGame(GameInfoDto game, int minScore, int maxScore, int opponentMinScore, int opponentMaxScore)
    {
        var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().AutoplayPvpGame(game.GameId, minScore, maxScore, opponentMinScore, opponentMaxScore, response =>
        {
            if (response == null || response.Error != null)
            {
                Debug.LogError("Autoplay PVP game response error: " + (response == null ? "Response is null" : response.Error.ToString()));
            }
            else
            {
                Debug.Log("Game completed!");
            }
        });
        NetworkService.QueueNetworkRequest(request);
    }

    /// <summary>
    /// Picks the non-gifting game with the latest LastMoveDate from YourTurnPVPGames and autoplays
    /// it.
    /// </summary>
    [CommandHandler(Name="AutoplayPvp", Description = "Autoplay a PVP game (except for gifting games)")]
    public void AutoplayPvpGame(int minScore, int maxScore, int opponentMinScore, int opponentMaxScore)
    {
        GamesManager gamesManager = CommonServiceFactory.GetService<GamesManager>();
        if (gamesManager.YourTurnPVPGames == null)
        {
            Debug.LogWarning("Your turn pvp games list does not exist");
            return;
        }

        GameInfoDto mostRecentGame = SelectMostRecentGame(gamesManager.YourTurnPVPGames, false);

        if (mostRecentGame != null)
        {
            AutoplayGame(mostRecentGame, minScore, maxScore, opponentMinScore, opponentMaxScore);
        }
        else
        {
            Debug.LogWarning("No PVP games were found, will not autoplay");
        }
    }

    /// <summary>
    /// Picks the gifting game with the latest LastMoveDate from YourTurnGames and autoplays it.
    /// </summary>
    [CommandHandler(Name="AutoplayGG", Description = "Autoplay a Gifting Game")]
    public void AutoplayGiftingGame(int minScore, int maxScore, int opponentMinScore, int opponentMaxScore)
    {
        GamesManager gamesManager = CommonServiceFactory.GetService<GamesManager>();
        if (gamesManager.YourTurnPVPGames == null)
        {
            Debug.LogWarning("Your turn pvp games list does not exist");
            return;
        }

        GameInfoDto mostRecentGame = SelectMostRecentGame(gamesManager.YourTurnGames, true);

        if (mostRecentGame != null)
        {
            AutoplayGame(mostRecentGame, minScore, maxScore, opponentMinScore, opponentMaxScore);
        }
        else
        {
            Debug.LogWarning("No gifting games were found, will not autoplay");
        }
    }

    /// <summary>
    /// Keeps only games whose IsGiftingGame equals onlyGiftingGame, then returns the one with the
    /// latest LastMoveDate, or null when none match. On a tie the earlier-listed game wins, because
    /// only a strictly later date replaces it. Example: dates 3, 5, 5 return the first game dated
    /// 5.
    /// </summary>
    private GameInfoDto SelectMostRecentGame(IEnumerable<GameInfoDto> games, bool onlyGiftingGame)
    {
        List<GameInfoDto> filteredGames = new List<GameInfoDto>();

        foreach (GameInfoDto game in games)
        {
            if (game.IsGiftingGame == onlyGiftingGame)
            {
                filteredGames.Add(game);
            }
        }

        GameInfoDto mostRecentGame = null;
        foreach (var game in filteredGames)
        {
            if (mostRecentGame == null)
            {
                mostRecentGame = game;
                continue;
            }

            if (game.LastMoveDate > mostRecentGame.LastMoveDate)
            {
                mostRecentGame = game;
            }
        }
        return mostRecentGame;
    }

    /// <summary>
    /// Asks the server to raise a gifting-game-available event for the given dice and logs the
    /// response.
    /// </summary>
    [CommandHandler(Name = "ggEvent", Description = "Trigger a GiftingGameAvailable event with the specified vanity dice")]
    public void TriggerGiftingGameAvailableEvent(string vanityDice)
    {
        NetworkRequest request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().TestGiftingGameAvailableEvent(vanityDice, delegate(Response response) {
            if (response == null) {
                Debug.LogWarning("Empty response");
            } else if (response.Error != null) {
                Debug.LogWarning(response.Error);
            } else {
                Debug.Log("response.IsSuccess = " + response.IsSuccess);
            }
        });
        NetworkService.QueueNetworkRequest(request);
    }
}
