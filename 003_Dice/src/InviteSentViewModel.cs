using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

/// <summary>
/// The view model for showing the user that they have sent an invite.
/// </summary>
public class InviteSentViewModel : ViewModel
{
    // reference to invitable friend attached to this notification
    private InvitableFriendDto _friend;

    // is default player profile picture
    private bool _isDefaultPlayerProfilePicture = false;

    // the player profile picture graphic to display
    private Sprite _playerProfilePicture;

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        // Unity coroutines cannot start on an inactive object, and loading may start a download
        // coroutine.
        if (this.isActiveAndEnabled)
        {
            LoadProfilePicture();
        }
        // Rebinds the name and reward text to the friend set in Show.
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// cleanup sprite we've loaded into memory
    /// </summary>
    private void OnDisable()
    {
        // Setting the picture to null lets the setter release a downloaded sprite before the view
        // goes away.
        _friend = null;
        PlayerProfilePicture = null;
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// entry point for showing this popup
    /// </summary>
    /// <param name="friend">the invited friend</param>
    public static void Show(InvitableFriendDto friend)
    {
        // load the prefab scene
        CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<InviteSentViewModel>(vm =>
        {
            // set the friend
            vm._friend = friend;

            // push it on the stack to show it
            CommonServiceFactory.GetService<RootViewStack>().Push(vm, true, true);

        });
    }

    /// <summary>
    /// helper to attempt to load the player's profile picture
    /// </summary>
    private void LoadProfilePicture()
    {
        var images = CommonServiceFactory.GetService<StaticImages>();
        if (images != null)
        {
            // Default loading image based on name
            if (string.IsNullOrEmpty(_friend.PictureUrl))
            {
                PlayerProfilePicture = images.GetDefaultProfilePicture(_friend.Name);
                // Marks the picture as a shared default so the setter will not release it later.
                _isDefaultPlayerProfilePicture = true;
            }
            // Otherwise attempt to get the player's Facebook profile picture
            else
            {
                StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(_friend.PictureUrl, true, delegate(Sprite sprite)
                {
                    // A failed download falls back to the default picture for the friend's name.
                    if (sprite == null)
                    {
                        PlayerProfilePicture = images.GetDefaultProfilePicture(_friend.Name);
                        _isDefaultPlayerProfilePicture = true;
                    }
                    else
                    {
                        // The picture is set before the flag changes, so the setter still judges
                        // the old picture by the old flag.
                        PlayerProfilePicture = sprite;
                        _isDefaultPlayerProfilePicture = false;
                    }
                }));
            }
        }        
    }

    /// <summary>
    /// accessor for image for player's profile
    /// </summary>
    public Sprite PlayerProfilePicture
    {
        get { return _playerProfilePicture; }
        set
        {
            // release the previously downloaded texture when it gets replaced
            if (value != _playerProfilePicture && _playerProfilePicture != null && _isDefaultPlayerProfilePicture == false)
            {
                CommonServiceFactory.GetService<TextureManager>().ReleaseSprite(ref _playerProfilePicture);
            }
            _playerProfilePicture = value;
            RaisePropertyChanged("PlayerProfilePicture", _playerProfilePicture);
        }
    }

    public string PlayerName
    {
        get { return (_friend != null) ? _friend.Name : null; }
    }

    public string RewardText
    {
        get
        {
            // Only the first incentive is shown; with none, the text is empty.
            if (_friend != null && _friend.Incentives.Count > 0)
            {
                return LocalizationManager.GetString("InviteSentRewardText", "If your buddy plays a turn, you get ~ ~!", "Description on invite sent popup").LeanFormat(_friend.Incentives[0].Quantity, CommodityStringHelper.GetSprite(_friend.Incentives[0].CommodityKey));
            }

            return string.Empty;
        }
    }

    public void Continue()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop(null);
    }
}
