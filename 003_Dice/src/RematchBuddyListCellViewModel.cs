/*
 * View model for one row of a rematch list. The row is backed by one of three data shapes: a buddy
 * entry, a friend record, or an invitable friend. SetData stores the raw object, picks a cell type
 * from its runtime type, caches incentive texts, loads the vanity frame and raises every property,
 * and the bindable properties then switch on that cell type to read the raw object. The profile
 * picture loads when the content becomes visible and falls back to a default when hidden, and the
 * setter releases sprites that came from the texture manager. PlayBuddy starts a game by Facebook
 * invite, buddy request or phantom request, and each created-game response is handed to EnterGame,
 * which downloads the game and opens the gameboard.
 */
using Facebook.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.UI;
using UnityEngine;
using TorneVik;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Object = UnityEngine.Object;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using System;
using Dice.Client.Modules.Game;
using RentaFen;
using Debug = UnityEngine.Debug;

public class RematchBuddyListCellViewModel : ViewModel
{
    /// <summary>
    /// Chosen in SetData from the runtime type of the data object; every property below branches on
    /// it.
    /// </summary>
    public enum CellType { Buddy, Friend, InvitableFriend }


    /// <summary>
    /// The raw data object; the typed accessors below cast it and are only meant to be read when
    /// _cellType matches.
    /// </summary>
    private object _rawInfo;

    private Sprite _playerProfilePicture;
    private Sprite _playerVanityFrame;
    /// <summary>
    /// True while the picture is a static default rather than one loaded by the texture manager;
    /// the PlayerProfilePicture setter reads it to decide whether the old sprite must be released.
    /// </summary>
    private bool _isDefaultPlayerProfilePicture;
    /// <summary>
    /// Blue play-text colour for friend and invitable rows, built from 0-255 channel values; the
    /// green below is for buddy rows.
    /// </summary>
    private Color _friendPlayColor = new Color(1f / 255f, 85f / 255f, 140f / 255f, 1f);
    private Color _buddyPlayColor = new Color(49f / 255f, 168f / 255f, 46f / 255f, 1f);

    private CellType _cellType;
    private Sprite _commodityTexture;
    /// <summary>
    /// Set in the Unity inspector and exposed unchanged through SecondaryTextColor.
    /// </summary>
    [SerializeField]
    private Color _secondaryTextColor;
    /// <summary>
    /// Built in SetData only for invitable friends and returned by CommodityCost.
    /// </summary>
    private IList<CommodityText> _cachedCommodityTexts;

    public RematchBuddyListCellViewModel()
    { }

    protected override void Start()
    {
        base.Start();
        
        // Re-raises PlayerName whenever the registered version-change handler fires, so bound
        // views re-read the name and presence text.
        this.RegisterVersionChangeHandler((_) => this.RaisePropertyChanged("PlayerName", PlayerName));
    }

    private FriendDto _friendInfo
    {
        // A direct cast throws for any other non-null type, so callers check the cell type first.
        get { return (FriendDto)_rawInfo; }
    }

    private InvitableFriendDto _invitableFriendInfo
    {
        // An 'as' cast gives null for other types instead of throwing, which lets EnterGame pass
        // it for every cell type.
        get { return _rawInfo as InvitableFriendDto; }
    }
    
    private BuddyListItem _buddyInfo
    {
        get { return (BuddyListItem)_rawInfo; }
    }

    private void LoadProfilePicture()
    {
        var staticImages = TorneVik.Common.CommonServiceFactory.GetService<StaticImages>();

        // _rawInfo is checked first because PictureUrl would dereference the casts on null data.
        // With no user id the default picture is chosen with -1.
        if (_rawInfo == null || String.IsNullOrEmpty(PictureUrl))
        {
            PlayerProfilePicture = staticImages.GetDefaultProfilePicture(UserId ?? -1);
            // The flag is set after the assignment on purpose: the setter still sees the old flag
            // and can release a previously loaded sprite.
            _isDefaultPlayerProfilePicture = true;
            return;
        }

        // The sprite loads asynchronously in a coroutine on this component; a null result falls
        // back to the default picture.
        StartCoroutine(TorneVik.Common.CommonServiceFactory.GetService<Dice.Client.TextureManager>().GetSprite(PictureUrl, true, (sprite) =>
        {
            if (sprite == null)
            {
                PlayerProfilePicture = staticImages.GetDefaultProfilePicture(UserId ?? -1);
                _isDefaultPlayerProfilePicture = true;
                return;
            }

            PlayerProfilePicture = sprite;
            // Assigning through the setter first releases any earlier loaded sprite before the
            // flag marks the new one as loaded.
            _isDefaultPlayerProfilePicture = false;
        }));
    }

