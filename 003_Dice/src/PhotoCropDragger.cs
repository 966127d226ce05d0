/*
 * Each crop handle forwards its drag events to the parent FacebookPhotoCropper and passes itself,
 * so the cropper can read its position field. A drag start is also handled as a drag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PhotoCropDragger : MonoBehaviour, IDragHandler, IEndDragHandler, IEventSystemHandler, IBeginDragHandler
{
	public enum DragPosition
	{
		Left,
		Right,
		Top,
		Bottom
	}

	public DragPosition position;

	private FacebookPhotoCropper _cropper;

	private void Start()
	{
		_cropper = GetComponentInParent<FacebookPhotoCropper>();
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		_cropper.DragEnded(eventData);
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		OnDrag(eventData);
	}

	public void OnDrag(PointerEventData eventData)
	{
		_cropper.CropHandleDragged(this, eventData);
	}
}
