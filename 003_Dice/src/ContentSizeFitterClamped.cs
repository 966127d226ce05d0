/*
 * Applies the fitter on each axis only while the content's preferred size is below the given
 * fraction of the screen, and otherwise leaves the last size in place. For example, with a ratio
 * of 0.9 on a 1000-pixel-wide screen, a preferred width of 950 is not applied.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///     Extension component to limit the height/width of a Content Size Fitter
/// </summary>
public class ContentSizeFitterClamped : ContentSizeFitter
{
	private RectTransform _rectTransform;

	public float horizontalRatio = 0.9f;
	public float verticalRatio = 0.9f;

	public override void SetLayoutHorizontal()
	{
		var width = LayoutUtility.GetPreferredSize( RectTransform, 0 );

		var ratio = width / Screen.width;
		if( ratio < horizontalRatio )
		{
			base.SetLayoutHorizontal();
		}
	}

	protected RectTransform RectTransform
	{
		get
		{
			if( _rectTransform == null )
			{
				_rectTransform = GetComponent<RectTransform>();
			}

			return _rectTransform;
		}
	}

	public override void SetLayoutVertical()
	{
		var height = LayoutUtility.GetPreferredSize( RectTransform, 1 );

		var ratio = height / Screen.height;
		if( ratio < verticalRatio )
		{
			base.SetLayoutVertical();
		}
	}
}
