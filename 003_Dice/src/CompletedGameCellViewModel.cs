/*
 * Presents one finished game as a list cell. SetData takes a GameInfoDto, resets the opponent
 * picture to a default sprite, starts a download of the real picture when a URL is present, and
 * loads level and vanity frame from whichever player matches OpponentUserId. The sprite downloads
 * and the vanity frame load finish in callbacks that raise only the property they change. A domain
 * event handler registered in Start re-raises every property when an entity equal to the current
 * game is received, and OnDestroy unregisters it. OpenGame fetches the full game and shows the PvP
 * gameboard, guarded by IsLoading; Dismiss claims the game's rewards before transitioning out.
 */
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;
using Dice.Client.Modules.UI;
using Newtonsoft.Json;

public class CompletedGameCellViewModel : ViewModel {
	#region private variables
	GameInfoDto _gameInfo;
	
	Sprite _opponentPicture;
	Sprite _opponentVanityFrame;
	int _opponentLevel;
    /// <summary>
    /// Fetched once, on the first SetData, using that game's OpponentUserId; later SetData calls
    /// keep this sprite even when the opponent changes.
    /// </summary>
    Sprite defaultProfilePicture;

	bool _isLoading = false;
	
	IDomainEventHandler<DomainEntityReceivedEvent<GameInfoDto>> _entityChangeHandler;
	#endregion
	#region ViewModel overrides
	
	public CompletedGameCellViewModel()
	{
	}
	
	protected override void Start()
	{
		base.Start ();
        
        // The handler is kept in a field so OnDestroy can unregister exactly this instance.
        _entityChangeHandler = DomainEvents.RegisterDomainEventHandler<DomainEntityReceivedEvent<GameInfoDto>>(evt => {
			if(evt.Entity == _gameInfo){
				RaiseAllPropertiesChanged();
			}
		});
        
	}
	
	protected override void OnDestroy ()
	{
		base.OnDestroy ();

        // Null when Start never ran, so there is nothing to unregister.
        if(_entityChangeHandler != null) {
    		DomainEvents.UnregisterDomainEventHandler(_entityChangeHandler);
        }
	}

	public override void SetData (object data)
	{
		base.SetData (data);
		_gameInfo = (GameInfoDto)data;
		
        if(defaultProfilePicture == null) {
            defaultProfilePicture = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_gameInfo.OpponentUserId);
        }
        // A previously downloaded texture is released before switching back to the default; the
        // default sprite itself is never released here.
        if(_opponentPicture != null && _opponentPicture != defaultProfilePicture) {
            CommonServiceFactory.GetService<TextureManager>().ReleaseTexture(_opponentPicture.texture);
        }
        _opponentPicture = defaultProfilePicture;

		// Without a medium picture URL the default sprite stays as the picture.
		if(!string.IsNullOrEmpty(_gameInfo.OpponentPictureUrlMedium)){
			GetOpponentPicture();
		}

		// When neither player matches OpponentUserId, level and vanity frame keep the values from
		// the previous SetData on this cell.
		if(_gameInfo.Player1 != null && _gameInfo.Player1.UserId == _gameInfo.OpponentUserId) {
			LoadOpponent(_gameInfo.Player1);
		}else if(_gameInfo.Player2 != null && _gameInfo.Player2.UserId == _gameInfo.OpponentUserId) {
			LoadOpponent(_gameInfo.Player2);
		}
		
