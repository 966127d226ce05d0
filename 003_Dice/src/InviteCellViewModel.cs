/*
 * View model for one invitable-friend cell. SetData stores the friend record, deactivates the cell
 * when it is null, and fills the child avatar, which is reloaded when the cell becomes visible and
 * unloaded when it is hidden. Tapping play sends a Facebook invite with the friend's token. A
 * successful reply that names a recipient creates a phantom game for that user id, then downloads
 * the game and opens it on the PVP gameboard. Each network step shows an indeterminate popup and a
 * fullscreen transition and releases them in its callback, and failures raise localized alerts.
 */
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using Facebook.Unity;
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

public class InviteCellViewModel : ViewModel
{
	private InvitableFriendDto _invitableFriend;
    private ToolTipViewModel _tooltip;

    private AvatarViewModel _avatarGroup;

    protected override void Start()
    {
        base.Start();
        this._tooltip = CommonServiceFactory.GetService<ToolTipViewModel>();
    }

    public override void SetData(object data)
    {
        base.SetData(data);

        _invitableFriend = (InvitableFriendDto)data;

	    // A null record only deactivates the object; the rest of SetData still runs, and
	    // PlayerName and PlayBuddy both handle the null.
	    if (_invitableFriend == null)
	    {
			gameObject.SetActive(false);
	    }

	    // The avatar is looked up again on every SetData, and PopulateAvatar and OnContentHidden
	    // skip it when no AvatarViewModel child exists.
	    _avatarGroup = GetComponentInChildren<AvatarViewModel>();

		PopulateAvatar();

        RaiseAllPropertiesChanged();
    }

    protected override void OnContentVisible()
    {
        base.OnContentVisible();
	    PopulateAvatar();
    }

	protected override void OnContentHidden()
	{
		base.OnContentHidden();
		if (_avatarGroup != null)
		{
			_avatarGroup.UnloadAvatar();
		}
	}

    private void PopulateAvatar()
    {
        if (_avatarGroup != null)
        {
			PlayerDto friend = DataTransferObjectShims.InvitableFriendDtoToPlayerDto(this._invitableFriend);
           _avatarGroup.SetPlayer(friend);
        }
    }

    public string PlayerName
    {
        get { return _invitableFriend != null ? _invitableFriend.Name : string.Empty; }
    }

    private void HideTooltip()
    {
        if (this._tooltip != null)
        {
            this.SendMessageUpwards("ToggleTooltip", SendMessageOptions.DontRequireReceiver);
            this._tooltip.ResetPosition();
        }
    }

	public void PlayBuddy()
	{
	    if (_invitableFriend != null)
	    {
			this.InviteFriend(this._invitableFriend.InviteToken);
	    }
	    else
	    {
			Debug.LogWarning("Null friend information detected", this);
	    }
	}

	private void InviteFriend(string token)
	{
		// A new DTO carrying only the invite token is sent, not the stored friend record.
		var facebookData = new InvitableFriendDto();
		facebookData.InviteToken = token;

		CommonServiceFactory.GetService<FacebookManager>().InviteFriend(facebookData, gameResponse =>
			{
				// A cancelled invite is treated like an error and shows the same game-create
				// alert.
				if (gameResponse.Error != null || gameResponse.Cancelled)
				{
					DomainEvents.Raise(new AlertEvent()
					{
						Title = LocalizationManager.GetString("GameCreateError", "Sorry!",
							"Shown when a game has failed to be created per failed response from the server"),
						Message = LocalizationManager.GetString("GameCreateErrorMessage",
							"We ran into an error while starting your game on our servers. Please try again in a moment.",
							"Shown when a game has failed to be created per failed response from the server.")
					});
				}
				else if (gameResponse.To != null && gameResponse.To.NullSafeCount() > 0)
				{
					// Only the first recipient id is used to start the phantom game.
					StartPhantomGame(gameResponse.To.First());
				}
			});
	}

	private void StartPhantomGame(string phantomUserId)
	{
		var popup = new IndeterminateOperationPopup();
		DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
		// The request is built first and then queued. Its callback clears this popup and
		// transition before EnterGame runs.
		var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePhantomGame(phantomUserId, PhantomUserType.Facebook,
			StartContext.FacebookFriend, gameResponse =>
			{
				DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
				popup.ReleaseReservation();
				EnterGame(gameResponse);
			});
		NetworkService.QueueNetworkRequest(request);
	}

	private void EnterGame(Response<GameGetResponse> gameResponse)
	{
		if (gameResponse.Error != null)
		{
			DomainEvents.Raise(new AlertEvent()
			{
				Title = LocalizationManager.GetString("GameCreateError", "Sorry!",
					"Shown when a game has failed to be created per failed response from the server"),
				Message = LocalizationManager.GetString("GameCreateErrorMessage",
					"We ran into an error while starting your game on our servers. Please try again in a moment.",
					"Shown when a game has failed to be created per failed response from the server.")
			});
		}
		else if (gameResponse.Data != null)
		{
			// A second popup and transition cover the game download after the first pair has been
			// released.
			DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
			var transitionPopup = new IndeterminateOperationPopup();
			CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameResponse.Data.Game.GameId, (error, game) =>
				{
					DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
					transitionPopup.ReleaseReservation();

					// A null game with no error is also logged as an error, and the user sees the
					// same open-game alert.
					if (error != null || game == null)
					{
						if (game == null)
						{
							Debug.LogError("Null received for GetGame even though there was no error reported");
						}
						DomainEvents.Raise(new AlertEvent()
						{
							Title = LocalizationManager.GetString("OpenGameErrorTitle", null, null),
							Message = LocalizationManager.GetString("OpenGameErrorMessage", null, null)
						});
					}
					else
					{
						var gameboardsLoader = CommonServiceFactory.GetService<GameboardsLoader>();
						gameboardsLoader.GetPVPGameboardViewModel(gameboardView =>
							{
								gameboardView.Game = game;
								gameboardView.Show(false);
							});
					}
				});
		}
		else
		{
			// A response with neither an error nor data is only logged, and the user sees nothing.
			Debug.Log("Got response with null data");
		}
	}
}
