/*
 * Shows one player's avatar picture, vanity frame and level badge, taken from the PlayerDto passed
 * to SetPlayer. While the component is inactive, SetPlayer, user-info updates and awards changes
 * only set a dirty flag. Each OnEnable resets to placeholder sprites and starts Init, which waits
 * for login and for vanity-item updates to finish, then populates. PopulateAvatar loads picture
 * and frame asynchronously and raises a property change as each arrives. For the logged-in user,
 * level comes from AwardsManager and the frame from the equipped item; for others both come from
 * the DTO.
 */
using RentaFen;
using TorneVik.Dice.Common;
using TorneVik.Client.Services;
using UnityEngine;
using TorneVik.Common;
using System.Collections;
using Dice.Client;
using System;
using System.Collections.Generic;
using Dice.Client.Analytics;

public class AvatarViewModel : ViewModel {

	[SerializeField] private bool _shouldOpenStats = true;

	protected PlayerDto _playerDto;
	private Sprite _playerAvatar;
	private Sprite _playerVanityFrame;
	private int _playerLevel;
	private Sprite defaultProfilePicture;

	private int _loadedPlayerPictureUserId;
	/// <summary>
	/// Key of the frame sprite last loaded. LoadAvatarImages skips reloading the same key. Cleared
	/// on enable and on unload so the next load always runs.
	/// </summary>
	private string _loadedPlayerVanityFrameCommodityKey;
	protected bool _isDirty;
	private IDomainEventHandler<UserInfoUpdatedEvent> _userInfoUpdatedHandler;

	public AvatarViewModel() {

	}

	protected override void Start() {
		base.Start ();
		// Stored so OnDestroy can unregister it. Reacts only to updates for the user currently
		// shown.
		_userInfoUpdatedHandler = DomainEvents.RegisterDomainEventHandler<UserInfoUpdatedEvent>(evt => {
			if(evt.User != null && _playerDto != null && evt.User.Id == _playerDto.UserId) {
				SetPlayer(DataTransferObjectShims.DeviceUserInfoToPlayerDto(evt.User));
				_isDirty = true;
			}
		});
	}

	protected override void OnDestroy() {
		base.OnDestroy();
		DomainEvents.UnregisterDomainEventHandler(_userInfoUpdatedHandler);
	}

	public void SetPlayer(PlayerDto player) {
		// Compares references. Passing the same instance keeps the current sprites but still
		// repopulates or marks dirty. A null player logs a warning, and PopulateAvatar then does
		// nothing.
		if(_playerDto != player) {
			_playerDto = player;

			if (_playerDto == null) {
				Debug.LogWarning ("Null Player info passed to AvatarViewModel");
			} else {
				_playerAvatar = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_playerDto.UserId);
				_playerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
			}
		}

