/*
 * Row view model for one BlockListItem. SetData stores the item, Start chooses the profile
 * picture, and Unblock asks BlockedManager to remove the item's Id. The picture starts as the
 * default sprite. If the item has a medium picture URL, the TextureManager coroutine replaces it
 * with the downloaded sprite and raises UserImage; otherwise a default picture chosen by Id is
 * used.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using TorneVik.Common;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.Modules;
using Dice.Client.Modules.Game;
using RentaFen;

public class BlockedUserViewModel : ViewModel
{
    private BlockListItem _listItem;
    private Sprite _userImage;
    
    public BlockedUserViewModel()
    {
    }
    
    [SupportedDataTypes(typeof(TorneVik.Common.BlockListItem))]
    public override void SetData(object data)
    {
        base.SetData(data);

        _listItem = (BlockListItem)data;
    }
    protected override void Start()
    {
        base.Start();

        _userImage = CommonServiceFactory.GetService<StaticImages>().DefaultProfilePictureSprite;
        // Start needs SetData to have run first, since _listItem is read without a null check.
        if (!string.IsNullOrEmpty(_listItem.PictureUrlMedium))
        {
            StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(_listItem.PictureUrlMedium, true, image =>
            {
                _userImage = image;
                RaisePropertyChanged("UserImage", image);
            }));
        }
        else
        {
            _userImage = CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_listItem.Id);
        }
    }
    
    public Sprite UserImage
    {
        get { return _userImage == null ? null : _userImage; }
    }

    public string UserName
    {
        get
        {
            return ReferenceEquals(_listItem, null) ? null : _listItem.Name;
        }
    }

	public void UnblockBuddy()
    {
        Unblock();
    }

    public void Unblock()
    {
        CommonServiceFactory.GetService<BlockedManager>().RemoveBuddy(_listItem.Id);
    }
}
