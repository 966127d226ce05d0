/*
 * A view model for one recommended-game card in the main lobby, feeding bound sprites, texts,
 * prize values and visibility flags to the card's view. SetData is the entry point: it fetches the
 * texture, content and vanity services, and only when a different card arrives does it choose
 * which text blocks to show by card type and start loading the card image, vanity frame and vanity
 * dice. Every SetData call then raises change notifications for all properties. It also hooks the
 * vanity manager's change event and registers a game-over handler once, and OnDestroy releases
 * both. Button clicks reuse one analytics event and forward a message up the object hierarchy.
 */
using System;
using Dice.Client;
using UnityEngine;
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Analytics;
using Dice.Client.Modules.DownloadableContent;

public class RecommendedGamesCardViewModel : ViewModel
{
    [SerializeField]
    private Animator _recommendedGamesCardAnimator;
    /// <summary>
    /// Action stored by PlayFadeOutAnimation and later sent in the completion event, so the two
    /// calls must happen in that order.
    /// </summary>
    private RecommendedGamesModuleViewModel.RecommendedGameAction _action;
    private TextureManager _textureManager;
    private DownloadableContentManager _downloadableContentManager;
    private VanityItemManager _vanityItemManager;
    private RecommendedGamesCard _assignedRecommendedGamesCard;
    private Sprite _userVanityFrame;
    private Sprite _userVanityDice;
    private Sprite _cardImage;
    private bool _bottomContentTextActive;
    private bool _vanityDiceActive;
    private bool _scoreActive;
    private bool _fullContextTextActive;
    private bool _topContextTextActive;
    /// <summary>
    /// Set in OnDestroy; the image callbacks in LoadImage read it so a sprite that arrives late is
    /// not assigned to a destroyed card.
    /// </summary>
    private bool _isCardDestroyed = false;
    /// <summary>
    /// Whether _cardImage is the shared default sprite, which the CardImage setter must not pass to
    /// ReleaseTexture.
    /// </summary>
    private bool _cardImageIsDefault;
    /// <summary>
    /// Kept so the handler is registered once across repeated SetData calls and can be unregistered
    /// in OnDestroy.
    /// </summary>
    private IDomainEventHandler<DMSGameOverEvent> _gameOverHandler;

    /// <summary>
    /// One shared instance: SetData fills CardType, and each click handler overwrites ActionButton
    /// and ActionType before raising it.
    /// </summary>
    private UXV5AnalyticsEvent _analyticsEvent = new UXV5AnalyticsEvent()
    {
        ScreenType = "main_lobby",
        ModuleName = "start_games"
    };

    public class PassFadeOutAnimationCompleteEvent : IDomainEvent
    {
        public RecommendedGamesModuleViewModel.RecommendedGameAction Action;
    }

    /// <summary>
    /// Stores the five visibility flags. Note the argument order, full, top, bottom, vanity dice,
    /// score, which differs from the field order above.
    /// </summary>
    private void ActivateBindings(bool fullText, bool topText, bool bottomText, bool vanityDice,
        bool avgScore)
    {
        _bottomContentTextActive = bottomText;
        _vanityDiceActive = vanityDice;
        _scoreActive = avgScore;
        _fullContextTextActive = fullText;
        _topContextTextActive = topText;
    }

    public override void SetData(object data)
    {
        base.SetData(data);
        _textureManager = CommonServiceFactory.GetService<TextureManager>();
        _downloadableContentManager = CommonServiceFactory.GetService<DownloadableContentManager>();
        _vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();

        // A non-card argument becomes null, which still counts as a change when a card was
        // assigned before, but then nothing is loaded.
        var newRecommendedGamesCard = data as RecommendedGamesCard;
        // Reference comparison: passing the same card again skips the type bindings and the image
        // loads, so no textures are fetched twice.
        if (newRecommendedGamesCard != _assignedRecommendedGamesCard)
        {
            _assignedRecommendedGamesCard = newRecommendedGamesCard;

            if (_assignedRecommendedGamesCard != null)
            {
                _analyticsEvent.CardType = _assignedRecommendedGamesCard.Type.ToString();
                ActivateBindingsByType(_assignedRecommendedGamesCard.Type);

                LoadImage();
            }
        }

        // Runs on every call, even when the card did not change, so the view always rereads the
        // current values.
        RaiseAllPropertiesChanged();

        // Removing before adding keeps exactly one subscription however many times SetData runs on
        // this instance.
        _vanityItemManager.OnPropertyChanged -= OnVanityItemPropertyChanged;
        _vanityItemManager.OnPropertyChanged += OnVanityItemPropertyChanged;

        if (_gameOverHandler == null)
        {
            _gameOverHandler = DomainEvents.RegisterDomainEventHandler<DMSGameOverEvent>(evt =>
            {
                var winningPlayer = evt.Game.WinningPlayerId;
                // Reloads only when the finished game was won by the current user; a game with no
                // winner leaves the card as it is.
                if (winningPlayer == UserService.Instance.User.Id && winningPlayer!=null)
                {
                    LoadImage();
                    RaiseAllPropertiesChanged();
                }
            });
        }
    }

