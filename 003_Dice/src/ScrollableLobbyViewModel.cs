using System;
using System.Collections.Generic;
using Dice.Client;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A ranking lobby shown as a vertical list of cells, with the signed-in player's name, picture
/// and vanity frame. After the list is rebuilt it reports the player's old and new row to
/// OnListUpdatedCallback (old index, new index, cell count).
/// </summary>
public abstract class ScrollableLobbyViewModel<T> : RentaFen.ViewModel where T : ScrollableLobbyCellModel
{
    public ScrollRect Scrollrect;

    public Action<int, int, int> OnListUpdatedCallback;

    protected List<T> _cells = new List<T>();
    protected UserService _userService;
    protected TextureManager _textureManager;
    protected Sprite _playerPicture;
    protected Sprite _playerVanityFrame;

    public string PlayerName
    {
        get { return _userService == null || _userService.User == null ? string.Empty : _userService.User.DisplayName; }
    }

    public Sprite PlayerPicture
    {
        get { return _playerPicture; }
    }

    public Sprite PlayerVanityFrame
    {
        get { return _playerVanityFrame; }
    }

    protected void GetBaseServices()
    {
        _userService = CommonServiceFactory.GetService<UserService>();
        _textureManager = CommonServiceFactory.GetService<TextureManager>();
    }

    /// <summary>
    /// Loads the frame the player has equipped, once, or again when reload is set.
    /// </summary>
    protected void SetPlayerVanityFrame(bool reload)
    {
        if (_playerVanityFrame != null && !reload)
        {
            return;
        }
        var vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
        var frame = vanityItemManager.GetEquippedVanityItemForCurrentPlayer(VanityItemManager.VanityFrameDomain);
        vanityItemManager.LoadVanityFrameSpriteFromCommodityKey(frame.CommodityKey, sprite =>
        {
            _playerVanityFrame = sprite;
            RaisePropertyChanged("PlayerVanityFrame", _playerVanityFrame);
        });
    }

    public void SetVerticalScrolling(bool enabled)
    {
        Scrollrect.vertical = enabled;
    }
}
