/*
 * Extends the vanity collection for frames, adding the player's profile picture, equipped frame,
 * level and level badge. Start sets the item type to frames after base.Start, so the base's type
 * check still sees the serialized value. LoadImages waits for its managers, then fetches the
 * profile sprite and the equipped frame sprite asynchronously and raises each property when its
 * callback fires. Equip-change events re-run the image load, and the handler kept for that is
 * unregistered in OnDestroy.
 */
using Dice.Client;
using RentaFen;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class VanityFrameCollectionViewModel : VanityCollectionViewModel
{
	protected Sprite _profilePicture;
	protected Sprite _equippedVanityFrame;

	protected TextureManager _textureManager;

	private UserService _userService;

	/// <summary>
	/// Kept so OnDestroy can unregister the exact handler added in Start.
	/// </summary>
	private IDomainEventHandler<VanityDetailsItemEquipChangeEvent> _itemEquipChangeHandler;

	protected override void OnLoaded()
	{
		// Register this view model as the primary service of its kind
		CommonServiceFactory.Register(this);
	}

	protected override void Start()
	{
		base.Start();

		_vanityItemType = VanityItem.VanityItemType.VanityFrames;
		_textureManager = CommonServiceFactory.GetService<TextureManager>();
		_vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();

		RefreshImages();

		_itemEquipChangeHandler = DomainEvents.RegisterDomainEventHandler<VanityDetailsItemEquipChangeEvent>((VanityDetailsItemEquipChangeEvent evt) => 
          {
              // Item has been equipped, so we need to update our images
              RefreshImages();
          });
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		DomainEvents.UnregisterDomainEventHandler(_itemEquipChangeHandler);
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// We call this regardless to make sure that images are immediately loaded in and active while also loading new ones in in case our users have changed
		StartCoroutine(LoadImages());

        // The base OnEnable has already started LoadItems and set _isLoadingItems, so this second
        // run returns at once unless the first has finished.
        StartCoroutine(LoadItems());
	}

	public void RefreshImages()
    {
		// Skipped while the object is inactive; OnEnable loads the images when it becomes active
		// again.
		if (this.gameObject.activeInHierarchy)
		{
			StartCoroutine(LoadImages());
		}
	}

	protected IEnumerator LoadImages()
	{
		// Checks once per frame until the managers exist and the equipped items have been set.
		while (_vanityItemManager == null || 
			 !_vanityItemManager.HasSetEquippedVanityItems || 
			  _textureManager == null)
		{
			yield return null;
		}

		_userService = CommonServiceFactory.GetService<UserService>();

		// The profile sprite is requested only when the whole chain up to the large picture is
		// present; otherwise ProfilePicture falls back to a default.
		if(_userService != null && _userService.User != null && _userService.User.UserPicture != null && _userService.User.UserPicture.Large != null) {
			_textureManager.GetSpriteAsync(_userService.User.UserPicture.Large, true, (Sprite texture) => {
				_profilePicture = texture;
				RaisePropertyChanged("ProfilePicture", this.ProfilePicture);
			});
			
		}

		// The equipped frame key is resolved in a coroutine on the manager, and that key is then
		// used to load the frame sprite.
		StartCoroutine(_vanityItemManager.GetEquippedCommodityKeyFromDomain("VanityFrames", (string key) =>
		   {
			   CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSpriteFromCommodityKey(key, (Sprite texture) =>
			     {
				     _equippedVanityFrame = texture;
				     RaisePropertyChanged("EquippedVanityFrame", this.EquippedVanityFrame);
			     });
		   }));

		//raise all property changed events.
		RaisePropertyChanged(null, null);
	}

	/// <summary>
	/// Returns null without StaticImages and the level 1 badge without AwardsManager.
	/// </summary>
	public Sprite PlayerBadgeRank
	{
		get 
		{
			StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();

			if (staticImages != null) 
			{
				AwardsManager awardsManager = CommonServiceFactory.GetService<AwardsManager>();
				if(awardsManager != null) 
				{
					return staticImages.LevelBadgeImageSprite(CommonServiceFactory.GetService<AwardsManager>().Level);
				}
				else 
				{

					return staticImages.LevelBadgeImageSprite(1);
				}
			}
			else 
			{
				return null;
			}
		}
	}

	public string Level
	{
		get 
		{
			AwardsManager awardsManager = CommonServiceFactory.GetService<AwardsManager>();
			if(awardsManager != null) 
			{
				return awardsManager.Level.ToString();
			}
			else 
			{
				return "1";
			}
		}
	}

	public Sprite ProfilePicture
	{
		get 
		{
			// A temporary profile sprite takes priority over the downloaded one. The default
			// picture is chosen by user id, or by -1 when there is no user.
			if(DynamicImages.PlayerTempProfileSprite != null)
			{
				return DynamicImages.PlayerTempProfileSprite;
			}
			if(_profilePicture == null) 
			{
				int userId = _userService != null && _userService.User != null ? _userService.User.Id : -1;
				return CommonServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(userId);
			}
			else 
			{
				return _profilePicture;
			}
		}
	}

	public Sprite EquippedVanityFrame
	{
		get 
		{
			if(_equippedVanityFrame == null) 
			{
				// The default frame is shown until the equipped frame sprite arrives.
				return CommonServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
			}
			else 
			{
				return _equippedVanityFrame;
			}
		}
	}
}