    private void OnVanityItemPropertyChanged(string property)
    {
        // Only the "VanityMaps" property triggers a refresh; other vanity manager changes are
        // ignored.
        if (property == "VanityMaps")
        {
            RaiseAllPropertiesChanged();
        }
    }

    /// <summary>
    /// Chosen in order: suggested-user cards get the opponent's default profile picture, or the
    /// generic one when OpponentId is null; otherwise the card type decides. For example a
    /// TournamentPremium card without a suggested user gets the premium tournament icon, while Dms
    /// and any unlisted type give null.
    /// </summary>
    public Sprite DefaultCardImage
    {
        get
        {
            var staticImages = CommonServiceFactory.GetService<StaticImages>();
            if (AssignedRecommendedGamesCard.IsSuggestedUser)
            {
                return AssignedRecommendedGamesCard.OpponentId != null ? staticImages.GetDefaultProfilePicture(AssignedRecommendedGamesCard.OpponentId) : CommonServiceFactory.GetService<StaticImages>().DefaultProfilePictureSprite;
            }

            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.Dms:
                    return null;
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
                    return staticImages.DefaultTournamentIconSprite;
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
                    return staticImages.DefaultPremiumTournamentIconSprite;
                case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
                    return staticImages.DefaultFastPlayIconSprite;
                default:
                    return null;
            }
        }
    }

    public void ActivateBindingsByType(RecommendedGamesCard.RecommendedGamesCardType type)
    {
        // Tests the assigned card, not the parameter, so calling this before a card is set changes
        // no flags.
        if (AssignedRecommendedGamesCard == null)
        {
            return;
        }

        // Each case picks which blocks the view shows. For example SmartMatch becomes
        // ActivateBindings(false, false, false, true, true): texts hidden, vanity dice and score
        // shown. Buddies and Dms also show the top text; any unlisted type hides all five.
        switch (type)
        {
            case RecommendedGamesCard.RecommendedGamesCardType.SmartMatch:
            {
                ActivateBindings(false, false, false, true, true);
            }
                break;

            case RecommendedGamesCard.RecommendedGamesCardType.FacebookFriends:
            {
                ActivateBindings(true, false, false, false, false);
            }
                break;

            case RecommendedGamesCard.RecommendedGamesCardType.PhantomGames:
            {
                ActivateBindings(true, false, false, false, false);
            }
                break;

            case RecommendedGamesCard.RecommendedGamesCardType.MatchOfTheDay:
            {
                ActivateBindings(false, true, true, false, false);
            }
                break;
            case RecommendedGamesCard.RecommendedGamesCardType.Buddies:
            {
                ActivateBindings(false, true, false, true, true);
            }
                break;

            case RecommendedGamesCard.RecommendedGamesCardType.Dms:
            {
                ActivateBindings(false, true, false, true, true);
            }
                break;

            case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
            {
                ActivateBindings(true, false, false, false, false);
            }
                break;

            case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
            {
                ActivateBindings(true, false, false, false, false);
            }
                break;

            case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
            {
                ActivateBindings(false, true, true, false, false);
            }
                break;

            default:
            {
                ActivateBindings(false, false, false, false, false);
            }
                break;
        }
    }

    /// <summary>
    /// Uses the suggested user's equipped frame when one is set, loaded through the vanity manager;
    /// a missing user, missing items or empty frame key fall back to the default frame at once.
    /// </summary>
    private void LoadVanityFrame()
    {
        if (AssignedRecommendedGamesCard.SuggestedUser != null &&
            AssignedRecommendedGamesCard.SuggestedUser.EquippedVanityItems != null)
        {
            if (!String.IsNullOrEmpty(AssignedRecommendedGamesCard.SuggestedUser.EquippedVanityItems.GetCommodityKeyForVanityFrame()))
            {
                CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(
                    AssignedRecommendedGamesCard.SuggestedUser.EquippedVanityItems, texture =>
                    {
                        // A null texture from the loader also falls back to the default frame, so
                        // UserVanityFrame is non-null after the callback.
                        _userVanityFrame = texture != null ? texture : CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;

                        RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
                    });
            }
            else
            {
                UseClassicVanityFrame();
            }
        }
        else
        {
            UseClassicVanityFrame();
        }
    }

    private void UseClassicVanityFrame()
    {
        _userVanityFrame =  CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;

        RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
    }

    /// <summary>
    /// Works like LoadVanityFrame but for dice: the classic dice key and an unknown manifest item
    /// both give the default die sprite, and any other key loads the manifest item's large
    /// thumbnail asynchronously.
    /// </summary>
    private void LoadVanityDice()
    {
        if (AssignedRecommendedGamesCard.SuggestedUser != null &&
            AssignedRecommendedGamesCard.SuggestedUser.EquippedVanityItems != null)
        {
            if (!String.IsNullOrEmpty(AssignedRecommendedGamesCard.SuggestedUser.EquippedVanityItems.GetCommodityKeyForVanityDice()))
            {
                // The classic key is matched before the manifest lookup, so the classic die always
                // uses the local default sprite.
                if (AssignedRecommendedGamesCard.SuggestedUser.EquippedVanityItems.GetCommodityKeyForVanityDice() == VanityItemManager.ClassicVanityDiceCommodityKey)
                {
                    _userVanityDice = CommonServiceFactory.GetService<StaticImages>().DefaultDieSprite;
                }
                else
                {

                    var contentManifestItem = _downloadableContentManager.GetContentManifestItem(AssignedRecommendedGamesCard.SuggestedUser.EquippedVanityItems.GetCommodityKeyForVanityDice());
                    if (contentManifestItem != null)
                    {
                        _textureManager.GetSpriteAsync(contentManifestItem.ThumbnailLargeUrl,
                            texture =>
                            {
                                _userVanityDice = texture;
                                // Only this asynchronous path raises a change notification; the
                                // direct assignments here rely on the RaiseAllPropertiesChanged
                                // that runs after LoadImage in SetData.
                                RaisePropertyChanged("UserVanityDice", UserVanityDice);
                            });
                    }
                    else
                    {
                        _userVanityDice = CommonServiceFactory.GetService<StaticImages>().DefaultDieSprite;
                    }

                }
            }
        }
        else
        {
            _userVanityDice = CommonServiceFactory.GetService<StaticImages>().DefaultDieSprite;
        }
    }

    public RecommendedGamesCard AssignedRecommendedGamesCard { get { return _assignedRecommendedGamesCard; } }
    public Sprite UserVanityFrame { get { return _userVanityFrame; } }
    public Sprite UserVanityDice { get { return _userVanityDice; } }

    /// <summary>
    /// Loads the card's picture from ProfileImagePath when it is set and otherwise uses
    /// DefaultCardImage, then loads the vanity frame and dice; all three go through the same
    /// assigned card.
    /// </summary>
    private void LoadImage()
    {
        if (!String.IsNullOrEmpty(AssignedRecommendedGamesCard.ProfileImagePath))
        {
            // Dms cards use the GetSprite overload without the extra true argument; every other
            // type passes true.
            if (AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.Dms)
            {
                MojoApplication.StartApplicationCoroutine(_textureManager.GetSprite(AssignedRecommendedGamesCard.ProfileImagePath, (tex) =>
                {
                    if (!_isCardDestroyed)
                    {
                        // Assigning through the setter releases the previous non-default sprite's
                        // texture.
                        CardImage = tex;
                    }
                }));
            }
            else
            {
                MojoApplication.StartApplicationCoroutine(_textureManager.GetSprite(AssignedRecommendedGamesCard.ProfileImagePath, true, (tex) =>
                {
                    if (!_isCardDestroyed)
                    {
                        CardImage = tex;
                    }
                }));
            }
        }
        else
        {
            // With an empty path the default is set synchronously, so a Dms card ends up with a
            // null CardImage.
            CardImage = DefaultCardImage;
        }

        LoadVanityFrame();
        LoadVanityDice();
    }

    /// <summary>
    /// Setting a new sprite notifies the view first and only then releases the old one's texture,
    /// so the view never shows a released texture. The release is skipped when the old sprite was
    /// null or was the default.
    /// </summary>
    public Sprite CardImage
    {
        get { return _cardImage; }
        set
        {
            var oldSprite = _cardImage;
            var oldSpriteIsDefault = _cardImageIsDefault;
            _cardImage = value;
            // Compared with a freshly computed DefaultCardImage, so a downloaded sprite counts as
            // non-default and its texture is released when replaced.
            _cardImageIsDefault = value == DefaultCardImage;
            RaisePropertyChanged("CardImage", CardImage);

            if (oldSprite != null && !oldSpriteIsDefault)
            {
                _textureManager.ReleaseTexture(oldSprite.texture);
            }
        }
    }

    public Sprite LevelImage { get { return CommonServiceFactory.GetService<StaticImages>().LevelBadgeImageSprite(AssignedRecommendedGamesCard.OpponenetLevel); } }
    public int Level { get { return AssignedRecommendedGamesCard.OpponenetLevel; } }

    /// <summary>
    /// Enables the animator before setting the trigger; Play selects "PlaySwipe" and any other
    /// action "LaterSwipe".
    /// </summary>
    public void PlayFadeOutAnimation(RecommendedGamesModuleViewModel.RecommendedGameAction action)
    {
        _action = action;
        _recommendedGamesCardAnimator.enabled = true;
        _recommendedGamesCardAnimator.SetTrigger(_action == RecommendedGamesModuleViewModel.RecommendedGameAction.Play ? "PlaySwipe" : "LaterSwipe");
    }

    public void OnPassFadeAnimationComplete()
    {
        // Carries the action stored by PlayFadeOutAnimation; if that was never called, the field's
        // default value is sent.
        DomainEvents.Raise(new PassFadeOutAnimationCompleteEvent { Action = _action });
    }


    public string CardTitle { get { return AssignedRecommendedGamesCard.CardTitle; } }
    /// <summary>
    /// Tournament, Dms and FastPlay cards get white titles; every other type reads the
    /// "UXV5ThemeColorListItemTitle" entry from the active color database.
    /// </summary>
    public Color CardTitleColor
    {
        get
        {
            if(AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily ||
                AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium ||
                AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.Dms ||
                AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.FastPlay)
            {
                return Color.white;
            }
            return ActiveColorDatabase.Instance.ColorDatabase.GetEntry("UXV5ThemeColorListItemTitle").colorValue;
        }
    }

    /// <summary>
    /// Only MatchOfTheDay has top text; every other type returns an empty string even when its top
    /// text flag is on.
    /// </summary>
    public string TopContentText
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.MatchOfTheDay:
                    {
                        return AssignedRecommendedGamesCard.MotdSubtext;
                    }
            }

            return String.Empty;
        }
    }

    /// <summary>
    /// Filled only for FacebookFriends and PhantomGames, the same types, besides the tournament
    /// types, that turn the full text flag on.
    /// </summary>
    public string FullContentText
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.FacebookFriends:
                    {
                        return AssignedRecommendedGamesCard.FacebookFriendsSubtext;
                    }
                case RecommendedGamesCard.RecommendedGamesCardType.PhantomGames:
                {
                    return AssignedRecommendedGamesCard.PhantomGameSubtext;
                }

            }

            return String.Empty;
        }
    }

    public string AvgScoreValue { get { return AssignedRecommendedGamesCard.PromotedBuddiesAverageScore; } }

    public string BottomContentText
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.MatchOfTheDay:
                    {
                        return AssignedRecommendedGamesCard.MotdSubtext2;
                    }
            }

            return String.Empty;
        }
    }

    /// <summary>
    /// Daily and Premium tournaments share one subtext; types without a description return an empty
    /// string.
    /// </summary>
    public string CardDescription
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.Dms:
                    {
                        return AssignedRecommendedGamesCard.DmsSubtext;
                    }
                case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
                {
                    return AssignedRecommendedGamesCard.FastPlaySubtext;
                }
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
                    {
                        return AssignedRecommendedGamesCard.TournamentSubtext;
                    }
            }

            return String.Empty;
        }
    }

    public string RemainingTimer { get { return AssignedRecommendedGamesCard.TournamentRemainingTimer; } }

    /// <summary>
    /// The three prize quantity getters follow one pattern: the card's quantity for Dms, FastPlay
    /// or either tournament type, converted to text, and an empty string for any other type.
    /// </summary>
    public string Prize1Quantity
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.Dms:
                    {
                        return AssignedRecommendedGamesCard.DmsPrizeQuantity1.ToString();
                    }
                case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
                {
                    return AssignedRecommendedGamesCard.FastPlayPrizeQuantity1.ToString();
                }
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
                    {
                        return AssignedRecommendedGamesCard.TournamentPrizeQuantity1.ToString();
                    }
            }

            return String.Empty;
        }
    }

    public string Prize2Quantity
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.Dms:
                    {
                        return AssignedRecommendedGamesCard.DmsPrizeQuantity2.ToString();
                    }
                case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
                {
                    return AssignedRecommendedGamesCard.FastPlayPrizeQuantity2.ToString();
                }
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
                    {
                        return AssignedRecommendedGamesCard.TournamentPrizeQuantity2.ToString();
                    }
            }

            return String.Empty;
        }
    }

    public string Prize3Quantity
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.Dms:
                    {
                        return AssignedRecommendedGamesCard.DmsPrizeQuantity3.ToString();
                    }
                case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
                {
                    return AssignedRecommendedGamesCard.FastPlayPrizeQuantity3.ToString();
                }
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
                    {
                        return AssignedRecommendedGamesCard.TournamentPrizeQuantity3.ToString();
                    }
            }
            return String.Empty;
        }
    }

    /// <summary>
    /// Sprite names follow the same type split as the prize quantities, with an empty string for
    /// any other type.
    /// </summary>
    public string Prize1SpriteString
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.Dms:
                    {
                        return AssignedRecommendedGamesCard.DmsPrizeSprite1;
                    }
                case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
                {
                    return AssignedRecommendedGamesCard.FastPlayPrizeSprite1;
                }
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
                    {
                        return AssignedRecommendedGamesCard.TournamentPrizeSprite1;
                    }
            }

            return String.Empty;
        }
    }

    /// <summary>
    /// The test is a string comparison against "0", so a type with no prizes, which yields an empty
    /// string, counts as active; only a quantity whose text is exactly "0" hides the slot.
    /// </summary>
    public bool IsPrize1Active { get { return Prize1Quantity != "0"; } }
    public bool IsPrize2Active { get { return Prize2Quantity != "0"; } }
    public bool IsPrize3Active { get { return Prize3Quantity != "0"; } }

    public string Prize2SpriteString
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.Dms:
                    {
                        return AssignedRecommendedGamesCard.DmsPrizeSprite2;
                    }
                case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
                {
                    return AssignedRecommendedGamesCard.FastPlayPrizeSprite2;
                }
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
                    {
                        return AssignedRecommendedGamesCard.TournamentPrizeSprite2;
                    }
            }
            return String.Empty;
        }
    }

    public string Prize3SpriteString
    {
        get
        {
            switch (AssignedRecommendedGamesCard.Type)
            {
                case RecommendedGamesCard.RecommendedGamesCardType.Dms:
                    {
                        return AssignedRecommendedGamesCard.DmsPrizeSprite3;
                    }
                case RecommendedGamesCard.RecommendedGamesCardType.FastPlay:
                {
                    return AssignedRecommendedGamesCard.FastPlayPrizeSprite3;
                }
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily:
                case RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium:
                    {
                        return AssignedRecommendedGamesCard.TournamentPrizeSprite3;
                    }
            }
            return String.Empty;
        }
    }

    public string LaterButtonText { get { return AssignedRecommendedGamesCard.LaterButtonText; } }
    public string PlayButtonText { get { return AssignedRecommendedGamesCard.PlayButtonText; } }

    public bool IsMatchOfTheDay { get { return AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.MatchOfTheDay; } }
    public bool IsDms { get { return AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.Dms; } }
    public bool IsPhantom { get { return AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.PhantomGames; } }
    public bool IsBuddies { get { return AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.Buddies; } }
    public bool IsSuggestedUser { get { return AssignedRecommendedGamesCard.IsSuggestedUser; } }
    public bool IsFacebookBuddy { get { return AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.FacebookFriends; } }
    public bool IsPromotedBuddy { get { return AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.SmartMatch; } }
    public bool IsTournament
    {
        get
        {
            return AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.TournamentDaily ||
                   AssignedRecommendedGamesCard.Type ==
                   RecommendedGamesCard.RecommendedGamesCardType.TournamentPremium;
        }
    }
    public bool IsFastPlay { get { return AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.FastPlay; } }
    public bool IsTournamentOrFastPlay
    {
        get
        {
            return IsFastPlay || IsTournament;
        }
    }
    public bool IsLuckyDice { get { return AssignedRecommendedGamesCard.Type == RecommendedGamesCard.RecommendedGamesCardType.LuckyDice; } }

    public bool BottomContentTextActive { get { return _bottomContentTextActive; } }
    /// <summary>
    /// Title and icon visibility share one flag each for vanity dice and score, so they always show
    /// or hide together.
    /// </summary>
    public bool VanityDiceTitleActive { get { return _vanityDiceActive; } }
    public bool VanityDiceActive { get { return _vanityDiceActive; } }
    public bool ScoreActive { get { return _scoreActive; } }
    public bool ScoreTitleActive { get { return _scoreActive; } }
    public bool FullContextTextActive { get { return _fullContextTextActive; } }
    public bool TopContentTextActive { get { return _topContextTextActive; } }

    /// <summary>
    /// Empty when the manager is missing or lists no vanity dice; otherwise the name of the dice
    /// the suggested user has equipped.
    /// </summary>
    public string VanityDiceName
    {
        get
        {
            var type = VanityItem.VanityItemType.VanityDice.ToString();
            if (_vanityItemManager != null && _vanityItemManager.GetAllVanityItemsList(type).Count > 0)
            {
                return _vanityItemManager.GetEquippedVanityItemForSuggestedUser(AssignedRecommendedGamesCard.SuggestedUser, type).CommodityName;
            }
            return String.Empty;
        }
    }

    /// <summary>
    /// Raises the shared analytics event, then sends "ReceivedClickPlay" to this object and its
    /// ancestors with Unity's SendMessageUpwards.
    /// </summary>
    public void ClickPlay()
    {
        _analyticsEvent.ActionButton = "accept";
        _analyticsEvent.ActionType = "click";

        DomainEvents.Raise(_analyticsEvent);
        SendMessageUpwards("ReceivedClickPlay");
    }

    public void ClickLater()
    {
        _analyticsEvent.ActionButton = "decline";
        _analyticsEvent.ActionType = "click";

        DomainEvents.Raise(_analyticsEvent);
        SendMessageUpwards("ReceivedClickDefer");
    }

    /// <summary>
    /// Besides the analytics event and the "DismissCurrent" message, dismissing also raises the
    /// click sound trigger.
    /// </summary>
    public void Cancel()
    {
        _analyticsEvent.ActionButton = "dismiss";
        _analyticsEvent.ActionType = "click";

        DomainEvents.Raise(_analyticsEvent);
        SendMessageUpwards("DismissCurrent");

        RaiseTrigger("RecommendedGameClickSFX", null);
    }

    protected override void OnDestroy()
    {
        // Set first so image loads still running stop assigning sprites, then both subscriptions
        // made in SetData are removed before the base cleanup.
        _isCardDestroyed = true;
        if (_vanityItemManager != null)
        {
            _vanityItemManager.OnPropertyChanged -= OnVanityItemPropertyChanged;
        }
        if (_gameOverHandler != null)
        {
            DomainEvents.UnregisterDomainEventHandler(_gameOverHandler);
        }
        base.OnDestroy();
    }
}
