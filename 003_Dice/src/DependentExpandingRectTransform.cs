/*
 * Resizes this RectTransform to the summed width and/or height of a list of other RectTransforms.
 * Start caches the component and creates an array of last-seen sizes, and each Update compares
 * every entry against it before refreshing it. Any change triggers a full resize of the axes
 * chosen by the expansion type, so with Both a width change also resizes the height.
 */
using UnityEngine;

public class DependentExpandingRectTransform : MonoBehaviour
{
	public enum ExpansionTypes
	{
		Horizontal,
		Vertical,
		Both
	}

	[SerializeField]
	ExpansionTypes _expansionType;
	[SerializeField]
	RectTransform[] _transformsToFit;

	RectTransform _rectTransform;

	Vector2[] _previousValues;

	void Start()
	{
		_rectTransform = gameObject.GetComponent<RectTransform>();
		// The stored sizes start at zero, so any entry with a non-zero size triggers a resize on
		// the first Update.
		_previousValues = new Vector2[ _transformsToFit.Length ];
	}

	void Update()
	{
		for( int i = 0; i < _transformsToFit.Length; i++ )
		{
			bool boundsUpdated = false;

			if( _expansionType == ExpansionTypes.Horizontal || _expansionType == ExpansionTypes.Both )
			{
				if( _transformsToFit[i].rect.width != _previousValues[i].x )
				{
					DoUpdateBounds();
					boundsUpdated = true;
				}
			}

			// If the width already triggered a resize for this entry, the height check is skipped
			// so the same entry does not resize twice in one frame.
			if( !boundsUpdated && ( _expansionType == ExpansionTypes.Vertical || _expansionType == ExpansionTypes.Both ) )
			{
				if( _transformsToFit[i].rect.height != _previousValues[i].y )
				{
					DoUpdateBounds();
				}
			}

			_previousValues[i] = new Vector2( _transformsToFit[i].rect.width, _transformsToFit[i].rect.height );
		}
	}

	private void DoUpdateBounds()
	{
		if( _rectTransform != null )
		{
			switch( _expansionType )
			{
			case ExpansionTypes.Vertical:
				_rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, SumSize(ExpansionTypes.Vertical) );
				break;
			case ExpansionTypes.Horizontal:
				_rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, SumSize(ExpansionTypes.Horizontal) );
				break;
			case ExpansionTypes.Both:
				_rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal, SumSize(ExpansionTypes.Horizontal) );
				_rectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, SumSize(ExpansionTypes.Vertical) );
				break;
			}
		}
	}

	/// <summary>
	/// For example, entries 100 and 50 high sum to 150 for Vertical. Only Vertical and Horizontal
	/// add anything, so Both returns 0.
	/// </summary>
	private float SumSize( ExpansionTypes dimension )
	{
		float retVal = 0f;

		for( int i = 0; i < _transformsToFit.Length; i++ )
		{
			switch( dimension )
			{
			case ExpansionTypes.Vertical:
				retVal += _transformsToFit[i].rect.height;
				break;
			case ExpansionTypes.Horizontal:
				retVal += _transformsToFit[i].rect.width;
				break;
			}
		}

		return retVal;
	}
}
