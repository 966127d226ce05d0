/*
 * Shows a recipient's invitation to a gifting game and starts the game when it is accepted.
 * SetDataVM has two paths: from the game list, it stores the game info and a start callback and
 * loads the gifter's picture and vanity frame; from a push notification, it downloads the game by
 * id instead. Accept and the download callback coordinate through _startGameWhenDownloaded, so the
 * gameboard opens whichever of the two finishes last.
 */
using System;
using Dice.Client;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Opencoding.CommandHandlerSystem;

public class RecurringChallengeGiftingGameChallengeRequestViewModel : ViewModel
{
    private GameInfoDto _gameInfo;
    private Game _recurringGame;
	private Action<string> _startGame;
    private bool _isOpenedFromPushNotification;
    /// <summary>
    /// Set by Accept when the push-notification game hasn't finished downloading yet, and read by
    /// the download callback.
    /// </summary>
    private bool _startGameWhenDownloaded;

	public RecurringChallengeGiftingGameChallengeRequestViewModel()
	{

	}

    #region Images
    public Sprite GifterPicture { get; set; }

    public Sprite GifterVanityFramePicture { get; set; }
    #endregion

    #region texts
    public string GiftPanelTitle { get { return LocalizationManager.GetString("RChallengeGiftDuplicateTitle", "GIFTING GAME", "When player reach the weekly goal and gift is a duplicate"); } }

    public string SubTitle
    {
        get
        {
            // Shows an empty name when no game info has been set yet.
            return string.Format(LocalizationManager.GetString("RChallengeGiftingGameChallengeRequestSubtitle", "{0} sent you Mistery Dice!", "SubTitle when recipient player receives gift game invitation"), _gameInfo == null ? string.Empty : _gameInfo.OpponentDisplayName);
        }
    }
    #endregion

    private string GetPictureUrl(PlayerDto playerDto)
    {
        // Prefers the large picture URL, then medium, then small. It returns string.Empty when all
        // three are null or empty.
        return (string.IsNullOrEmpty(playerDto.PictureUrlLarge) ? (string.IsNullOrEmpty(playerDto.PictureUrlMedium) ? (string.IsNullOrEmpty(playerDto.PictureUrlSmall) ? string.Empty : playerDto.PictureUrlSmall) : playerDto.PictureUrlMedium) : playerDto.PictureUrlLarge);
    }

    public void SetDataVM(GameInfoDto gameInfo, Action<string> startGame, bool isOpenedFromPushNotification = false)
    {
        // The download flag is reset on every call, so an Accept from an earlier invitation can't
        // start this one.
        _isOpenedFromPushNotification = isOpenedFromPushNotification;
        _startGameWhenDownloaded = false;
        if (isOpenedFromPushNotification == false)
        {
            _gameInfo = gameInfo;
            _startGame = startGame;

            PlayerDto playerDtoGifter = DataTransferObjectShims.GameInfoOpponentToPlayerDto(_gameInfo);

            string pictureUrl = GetPictureUrl(playerDtoGifter);
            
			if (ListExtensions.NullSafeCount(pictureUrl) > 0)
			{
				//Load Profile Picture
				MojoApplication.StartApplicationCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(GetPictureUrl(playerDtoGifter), delegate(Sprite sprite)
				{
                    GifterPicture = sprite;
				    RaisePropertyChanged("GifterPicture", GifterPicture);
                }));
			}

            string commodityKey = playerDtoGifter.EquippedVanityItems.GetCommodityKeyForVanityFrame();

            //Load Vanity Frame        
            if (string.IsNullOrEmpty(commodityKey) == false && commodityKey != VanityItemManager.ClassicVanityFrameCommodityKey)
            {
                CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(commodityKey, delegate(Sprite texture)
                    {
                        if (texture != null)
                        {
                            GifterVanityFramePicture = texture;
                            RaisePropertyChanged("GifterVanityFramePicture", GifterVanityFramePicture);
						}
					});
			}

			RaisePropertyChanged("SubTitle", SubTitle);
		}
		else
		{
            _gameInfo = gameInfo;
            CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameInfo.GameId, delegate(Error err, Game response)
                {
                    // A failed or empty download shows an "open game" error alert and closes this
                    // view.
                    if (err != null || response == null)
                    {
                        DomainEvents.Raise(new AlertEvent { Title = LocalizationManager.GetString("OpenGameErrorTitle"), Message = LocalizationManager.GetString("OpenGameErrorMessage") });
                        TransitionOut();
                        return;
                    }
                    _recurringGame = response;
                    // Accept came first, so the game starts now that it exists.
                    if (_startGameWhenDownloaded)
                    {
                        _startGameWhenDownloaded = false;
                        StartGameFromPN();
                    }
                });

            RaisePropertyChanged("SubTitle", SubTitle);
        }
    }

    protected virtual void OnLoaded()
    {
		CommonServiceFactory.GetService<Views>().RecurringChallengeGiftingGameChallengeRequestViewModel = this;
    }

    /// <summary>
    /// Also clears the push flag, so the next Accept takes the list path unless SetDataVM sets the
    /// flag again.
    /// </summary>
    [CommandHandler]
    public void Dismiss()
    {
        TransitionOut();
        _isOpenedFromPushNotification = false;
    }

    [CommandHandler]
    public void Accept()
    {
        // The view transitions out before either start path runs.
        TransitionOut();
        if (_isOpenedFromPushNotification == false)
        {
            DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
			_startGame(_gameInfo.GameId);
        }
        else
        {
            // If the game is still downloading, this records that it should start when the
            // download finishes. StartGameFromPN then returns without effect.
            _startGameWhenDownloaded = _recurringGame == null;
            StartGameFromPN();
            _isOpenedFromPushNotification = false;
        }
    }

    [CommandHandler]
    public void StartGameFromPN()
    {
        // If Accept comes before the download finishes, the game is still null here and it is started once the download completes.
        if (_recurringGame != null)
        {
            CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(delegate(PVPGameBoardViewModel gameboardView)
            {
                 gameboardView.Game = _recurringGame;
                gameboardView.Show();
            });
    }
    }
}
