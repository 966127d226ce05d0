/*
 * Lets the user pick a square crop region of a photo by dragging the image and resizing a
 * selector. SetPhoto loads the photo's source through TextureManager twice, one load inside the
 * other, and fits the image to the view after each load. Only after the second load does it reset
 * the selector to the largest square and enable interaction. The selection is kept in image
 * pixels: a center measured from the image center and a half-side called a radius. UpdateSelector
 * clamps that state and derives the image scale and the positions of the image and selector from
 * it. CropInfo reports the result together with the photo URL.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TorneVik.Common;
using Dice.Client;

public class FacebookPhotoCropper : MonoBehaviour 
{
	#region editor parameters
	[Tooltip("When the user drag the stage, will they drag the image or drag the selector? True for image.")]
	public bool naturalDragDirection = true;
	/// <summary>
	/// The selected square is always drawn 2 * canvasViewRadius canvas units wide. For example,
	/// with 200 and a 100-pixel radius the image scale is 1, the localScale is 2 and the selector
	/// is 400 units wide.
	/// </summary>
	[Tooltip("How large is the selection stage relative to the canvas.")]					public float canvasViewRadius = 200f;
	[Tooltip("Minimum size in pixels that can be selected.")]								public float minPixelRadius = 32f;	
	#endregion //editor parameters
	#region members
	public RectTransform uncroppedImageTransform;
	public RawImage uncroppedImage;
	public RectTransform cropSelector;
	public FacebookPhotoSelectViewModel selectViewModel;
	private FacebookAlbumResponseDtos.FacebookPhotoDto _photo;
	private bool _allowInteraction;
	private Coroutine _resizeRoutine;

	/// <summary>
	/// Half the side length of the selected square, in image pixels.
	/// </summary>
	private float _selectorRadiusPixels;
	/// <summary>
	/// Center of the selection in image pixels, measured from the image center, so zero means
	/// centered.
	/// </summary>
	private Vector2 _selectorCenterPixels;
	/// <summary>
	/// canvasViewRadius divided by the selection's side length; the image's localScale is always
	/// twice this value.
	/// </summary>
	private float _imageScale;
	private Vector2 _imageRawSize;

	private RootCanvasInfoService _rootCanvasService;
	#endregion //members

	#region unity callbacks
	protected void Start()
	{
		_rootCanvasService = CommonServiceFactory.GetService<RootCanvasInfoService>();
	}

	#endregion //unity callbacks
	

	#region methods
	public void SetPhoto(FacebookAlbumResponseDtos.FacebookPhotoDto photo)
	{
		_allowInteraction = false;
		_photo = photo;

		_selectorRadiusPixels = canvasViewRadius;
		_imageScale = 1f;

		// The popup's reservation is released only when the second texture load arrives.
		var popup = new IndeterminateOperationPopup ();

		StartCoroutine(CommonServiceFactory.GetService<Dice.Client.TextureManager>().GetTexture(photo.source, temptexture=>
		{
			uncroppedImage.texture = temptexture;
			uncroppedImage.SetNativeSize();
			_imageRawSize = uncroppedImageTransform.sizeDelta;
			// Fits the longer side to 2 * canvasViewRadius. For an 800x400 image and a radius of
			// 200, min(0.25, 0.5) = 0.25 and the localScale is 0.5, so the image shows at 400x200.
			_imageScale = Mathf.Min(canvasViewRadius / _imageRawSize.x, canvasViewRadius / _imageRawSize.y);
			uncroppedImageTransform.localScale = Vector3.one * _imageScale * 2f;
			uncroppedImageTransform.anchoredPosition = Vector2.zero;
		
			StartCoroutine(CommonServiceFactory.GetService<Dice.Client.TextureManager>().GetTexture(photo.source, trueTexture=>
		    {
				popup.ReleaseReservation();

				uncroppedImage.texture = trueTexture;
				uncroppedImage.SetNativeSize();
				_imageRawSize = uncroppedImageTransform.sizeDelta;
				_imageScale = Mathf.Min(canvasViewRadius / _imageRawSize.x, canvasViewRadius / _imageRawSize.y);

			    uncroppedImageTransform.localScale = Vector3.one * _imageScale * 2f;
			    uncroppedImageTransform.anchoredPosition = Vector2.zero;

			    // Starts at the shorter side, which UpdateSelector then clamps to half of it. For
			    // 800x400 that gives 400, clamped to 200, so the selection covers the full height.
			    _selectorRadiusPixels = Mathf.Min(_imageRawSize.x,_imageRawSize.y);
			    _selectorCenterPixels = Vector2.zero;
			    UpdateSelector();

			    _allowInteraction = true;
		    }));
		}));
	}

	private void UpdateSelector()
	{
		Vector2 imageMax = _imageRawSize * 0.5f;
		// The radius is kept between minPixelRadius and half the shorter side, and the center is
		// kept where the square stays inside the image. For 800x400 with a radius of 200, a center
		// x of 500 is clamped to 200.
		_selectorRadiusPixels = Mathf.Clamp(_selectorRadiusPixels, minPixelRadius, Mathf.Min(imageMax.x,imageMax.y));
		_selectorCenterPixels = new Vector2(
			Mathf.Clamp(_selectorCenterPixels.x,-imageMax.x + _selectorRadiusPixels, imageMax.x - _selectorRadiusPixels),
			Mathf.Clamp(_selectorCenterPixels.y,-imageMax.y + _selectorRadiusPixels, imageMax.y - _selectorRadiusPixels));

		_imageScale = canvasViewRadius / (_selectorRadiusPixels * 2f);
		// Shifts the image opposite to the selection center so that the selected area sits at the
		// view origin.
		Vector2 imageOffsetAnchored = - (_selectorCenterPixels * _imageScale * 2f);

		uncroppedImageTransform.anchoredPosition = imageOffsetAnchored;
		uncroppedImageTransform.localScale = Vector3.one * _imageScale * 2f;

		cropSelector.sizeDelta = Vector2.one * (_selectorRadiusPixels * _imageScale * 4f);
		// The two terms cancel, so the selector always stays at the origin while the image moves
		// and scales beneath it.
		cropSelector.anchoredPosition = _selectorCenterPixels * _imageScale * 2f + uncroppedImageTransform.anchoredPosition;
	}
	#endregion //methods

	#region interactions
	public void MoveAllHandles(BaseEventData data)
	{
		if (!_allowInteraction)
			return;
		Vector2 dragDelta = _rootCanvasService.TransformScreenDeltaToCanvas(((PointerEventData)data).delta);
		// Dividing by _imageScale and then halving divides by the image's localScale, which
		// converts canvas units into image pixels.
		dragDelta *= 1f/_imageScale;
		// When naturalDragDirection is true, the sign flip makes the image follow the finger,
		// because the image offset is the negated center.
		dragDelta *= naturalDragDirection ? -1 : 1;
		dragDelta *= 0.5f;
		_selectorCenterPixels += dragDelta;
		UpdateSelector();
	}

	public void DragEnded(BaseEventData a)
	{
		if (!_allowInteraction)
			return;
		UpdateSelector();
	}

	public void CropHandleDragged(PhotoCropDragger handle, PointerEventData data)
	{
		if (!_allowInteraction)
			return;
		Vector2 dragDelta = _rootCanvasService.TransformScreenDeltaToCanvas(data.delta);
		// This delta is added to the radius in canvas units, without the pixel conversion that
		// MoveAllHandles applies.
		dragDelta *= naturalDragDirection ? -1 : 1;

		// Each handle changes the radius along its own axis; Left and Bottom subtract, so moving
		// them outward has the same effect as moving Right and Top outward.
		if (handle.position == PhotoCropDragger.DragPosition.Right)
			_selectorRadiusPixels += dragDelta.x;
		else if (handle.position == PhotoCropDragger.DragPosition.Left)
			_selectorRadiusPixels -= dragDelta.x;
		else if (handle.position == PhotoCropDragger.DragPosition.Top)
			_selectorRadiusPixels += dragDelta.y;
		else if (handle.position == PhotoCropDragger.DragPosition.Bottom)
			_selectorRadiusPixels -= dragDelta.y;

		UpdateSelector();
	}
	#endregion //interactions

	protected void OnDisable()
	{
		if (_resizeRoutine != null) 
		{
			StopCoroutine (_resizeRoutine);
			_resizeRoutine = null;
		}
	}

	/// <summary>
	/// Immutable crop result handed out by CropInfo.
	/// </summary>
	public struct CropResult
	{
		public readonly Rect pixelCropRect;
		public readonly string url;
		public CropResult(Rect pixelCropRect, string url)
		{
			this.pixelCropRect = pixelCropRect;
			this.url = url;
		}
	}

	public CropResult CropInfo
	{
		// The Rect's position is the selection center measured from the image center, not a
		// corner, and its size is the full side length (2 * radius) in pixels.
		get { return new CropResult(new Rect(_selectorCenterPixels,Vector2.one * _selectorRadiusPixels * 2f),_photo.source); }

	}
}