		RaiseAllPropertiesChanged();
	}

	[RaisesViewModelProperty]
	public Sprite OpponentPicture 
	{
		get
		{
			return _opponentPicture;
		}
	}

	[RaisesViewModelProperty]
	public Sprite OpponentVanityFrame 
	{
		get
		{
			if (_opponentVanityFrame != null) {
				return _opponentVanityFrame;
			} else {
				// Used while the vanity frame has not loaded or when the opponent has none
				// equipped.
				return CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
			}
		}
	}
	[RaisesViewModelProperty]
	public Sprite LevelImage
	{
		get 
		{
			return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_opponentLevel);
		}
	}

	[RaisesViewModelProperty]
	public string OpponentName
	{
		get { 
			if(_gameInfo == null) return null;
			return LocalizationManager.SwapSearchingText(_gameInfo.OpponentName); 
		}
	}
	
	[RaisesViewModelProperty]
	public bool IsLoading
	{
		get {
			return _isLoading;
		}		
		set {
			_isLoading = value;
			// Raises on every assignment, even when the value does not change.
			RaisePropertyChanged("IsLoading", value);
		}
	}
	
	#endregion

	#region Private methods

	void LoadOpponent(PlayerInfoDto player) {
        if(player != null) {
            _opponentLevel = player.Level;
            if (player.EquippedVanityItems != null) {
                string key = player.EquippedVanityItems.GetCommodityKeyForVanityFrame();
                // The sprite arrives later in the callback, so the frame property is raised there
                // rather than through SetData's RaiseAllPropertiesChanged.
                CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(key, texture => {
                    _opponentVanityFrame = texture;
                    RaisePropertyChanged("OpponentVanityFrame", OpponentVanityFrame);
                });
            }
        }
	}

	void GetOpponentPicture() {

		TextureManager textureManager =	CommonServiceFactory.GetService<TextureManager>();

		// When called from SetData the picture was just reset to the default, so nothing is
		// released at that point.
		if(_opponentPicture != null && _opponentPicture != defaultProfilePicture) {
			textureManager.ReleaseTexture(_opponentPicture.texture);
		}
        
        // Coroutines need an active game object; on an inactive cell no download starts and the
        // default picture remains.
        if (this.gameObject.activeInHierarchy) {
			StartCoroutine(textureManager.GetSprite(_gameInfo.OpponentPictureUrlMedium, true, texture => {
				_opponentPicture = texture;
                RaisePropertyChanged("OpponentPicture", OpponentPicture);
			}));
		}
	}

	void DownloadAndTransitionToGame (string gameId)
	{
		CommonServiceFactory.GetService<GamesManager> ().DownloadGame (gameId, (error, game) => {
			// Cleared before the branch so that OpenGame works again after both success and
			// failure.
			IsLoading = false;
			
			if (error != null || game == null) {
				// A null game with no error is logged and then handled as a failure.
				if(game == null){
					UnityEngine.Debug.LogWarning("Null received for GetGame even though there was no error reported");
				}
				DomainEvents.Raise (new AlertEvent () {
					Title = LocalizationManager.GetString ("OpenGameErrorTitle"),
					Message = LocalizationManager.GetString ("OpenGameErrorMessage"),
				});
			} else {
				CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView => {
					gameboardView.Game = game;
					gameboardView.Show();
				});
			}
		});
	}

	#endregion

	#region Actions
	
	public void OpenGame ()
	{
		// Ignores repeated taps while a download is in progress.
		if (IsLoading) {
			return;
		}		
		IsLoading = true;
		DownloadAndTransitionToGame(_gameInfo.GameId);
	}

	public void Dismiss ()
	{
		ClaimReward();
        TransitionOut(false);
	}

	void ClaimReward ()
	{
		CommonServiceFactory.GetService<EventManager>().ClaimRewardsForGameId(_gameInfo.GameId);
	}

	string GetRewardId ()
	{
		var eventManager = CommonServiceFactory.GetService<EventManager>();
		Dictionary<string,string> dict = new Dictionary<string, string>();

		// Each reward's Metadata is parsed as a JSON string dictionary; e.g. metadata
		// {"gameId":"g1"} on a cell for game "g1" returns that reward's RewardId, and null is
		// returned when no entry matches.
		foreach (var entry in eventManager.UnclaimedRewards) {
			if (!string.IsNullOrEmpty (entry.Metadata)) {
				dict = JsonConvert.DeserializeObject<Dictionary<string, string>> (entry.Metadata);
				string value = string.Empty;
				if (dict.TryGetValue ("gameId", out value)) {
					if (value == _gameInfo.GameId) {
						return entry.RewardId;
					}
				}
			}
		}
		return null;
	}
	
	#endregion

	#region LevelImage support
	[RaisesViewModelProperty]
	public int Level
	{
		get { return _opponentLevel; }
	}
	
	[RaisesViewModelProperty]
	public Color BadgeTitleColor
	{
		get
		{
			return CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(_opponentLevel);
		}
	}
	
	[RaisesViewModelProperty]
	public bool ShowLevel
	{
		get
		{
            if (_gameInfo == null) return true;
			// The level is hidden for local and ranked games, and shown while no game data is set.
			return !_gameInfo.IsLocalGame() && !IsRanked;
		}
	}
	
	[RaisesViewModelProperty]
	public bool IsRanked
	{
		get { 
			if(_gameInfo == null) return false;
			return _gameInfo.IsRanked; }
	}
	#endregion
}