    private void LoadFrame(EquippedVanityItems items)
    {
        var vanityManager = TorneVik.Common.CommonServiceFactory.GetService<VanityItemManager>();
        // The frame sprite arrives by callback; a null texture is replaced by the default frame so
        // the row never keeps an empty frame.
        vanityManager.LoadVanityFrameSprite(items, texture =>
        {
            var staticImages = TorneVik.Common.CommonServiceFactory.GetService<StaticImages>();
            PlayerVanityFrame = texture == null ? staticImages.DefaultVanityFrameSprite : texture;
        });
    }


    protected override void OnContentVisible()
    {
        base.OnContentVisible();
        LoadProfilePicture();
    }

    /// <summary>
    /// Swaps in the default picture when the row scrolls out of view. Because the flag is still
    /// false during the assignment, the setter releases the loaded sprite first.
    /// </summary>
    protected override void OnContentHidden()
    {
        base.OnContentHidden();

        var staticImages = TorneVik.Common.CommonServiceFactory.GetService<StaticImages>();
        PlayerProfilePicture = staticImages.GetDefaultProfilePicture(UserId ?? -1);
        _isDefaultPlayerProfilePicture = true;
    }

    [SupportedDataTypes(typeof(BuddyListItem), typeof(FriendDto), typeof(InvitableFriendDto))]
    public override void SetData(object data)
    {
        // Null data is stored and then returns early. The previous cell type stays in place and no
        // property change is raised.
        base.SetData(data);
        _rawInfo = data;


        if (data is BuddyListItem)
        {
            _cellType = CellType.Buddy;
        }
        else if (data is FriendDto)
        {
            _cellType = CellType.Friend;
        }
        else if (data is InvitableFriendDto)
        {
            _cellType = CellType.InvitableFriend;
        }
        else
        {
            if (data == null)
            {
                return;
            }

            // An unsupported type is only logged; the method continues with whatever cell type was
            // set before.
            Debug.LogError("This cell has been sent an illegal type: " + data.GetType().ToString());
        }

        if (_cellType == CellType.InvitableFriend)
        {
            // Each incentive becomes a CommodityText with an empty label, its quantity and its
            // commodity key.
            _cachedCommodityTexts = _invitableFriendInfo.Incentives.Select(incentive => new CommodityText(string.Empty, incentive.Quantity, incentive.CommodityKey)).ToList();
        }

        // Only friend and buddy rows carry equipped vanity items; every other case, including a
        // null item set, gets the default frame.
        if (_cellType == CellType.Friend && _friendInfo != null && _friendInfo.EquippedVanityItems != null)
        {
            LoadFrame(_friendInfo.EquippedVanityItems);
        }
        else if (_cellType == CellType.Buddy && _buddyInfo != null && _buddyInfo.EquippedVanityItems != null)
        {
            LoadFrame(_buddyInfo.EquippedVanityItems);
        }
        else
        {
            var staticImages = TorneVik.Common.CommonServiceFactory.GetService<StaticImages>();
            PlayerVanityFrame = staticImages.DefaultVanityFrameSprite;
        }

        // Raised last so bound views read the new cell type, cached texts and frame together.
        RaiseAllPropertiesChanged();
    }

