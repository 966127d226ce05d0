/*
 * Shows one suggested opponent on a card and lets the player start a game against them. Start gets
 * the shared services and subscribes to SuggestedUsersManager changes. It shows the default
 * picture and frame, then takes a suggestion if one is available. The SuggestedMatch setter is the
 * central point. Null moves the card out. A new user moves it in and loads images at once if the
 * object is active. Otherwise it sets _isLoadImagesPending, and OnEnable does the loading later.
 * StartSuggestedMatch creates a game, shows the board, reports the user as challenged and moves on
 * to the next suggestion.
 */
using UnityEngine;
using TorneVik.Common;
using TorneVik;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Economy;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;

public class SuggestedMatchViewModel : RentaFen.ViewModel
{
    private SuggestedUser _suggestedMatch;
    private SuggestedUsersManager _suggestedUsersManager;

    private TextureManager _textureManager;
    private StaticImages _staticImages;
    private bool _isLoadImagesPending;

    private Sprite _userProfilePicture;
    public Sprite UserProfilePicture
    {
        get { return _userProfilePicture; }
        private set
        {
            _userProfilePicture = value;
            RaisePropertyChanged("UserProfilePicture", UserProfilePicture);
        }
    }

    private Sprite _userVanityFrame;
    public Sprite UserVanityFrame
    {
        get { return _userVanityFrame; }
        private set
        {
            _userVanityFrame = value;
            RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
        }
    }
    
    public SuggestedMatchViewModel() : base()
    {
        // constructor is called directly and clobbers Unity properties! Use Start
    }

    protected override void Start()
    {
        base.Start();

        _staticImages = CommonServiceFactory.GetService<StaticImages>();
        _textureManager = CommonServiceFactory.GetService<TextureManager>();

        _suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();
        // This subscription lets a later refresh of the suggestions list put a user on a card that
        // had none.
        _suggestedUsersManager.OnPropertyChanged += new System.Action<string>(OnSuggestedUsersManagerPropertyChanged);

        // When no user has been set yet, -1 is passed as the id for the default picture.
        int id = _suggestedMatch == null ? -1 : _suggestedMatch.Id;
        UserProfilePicture = _staticImages.GetDefaultProfilePicture(id);
        UserVanityFrame = _staticImages.DefaultVanityFrameSprite;

        if (_suggestedUsersManager.AreSuggestedUsersAvailable)
        {
            SuggestedMatch = _suggestedUsersManager.GetSuggestedUser();
        }
        RegisterVersionChangeHandler(evt => this.RaisePropertyChanged("UserDisplayName", UserDisplayName));
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // The setter sets this flag when a user arrives while the object is inactive. The load
        // then happens on the next enable.
        if (_isLoadImagesPending)
        {
            LoadImages();
            // Sends the same null notification the setter sends after loading, so both paths
            // refresh bindings in the same way.
            RaisePropertyChanged(null, null);
            _isLoadImagesPending = false;
        }
    }

    public void OnSuggestedUsersManagerPropertyChanged(string property)
    {
        // All other manager properties are ignored.
        if (property == "SuggestedUsers")
        {
            if (_suggestedUsersManager.AreSuggestedUsersAvailable)
            {
                SuggestedMatch = _suggestedUsersManager.GetSuggestedUser();
            }
        }
    }

    public SuggestedUser SuggestedMatch
    {
        get { return _suggestedMatch; }
        set
        {
            // Setting the same user again does nothing, so no images are reloaded.
            if (_suggestedMatch != value)
            {
                _suggestedMatch = value;
                if (_suggestedMatch == null)
                {
                    TransitionOut();
                }
                else
                {
                    Transition();
                    // Unity cannot start a coroutine on an inactive GameObject, and LoadImages
                    // starts one. That is why the load is deferred in that case.
                    if (gameObject.activeInHierarchy)
                    {
                        LoadImages();
                        RaisePropertyChanged(null, null);
                    }
                    else
                    {
                        _isLoadImagesPending = true;
                    }
                }
            }
        }
    }

