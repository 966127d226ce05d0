/*
 * Keeps an avatar showing the signed-in user's player data by reacting to two domain events. Start
 * registers a login handler, which swaps in the new user when their id differs from the shown
 * player's, and a picture handler, which copies the new pictures into the user service's UserDto
 * and rebuilds the player from that DTO. Both handlers set _isDirty after changing the player.
 * OnDestroy unregisters both handlers, since they capture this component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Modules.Localization;

public class UserAvatarViewModel : AvatarViewModel
{
    IDomainEventHandler<UserLoggedInEvent> _userLoggedInHandler;
    IDomainEventHandler<UserPictureUpdatedEvent> _userPictureUpdatedHandler;

    public UserAvatarViewModel() : base() {
    }

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        _userLoggedInHandler = DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt =>
        {
            // A login changes nothing until a player has been set, and a login by the same user id
            // leaves the current player as it is.
            if (evt.User != null && _playerDto != null)
            {
                if (evt.User.Id != _playerDto.UserId)
                {
                    base.SetPlayer(DataTransferObjectShims.DeviceUserInfoToPlayerDto(evt.User));
                    _isDirty = true;
                }
            }
        });

        _userPictureUpdatedHandler = DomainEvents.RegisterDomainEventHandler<UserPictureUpdatedEvent>(data =>
        {
            if (data != null)
            {
                //grab the userDTO from the userservice
                UserDto dto = TorneVik.Common.CommonServiceFactory.GetService<UserService>().User;
                //assign the picture url to the userDTO
                dto.UserPicture = data.Pictures;
                //transform userDTO into PlayerDTO and push avatar info to screen
                SetPlayer(DataTransferObjectShims.DeviceUserInfoToPlayerDto(TorneVik.Common.CommonServiceFactory.GetService<UserService>().User));
                _isDirty = true;
            }
        });
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        DomainEvents.UnregisterDomainEventHandler(_userLoggedInHandler);
        DomainEvents.UnregisterDomainEventHandler(_userPictureUpdatedHandler);
    }
}