    private void InviteFriend(InvitableFriendDto invitableFriend)
    {

        var fbManager = TorneVik.Common.CommonServiceFactory.GetService<FacebookManager>();

        // If the invite is cancelled, nothing happens. An error shows an alert. When there are
        // recipients, a phantom game starts with the first one. With no recipients, outside the
        // editor the response is silently ignored.
        fbManager.InviteFriend(invitableFriend, delegate(IAppRequestResult gameResponse)
        {
            if (gameResponse.Cancelled)
                return;

            if (gameResponse.Error != null)
            {
                Debug.LogError("Error creating game from API: " + gameResponse.Error);
                DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("GameCreateError",
                        "Sorry!",
                        "Shown when a game has failed to be created per failed response from the server"),

                    Message =
                        (LocalizationManager.GetString("GameCreateErrorMessage",
                            "We ran into an error while starting your game on our servers. Please try again in a moment.",
                            "Shown when a game has failed to be created per failed response from the server.")),
                });
            }
            else if (gameResponse.To.NullSafeAny())
            {
                StartPhantomGame(gameResponse.To.First());
            }
            else if (Application.isEditor)
            {
                Debug.Log("You cannot start Phantom games in Editor.");
            }
        });
    }

    /// <summary>
    /// The popup and the fullscreen transition are opened before the request and closed in its
    /// callback, whatever the response, before EnterGame runs.
    /// </summary>
    private void StartPhantomGame(string phantomUserId)
    {
        var popup = new IndeterminateOperationPopup();

        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));

        // A phantom game is created as Wild type with the RematchList start context, for the given
        // id string.
        var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
                                                    .CreatePhantomGame(phantomUserId, PhantomUserType.Wild, StartContext.RematchList,
                                                    delegate (Response<GameGetResponse> gameResponse)
                                                    {
                                                        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                                                        popup.ReleaseReservation();
                                                        EnterGame(gameResponse);
                                                    });

        NetworkService.QueueNetworkRequest(networkRequest);

    }

    /// <summary>
    /// Error responses show the create-game alert. Data with a game id triggers a download under a
    /// second transition and popup, and a response with neither is only logged.
    /// </summary>
    private void EnterGame(Response<GameGetResponse> gameResponse)
    {
        if (gameResponse.Error != null)
        {
            Debug.LogError("Error creating game from API: " + gameResponse.Error);
            DomainEvents.Raise(new AlertEvent
            {
                Title = LocalizationManager.GetString("GameCreateError",
                    "Sorry!",
                    "Shown when a game has failed to be created per failed response from the server"),

                Message =
                    (LocalizationManager.GetString("GameCreateErrorMessage",
                        "We ran into an error while starting your game on our servers. Please try again in a moment.",
                        "Shown when a game has failed to be created per failed response from the server.")),
            });
        }
        else if (gameResponse.Data != null)
        {
            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
            var transitionPopup = new IndeterminateOperationPopup();

            CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameResponse.Data.Game.GameId, (error, game) =>
            {
                DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                transitionPopup.ReleaseReservation();
                // A null game without an error is logged separately, but both cases show the same
                // open-game alert.
                if (error != null || game == null)
                {
                    if (game == null)
                    {
                        Debug.LogError("Null received for GetGame even though there was no error reported");
                    }
                    DomainEvents.Raise(new AlertEvent() { Title = LocalizationManager.GetString("OpenGameErrorTitle"), Message = LocalizationManager.GetString("OpenGameErrorMessage") });
                }
                else
                {
                    CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
                    {
                        gameboardView.Game = game;
                        // Null for buddy and friend rows, since the accessor uses an 'as' cast.
                        gameboardView.InvitableFriend = _invitableFriendInfo;
                        gameboardView.Show(false);
                    });
                }
            });
        }
        else
        {
            Debug.Log("Got response with null data");
        }
    }

    public void PlayBuddy()
    {
        // Invitable friends have no user id, so they go through the Facebook invite instead.
        if (_cellType == CellType.InvitableFriend)
        {
            InviteFriend(_invitableFriendInfo);
            return;
        }

        // Buddies and friends with a user id get a buddy game request. A friend whose UserId is
        // null falls through to a phantom game keyed by its Facebook uid.
        if (UserId != null)
        {
            var popUp = new IndeterminateOperationPopup();

            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
            var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
                .CreatePvpBuddyGame(UserId.Value, StartContext.RematchList, false,
                    delegate (Response<GameGetResponse> gameResponse)
                    {
                        DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                        popUp.ReleaseReservation();
                        EnterGame(gameResponse);
                    });
            NetworkService.QueueNetworkRequest(networkRequest);
        }
        else if (_rawInfo is FriendDto)
        {
            StartPhantomGame(_friendInfo.FacebookUid.ToString());
        }
    }

    public void RemoveBuddyFromRematchList()
    {
        // Only buddy rows can be removed, matching AllowDelete; removal is delegated to the
        // RematchBuddyViewModel service with the buddy item.
        if (_cellType != CellType.Buddy)
        {
            return;
        }

        TorneVik.Common.CommonServiceFactory.GetService<RematchBuddyViewModel>().RemoveBuddyFromList(_buddyInfo);
    }

    public Sprite PlayerProfilePicture
    {
        get { return _playerProfilePicture; }
        set
        {
            // The old sprite is released only when it is being replaced, exists, and was loaded
            // through the texture manager rather than taken from static defaults.
            if (value != _playerProfilePicture && _playerProfilePicture != null && !_isDefaultPlayerProfilePicture)
            {
                var textureManager = TorneVik.Common.CommonServiceFactory.GetService<Dice.Client.TextureManager>();
                // The field is passed by reference to the release call and is then overwritten
                // with the new value below.
                textureManager.ReleaseSprite(ref _playerProfilePicture);
            }
            
            _playerProfilePicture = value;
            
            RaisePropertyChanged("PlayerProfilePicture", _playerProfilePicture);
        }
    }

    public Sprite PlayerVanityFrame
    {
        get { return _playerVanityFrame; }
        set
        {
            _playerVanityFrame = value;
            RaisePropertyChanged("PlayerVanityFrame", PlayerVanityFrame);
        }
    }

    public bool AllowDelete
    {
        // Only allow the buddy to be deleted from the list if it's a buddy.
        get { return _cellType == CellType.Buddy; }
    }

    public String PictureUrl
    {
        get
        {
            // Buddies and friends expose a large picture URL and invitable friends a single URL.
            // Any other value returns null, which makes LoadProfilePicture use the default
            // picture.
            switch (_cellType)
            {
                case CellType.Buddy:
                    return _buddyInfo.PictureUrlLarge;
                case CellType.Friend:
                    return _friendInfo.PictureUrlLarge;
                case CellType.InvitableFriend:
                    return _invitableFriendInfo.PictureUrl;
                default:
                    return null;
            }
        }
    }

    public String PlayerName
    {
        get
        {
            switch (_cellType)
            {
                case CellType.Buddy:
                    // The presence string is prefixed directly to the name with no separator;
                    // invitable friends show the bare name.
                    return _buddyInfo.GetPresenceString() + _buddyInfo.Name;
                case CellType.Friend:
                    return _friendInfo.GetPresenceString() + _friendInfo.Name;
                default:
                    return _invitableFriendInfo.Name;
            }
        }
    }

    public Int32? UserId
    {
        get
        {
            // Null data gives null, and so do invitable friends, which reach the final return.
            if (_rawInfo == null)
                return null;

            if (_cellType == CellType.Buddy)
                return _buddyInfo.Id;

            if (_cellType == CellType.Friend)
                return _friendInfo.UserId;

            return null;
        }
    }

    public bool IsInvitableFriend
    {
        get { return _cellType == CellType.InvitableFriend; }
    }

    public string PlayerSubtitle
    {
        get
        {
            if (_cellType == CellType.Friend)
            {
                return LocalizationManager.GetString("FBFriendRematchSubtitle", "Play me now", "Subtitle under a user's name in Rematch View.");
            }

            if (_cellType == CellType.Buddy)
            {
                var gamesManager = CommonServiceFactory.GetService<GamesManager>();

                // Counts unfinished games against this buddy. With three such games and one on
                // your turn, the default text reads "Currently Playing 3 Games- Your Turn".
                int activeGamesCount = gamesManager.GameSummaries.Where(g => !g.IsGameOver && g.OpponentUserId == _buddyInfo.Id).Count();
                bool activeGamesIsYourTurn = gamesManager.GameSummaries.Where(g => !g.IsGameOver && g.OpponentUserId == _buddyInfo.Id && g.IsYourTurn).Any();

                if (activeGamesIsYourTurn)
                {
                    return string.Format(LocalizationManager.GetString("BuddyRematchSubtitleYourTurn", "Currently Playing {0} Games- Your Turn", "Subtitle under a buddy in rematch view, and it's your turn."), activeGamesCount);
                }

                // With no game awaiting your turn, the StartNewGame string is formatted with the
                // same count, which may be zero.
                return string.Format(LocalizationManager.GetString("StartNewGame"), activeGamesCount);
            }

            // Invitable friends show nothing without incentives. Otherwise the first incentive's
            // quantity and its commodity sprite are formatted into the localized text with
            // LeanFormat.
            return _invitableFriendInfo.Incentives.NullSafeCount() == 0 ? string.Empty : LocalizationManager.GetString("FBInviteRematchSubtitle", "Earn: ~~", "Subtitle under a name to Invite FB User")
                .LeanFormat(_invitableFriendInfo.Incentives[0].Quantity, CommodityStringHelper.GetSprite(_invitableFriendInfo.Incentives[0].CommodityKey)); 

        }
    }

    public IEnumerable<CommodityText> CommodityCost
    {
        get
        {
            if (_cellType != CellType.InvitableFriend)
            {
                return Enumerable.Empty<CommodityText>();
            }

            // Returns the list cached by the last SetData call rather than rebuilding it from the
            // data.
            return _cachedCommodityTexts.AsEnumerable();
        }
    }

    public Color SecondaryTextColor
    {
        get { return _secondaryTextColor; }
    }

    public Color PlayTextColor
    {
        // Buddy rows get green play text, and friend and invitable rows share the blue.
        get { return _cellType == CellType.Buddy ? _buddyPlayColor : _friendPlayColor; }
    }
}