    public void LoadImages()
    {
        // The frame is reset first so that the previous user's frame does not stay when the new
        // user has no frame or the load returns null.
        UserVanityFrame = _staticImages.DefaultVanityFrameSprite;

        if (_suggestedMatch != null)
        {
            if (!string.IsNullOrEmpty(_suggestedMatch.PictureMedium))
            {
                // The picture arrives later through the callback. Until then, the previous picture
                // stays on screen.
                StartCoroutine(_textureManager.GetSprite(_suggestedMatch.PictureMedium, true, (Sprite texture) =>
                                {
                                    UserProfilePicture = texture;
                                }));
            }
            else
            {
                UserProfilePicture = _staticImages.GetDefaultProfilePicture(_suggestedMatch.Id);
            }

            if (_suggestedMatch.EquippedVanityItems != null)
            {
                // This is requested only when the user has equipped vanity items. Otherwise the
                // default frame set above stays.
                CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(_suggestedMatch.EquippedVanityItems, (Sprite texture) =>
                                {
                                    // A null result keeps the default frame.
                                    if(texture != null)
                                    {
                                        UserVanityFrame = texture;
                                    }
                                });
            }
            _isLoadImagesPending = false;
        }
    }

    public string UserDisplayName
    {
        // The presence string is placed directly in front of the display name. The result is empty
        // when no user is set.
        get { return _suggestedMatch != null ? _suggestedMatch.GetPresenceString() + _suggestedMatch.DisplayName : string.Empty; }
    }

    public Sprite LevelImage
    {
        get { return _suggestedMatch == null ? null : CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(_suggestedMatch.StarLevel); }
    }

    public int Level
    {
        // Falls back to level 1 so that BadgeTitleColor still resolves when there is no user.
        get { return _suggestedMatch == null ? 1 : _suggestedMatch.StarLevel; }
    }

    public Color BadgeTitleColor
    {
        get { return CommonServiceFactory.GetService<StaticImages>().GetBadgeTitleColorForLevel(Level); }
    }

    public string RewardText
    {
        get
        {
            // Only the first incentive is shown. For example, Quantity 50 gives "Earn 50 "
            // followed by the sprite string for the commodity key, using the "Earn {0}" default
            // format.
            if (_suggestedMatch != null && _suggestedMatch.Incentives != null && _suggestedMatch.Incentives.Length > 0 && _suggestedMatch.Incentives[0] != null)
                    return string.Format(LocalizationManager.GetString("SuggestedMatchReward", "Earn {0}", "Displays the reward information in the Match of the Day cell"), _suggestedMatch.Incentives[0].Quantity + " " + CommodityStringHelper.GetSprite(_suggestedMatch.Incentives[0].CommodityKey));

            return string.Empty;
        }
    }

    public void StartSuggestedMatch()
    {
        if (_suggestedMatch != null)
        {
            IndeterminateOperationPopup popup = new IndeterminateOperationPopup();
            // The transition goes in before the request, and the callback sends it out whether or
            // not a game was created.
            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
            CommonServiceFactory.GetService<GamesManager>().CreateGame(_suggestedMatch.Id, StartContext.Challenge, (Error err, Game newGame) =>
             {
                 DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
                 popup.ReleaseReservation();
                 // When no game comes back, nothing else happens and the card keeps its current
                 // user.
                 if (newGame != null)
                 {
                     CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView =>
                      {
                          gameboardView.Game = newGame;
                          gameboardView.Show();

                          // The challenged user is reported before the next suggestion is asked
                          // for. When none remain, the card moves out.
                          _suggestedUsersManager.ChallengedUser(_suggestedMatch);
                          if (_suggestedUsersManager.AreSuggestedUsersAvailable)
                          {
                              SuggestedMatch = _suggestedUsersManager.GetSuggestedUser();
                          }
                          else
                          {
                              TransitionOut();
                          }
                      });
                 }
             }
            );
        }
    }
}
