/*
 * Lets the user pick a Facebook album, then a photo from it, then crop that photo and upload it as
 * the profile picture. The _mode field drives the flow: SetSelectedAlbum moves between Albums and
 * Photos, CropPhoto enters Cropping, and ExitSettings steps back one level. Items and HeaderText
 * are computed from _mode, and Refresh raises change notifications so bindings re-read them. Start
 * has to run before OnEnable does any work, because the services are only fetched there. SaveCrop
 * downloads the full image, copies out the crop, uploads it, shows an alert and leaves the
 * cropper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class FacebookPhotoSelectViewModel : ViewModel
{
	public enum Mode
	{
		Albums,
		Photos,
		Cropping
	}

	private RootViewStack _rootViewStack;

	private FacebookManager _facebookManager;

	private FacebookAlbumResponseDtos.FacebookAlbumDto _selectedAlbum;

	private bool _initialized;

	private Mode _mode;

	private IDomainEventHandler<HardwareBackEvent> _backHandler;

	public FacebookPhotoCropper cropper;

	protected virtual void OnLoaded()
	{
		CommonServiceFactory.Register(this);
	}

	private void HandleHardwareBack()
	{
		if (this.IsActiveAndOnTopOfViewStack())
		{
			SetSelectedAlbum(null);
			cropper.gameObject.SetActive(false);
		}
	}

	protected override void Start()
	{
		_rootViewStack = CommonServiceFactory.GetService<RootViewStack>();
		_facebookManager = CommonServiceFactory.GetService<FacebookManager>();
		// When the manager's album data changes, the list is refreshed so the Albums view shows
		// the new data.
		_facebookManager.OnPropertyChanged += delegate(string property)
		{
			if (property == "FacebookAlbumData")
			{
				Refresh();
			}
		};
		_backHandler = DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>(delegate
		{
			HandleHardwareBack();
		});
		_initialized = true;
		// The first OnEnable can run before Start, while _initialized is false, and then does
		// nothing, so it is called again here once the services are available.
		OnEnable();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (_backHandler != null)
		{
			DomainEvents.UnregisterDomainEventHandler(_backHandler);
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		if (_initialized)
		{
			Refresh();
			cropper.gameObject.SetActive(false);
		}
	}

	public void Refresh()
	{
		RaisePropertyChanged("AllowSave", AllowSave);
		RaisePropertyChanged("Items", Items);
		RaisePropertyChanged("HeaderText", HeaderText);
	}

	public void ExitCropperEntirely()
	{
		cropper.gameObject.SetActive(false);
		// Each step backs out one level. Cropping reselects the album and goes to Photos, and
		// Photos clears the album and goes to Albums. The final call in Albums mode then pops this
		// view off the root stack.
		while (_mode != Mode.Albums)
		{
			ExitSettings();
		}
		ExitSettings();
	}

	public void ExitSettings()
	{
		switch (_mode)
		{
		case Mode.Albums:
			_rootViewStack.Pop();
			break;
		case Mode.Photos:
			SetSelectedAlbum(null);
			break;
		case Mode.Cropping:
			cropper.gameObject.SetActive(false);
			// Reselecting the current album is how Cropping returns to Photos, because
			// SetSelectedAlbum sets Photos for any non-null album.
			SetSelectedAlbum(_selectedAlbum);
			break;
		}
	}

	public void CropPhoto(FacebookAlbumResponseDtos.FacebookPhotoDto photo)
	{
		// Requests outside Photos mode are ignored, so the cropper cannot be opened from the album
		// list or over itself.
		if (_mode == Mode.Photos)
		{
			_mode = Mode.Cropping;
			cropper.gameObject.SetActive(true);
			cropper.SetPhoto(photo);
		}
	}

	public void SaveSettings()
	{
	}

	public bool AllowSave => false;

	public IEnumerable<object> Items
	{
		get
		{
			switch (_mode)
			{
			case Mode.Albums:
				// Albums are listed with the most recently updated first. Photos below are listed
				// newest created first.
				return from album in _facebookManager.FacebookAlbumData.data.NullSafeEnumerable()
					orderby album.UpdatedTime descending
					select (object)album;
			case Mode.Photos:
				return from photo in _selectedAlbum.photos.data.NullSafeEnumerable()
					orderby photo.CreatedTime descending
					select (object)photo;
			default:
				return Enumerable.Empty<object>();
			}
		}
	}

	public void SetSelectedAlbum(FacebookAlbumResponseDtos.FacebookAlbumDto album)
	{
		_selectedAlbum = album;
		_mode = ((album == null) ? Mode.Albums : Mode.Photos);
		Refresh();
	}

	public string HeaderText
	{
		get
		{
			switch (_mode)
			{
			case Mode.Albums:
				return LocalizationManager.GetString("SelectAlbumHeader", "Select an Album", "Shown when user is selecting a Facebook Album to find a profile picture.");
			case Mode.Photos:
				return LocalizationManager.GetString("SelectPhotoHeader", "Select a Photo", "Shown when user is selecting a Facebook Photo to find a profile picture.");
			default:
				return string.Empty;
			}
		}
	}

	public void SaveCrop()
	{
		IndeterminateOperationPopup popup = new IndeterminateOperationPopup(LocalizationManager.GetString("UploadingPicturePopup", "Uploading Image...", "Shown when the user is uploading a cropped photo."));
		FacebookPhotoCropper.CropResult cropInfo = cropper.CropInfo;
		StartCoroutine(CommonServiceFactory.GetService<TextureManager>().DownloadReadableTemporaryTexture(cropInfo.url, delegate(Texture2D trueTexture)
		{
			Texture2D tempTexture = new Texture2D((int)cropInfo.pixelCropRect.width, (int)cropInfo.pixelCropRect.height);
			tempTexture.name = "FacebookPhotoCrop";
			// The crop rect's x and y are treated as the offset of the crop's centre from the
			// texture's centre. For example, a texture 1000 wide, a crop 200 wide and x = -100
			// give 300, which is the left column to read from.
			int offsetX = (int)cropInfo.pixelCropRect.x + trueTexture.width / 2 - tempTexture.width / 2;
			int offsetY = (int)cropInfo.pixelCropRect.y + trueTexture.height / 2 - tempTexture.height / 2;
			Color[] pixels = trueTexture.GetPixels(offsetX, offsetY, tempTexture.width, tempTexture.height);
			tempTexture.SetPixels(0, 0, tempTexture.width, tempTexture.height, pixels);
			tempTexture.Apply();
			Singleton<UserService>.Instance.UpdatePicture(tempTexture.EncodeToJPG(), delegate(Error error)
			{
				string title = LocalizationManager.GetString("PictureUpdatedTitle", "Updated Successfully!", "Shown when the user successfully uploads their photo");
				string message = LocalizationManager.GetString("PictureUpdatedMessage", "It may take a few minutes to update this on our servers.", "Shown when the user successfully uploads their photo");
				// On failure the unused crop texture is destroyed here. On success it is kept and
				// passed to CookieCutter.
				if (error != null)
				{
					title = LocalizationManager.GetString("CannotUpdatePictureErrorTitle", "Sorry!", "Shown when the user fails to upload their photo");
					message = LocalizationManager.GetString("CannotUpdatePictureErrorMessage", "We cannot upload your image at this time. Please try again later.", "Shown when the user fails to upload their photo");
					UnityEngine.Object.Destroy(tempTexture);
				}
				else
				{
					StartCoroutine(CookieCutter.Cut(tempTexture, delegate(Texture2D cutTexture, byte[] rawPixels)
					{
						// The uncut texture is swapped for the cut result and destroyed, so only
						// the cut one is kept as the temporary profile texture.
						Texture2D oldTexture = tempTexture;
						tempTexture = cutTexture;
						UnityEngine.Object.Destroy(oldTexture);
						DynamicImages.PlayerTempProfileTexture = tempTexture;
					}));
				}
				// The alert, popup release and exit run straight away for both outcomes. They do
				// not wait for the Cut coroutine to finish.
				DomainEvents.Raise(new AlertEvent
				{
					Title = title,
					Message = message
				});
				popup.ReleaseReservation();
				ExitCropperEntirely();
			});
		}));
	}
}
