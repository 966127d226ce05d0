/*
 * Runs one cell in a Facebook picker list. The cell shows either an album or a single photo,
 * depending on which DTO type SetData receives. SetData stores the data and calls Refresh, which
 * starts a thumbnail load and then raises change notifications for the name, count and album flag.
 * FetchImage picks the album's cover-photo URL or the photo's own picture URL and shows the
 * default sprite when there is none; otherwise it loads a sprite through TextureManager in a
 * coroutine. A request counter lets only the newest load apply its result. Tapping the cell hands
 * the album or photo to the parent FacebookPhotoSelectViewModel, except while a load is running.
 */
using UnityEngine;
using TorneVik.Dice.Common;
using Dice.Client;
using RentaFen;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;
using TorneVik.Common;
using System.Linq;

public class FacebookAlbumCellViewModel : ViewModel
{
	#region editor fields, properties, methods
	/// <summary>
	/// Shown when no picture URL exists and while a download is still pending.
	/// </summary>
	[SerializeField] private Sprite _defaultImage;
	#endregion //editor fields, properties, methods

	#region data fields
	private FacebookAlbumResponseDtos.FacebookAlbumDto _albumData;
	private FacebookAlbumResponseDtos.FacebookPhotoDto _photoData;
	private FacebookPhotoSelectViewModel _parentViewModel;
	private Sprite _coverImage;
	private bool _isLoadingImage;
	/// <summary>
	/// Each FetchImage call increments this and captures the new value, so a download that finishes
	/// after a newer request was made is ignored.
	/// </summary>
	private int _imageRequestId;
	#endregion //data fields
	
	#region init
	protected virtual void OnLoaded()
	{
		CommonServiceFactory.Register<FacebookAlbumCellViewModel>(this);
	}

	protected override void Start()
	{
		base.Start();
		_parentViewModel = CommonServiceFactory.GetService<FacebookPhotoSelectViewModel>();
	}
	#endregion //init
	
	#region interaction events
	[SupportedDataTypes(typeof(FacebookAlbumResponseDtos.FacebookAlbumDto), typeof(FacebookAlbumResponseDtos.FacebookPhotoDto))]
	public override void SetData(object data)
	{
		// The 'as' casts give null for the other type, so a supported DTO fills exactly one of the
		// two fields; any other object leaves both null.
		_albumData = data as FacebookAlbumResponseDtos.FacebookAlbumDto;
		_photoData = data as FacebookAlbumResponseDtos.FacebookPhotoDto;
		Refresh();
	}
	
	public void Refresh()
	{
		FetchImage();
		RaisePropertyChanged("AlbumName", AlbumName);
		RaisePropertyChanged("AlbumCount", AlbumCount);
		RaisePropertyChanged("IsAlbum", IsAlbum);
	}	
	
	public string AlbumName
	{
		get { return IsAlbum ? _albumData.name : string.Empty; }
	}
	
	public int AlbumCount
	{
		get { return IsAlbum ? _albumData.count : 0; }
	}
	
	public Sprite Image
	{
		get { return _coverImage; }
	}

	public void ItemSelected()
	{
		// Taps are ignored until the current thumbnail has finished loading.
		if (IsLoading) return;
		if (IsAlbum)
		{
			_parentViewModel.SetSelectedAlbum(_albumData);
		}
		else
		{
			_parentViewModel.CropPhoto(_photoData);
		}
	}
	
	private void FetchImage()
	{
		IsLoading = true;
		int requestId = ++_imageRequestId;

		string url = null;

		if (IsAlbum)
		{
			// Finds the album's photo whose id equals cover_photo.id; if the album has no photos,
			// no cover_photo or no matching id, the result is null and the default image is used.
			FacebookAlbumResponseDtos.FacebookPhotoDto coverPhoto = (_albumData.photos == null || _albumData.cover_photo == null) ? null : _albumData.photos.data.NullSafeEnumerable().Where(photo => photo.id == _albumData.cover_photo.id).FirstOrDefault();
			if(coverPhoto != null)
			{
				url = coverPhoto.picture;
			}
		}
		else
		{
			url = _photoData.picture;
		}

		if(url == null)
		{
			_coverImage = _defaultImage;
			RaisePropertyChanged("Image", Image);
		}

		// StartCoroutine cannot run on an inactive GameObject, so an inactive cell stops here and
		// keeps the default image, just as a cell with no URL does.
		if(!gameObject.activeInHierarchy || url == null)
		{
			IsLoading = false;
			return;
		}
	
		TextureManager textureManager = CommonServiceFactory.GetService<TextureManager>();

		_coverImage = _defaultImage;
		RaisePropertyChanged("IsLoading", IsLoading);
		RaisePropertyChanged("Image", Image);		
		_coverImage = _defaultImage;

		StartCoroutine(textureManager.GetSprite(url, texture =>
		{
			// Drops the result if Refresh ran again after this request started, so an older image
			// cannot overwrite a newer one.
			if (requestId != _imageRequestId) return;
			IsLoading = false;
			_coverImage = texture;
			RaisePropertyChanged("Image", Image);
			RaisePropertyChanged("IsLoading", IsLoading);
		}));		
	}	
	#endregion //interaction events

	#region cell state
	public bool IsAlbum
	{
		get { return _albumData != null; }
	}
	#endregion // cell state
	
	#region loading state
	public bool IsLoading 
	{ 
		get { return _isLoadingImage; }
		set 
		{
			_isLoadingImage = value;
			RaisePropertyChanged("IsLoadingImage", _isLoadingImage);
		} 
	}			
	#endregion //loading state
}