		if(isActiveAndEnabled) {
			PopulateAvatar();
		} else {
			_isDirty = true;
		}
	}

	protected override void OnEnable() {
		base.OnEnable();
		// Placeholders stay visible while Init waits.
		_playerAvatar = CommonServiceFactory.GetService<StaticImages>().AlternateProfilePictureSprite;
		_playerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
		_loadedPlayerVanityFrameCommodityKey = null;
		_isDirty = true;
		StartCoroutine(Init());
	}

	private IEnumerator Init() {
		yield return new WaitWhile(() => !Singleton<UserService>.Instance.IsLoggedIn);
		yield return new WaitWhile(() => CommonServiceFactory.GetService<VanityItemManager>().IsUpdating);

		// Removing before adding keeps repeated enables from stacking handlers.
		CommonServiceFactory.GetService<AwardsManager> ().OnPropertyChanged -= OnAwardsPropertyChanged;
		CommonServiceFactory.GetService<AwardsManager> ().OnPropertyChanged += OnAwardsPropertyChanged;

		// OnEnable always sets the flag, so every enable populates once the waits finish.
		if(_isDirty) {
			PopulateAvatar();
			_isDirty = false;
		}
	}

	private void OnAwardsPropertyChanged(string propertyName) {
		// Unity's overloaded equality reports a destroyed component as null. The handler then
		// unsubscribes itself instead of touching a dead object.
		if (this == null) {
			CommonServiceFactory.GetService<AwardsManager> ().OnPropertyChanged -= OnAwardsPropertyChanged;
			return;
		}
		{
			if (propertyName == "Awards" && _playerDto != null && _playerDto.UserId == Singleton<UserService>.Instance.User.Id) {
				if(isActiveAndEnabled){
					PopulateAvatar();
				} else {
					_isDirty = true;
				}
			}
		}
	}

	private void PopulateAvatar() {
		if (_playerDto != null)
		{
			LoadAvatarImages ();
			AwardsManager awardsManager = CommonServiceFactory.GetService<AwardsManager> ();
			VanityItemManager vanityItemManager = CommonServiceFactory.GetService<VanityItemManager> ();
			// For the logged-in user, the equipped frame comes from the domain lookup and
			// overrides the DTO frame once loaded.
			if (_playerDto.UserId == Singleton<UserService>.Instance.User.Id) {
				_playerLevel = awardsManager.Level;
				StartCoroutine (vanityItemManager.GetEquippedCommodityKeyFromDomain (VanityItem.VanityItemType.VanityFrames.ToString (), (key) => {
					vanityItemManager.LoadVanityFrameSpriteFromCommodityKey (key, (texture) => { 
						_loadedPlayerVanityFrameCommodityKey = key;
						_playerVanityFrame = texture; 
						RaisePropertyChanged ("PlayerVanityFrame", PlayerVanityFrame);
					});
				}));
			} else {
				_playerLevel = _playerDto.Level;
			}

			RaisePropertyChanged ("Level", Level);
			RaisePropertyChanged ("ShowLevel", ShowLevel);
			RaisePropertyChanged ("BadgeTitleColor", BadgeTitleColor);
			RaisePropertyChanged ("LevelImage", LevelImage);
		}
	}

	private void LoadAvatarImages() {
		// The logged-in user's temporary profile sprite is used in place of a download.
		if(DynamicImages.PlayerTempProfileSprite != null && _playerDto.UserId == Singleton<UserService>.Instance.User.Id) {
			_playerAvatar = DynamicImages.PlayerTempProfileSprite;
			RaisePropertyChanged("PlayerAvatar", PlayerAvatar);
		} else {
			StartCoroutine(LoadPlayerProfilePicture(texture => {
				_playerAvatar = texture;
				RaisePropertyChanged("PlayerAvatar", PlayerAvatar);
			}));
		}
		string equippedFrame = _playerDto.EquippedVanityItems.GetCommodityKeyForVanityFrame ();
		// No load happens when the DTO has no frame, uses the classic frame, or names the key
		// already loaded. A null texture leaves the current frame.
		if (!string.IsNullOrEmpty (equippedFrame) && equippedFrame != VanityItemManager.ClassicVanityFrameCommodityKey && _loadedPlayerVanityFrameCommodityKey != equippedFrame) {
			CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey (equippedFrame, (texture) => { 
				if(texture != null) {
					_loadedPlayerVanityFrameCommodityKey = equippedFrame;
					_playerVanityFrame = texture; 
					RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
				}
			});
		}
	}

	public Sprite PlayerAvatar {
		get { return _playerAvatar;}
	}

	public Sprite PlayerVanityFrame {
		get { return _playerVanityFrame; }
	}

	public int Level {
		get { return _playerLevel; }
	}

	public Color BadgeTitleColor {
		get {
			return CommonServiceFactory.GetService<StaticImages> ().GetBadgeTitleColorForLevel(_playerLevel);
		}
	}

	public Sprite LevelImage {
		get {
			return CommonServiceFactory.GetService<StaticImages> ().LevelBadgeImageSprite(_playerLevel);
		}
	}
		
	public bool ShowLevel {
		// A level of 0 or below hides the badge.
		get { return _playerLevel > 0; }
	}

	public bool IsClickable {
		get { return _shouldOpenStats; }
	}

	protected virtual IEnumerator LoadPlayerProfilePicture(Action<Sprite> handler) {
		var pictureUrl = GetPictureUrl();
		// With no URL, the default picture for the user id is returned at once.
		if (string.IsNullOrEmpty(pictureUrl)) {
			handler(CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_playerDto.UserId));
			yield break;
		} else {
			yield return StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(pictureUrl, true, (sprite) => {
				handler(sprite);
			}));
		}
	}

	private string GetPictureUrl() {

		// Picks the largest non-empty URL. Example: empty large and a set medium returns medium;
		// all three empty returns an empty string.
		return string.IsNullOrEmpty(_playerDto.PictureUrlLarge) ? string.IsNullOrEmpty(_playerDto.PictureUrlMedium) ? string.IsNullOrEmpty(_playerDto.PictureUrlSmall) ? string.Empty : _playerDto.PictureUrlSmall : _playerDto.PictureUrlMedium : _playerDto.PictureUrlLarge;
	}

	public void OpenStats()
	{
		// Ignored while the current root view is transitioning or when _shouldOpenStats is false.
		if (!CurrentViewTransitioning && _shouldOpenStats)
		{
			// The push may happen later, once a StatsHeaderViewModel service exists.
			ServiceUtility.WaitForService<StatsHeaderViewModel>(statsView =>
			{
				RaiseTrigger("HeaderButton");
				statsView.SetStatsSettings(false, true, _playerDto);
				CommonServiceFactory.GetService<RootViewStack>().Push(statsView, false, true);				
			});
		}
	}

	public bool CurrentViewTransitioning
	{
		get
		{
			return CommonServiceFactory.GetService<RootViewStack>().Current.IsTransitioning;
		}
	}

	public void UnloadAvatar() {
		// Requires a player to be set. This changes the DTO object itself, so every holder of that
		// instance sees UserId -1, and later user-info updates no longer match it.
		_playerDto.UserId = -1;
		_playerAvatar = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_playerDto.UserId);
		RaisePropertyChanged("PlayerAvatar", PlayerAvatar);
		_playerVanityFrame = CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
		RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
		_loadedPlayerVanityFrameCommodityKey = null;
	}
}
