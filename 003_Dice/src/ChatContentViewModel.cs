/*
 * Sorts one chat MessageDto into system, own or opponent for display. A system message is neither
 * the user's nor the opponent's. A non-system message is the user's when its FromPlayerId equals
 * the signed-in user's Id, and the opponent's otherwise.
 */
using UnityEngine;
using RentaFen;
using TorneVik.Common;
using Dice.Client;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;


public class ChatContentViewModel : ViewModel
{
    private MessageDto _message;



    public ChatContentViewModel()
    {

    }
    public override void SetData(object data)
    {
        _message = (MessageDto)data;
    }

    public string Message
    {
        get
        {
            return _message != null ? _message.Text : null;
        }
    }

    public bool IsUser
    {
        get
        {
            bool retValue = false;
            if(!IsSystem)
            {
                 retValue = _message != null && (CommonServiceFactory.GetService<UserService>().User.Id == _message.FromPlayerId);
            }
            return retValue;
        }
    }
    public bool IsOpponent
    {
        get
        {
            bool retValue = false;
            if(!IsSystem)
            {
                // With no message set, IsSystem and IsUser are both false, so this returns true.
                retValue = !IsUser;
            }
            return retValue;
        }
    }

    public bool IsSystem
    {
        get
        {
            return _message != null && _message.IsSystem;
        }
    }
}
