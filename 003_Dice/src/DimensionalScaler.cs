/*
 * Each LateUpdate, sets the LayoutElement's preferred width or height from the parent rect so the
 * element keeps FixedAspectRatio as width over height. Awake stores the starting ratio, and
 * OnDisable restores it and applies it once.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( LayoutElement ) )]
public class DimensionalScaler : MonoBehaviour
{
	public bool IsWidthPreferred = true;
	public float FixedAspectRatio = 0.7340946f;
	private float _origAspectRatio;

	private LayoutElement _layoutElement;
	private RectTransform _parentTransform;

	// Use this for initialization
	void Start()
	{
		_layoutElement = GetComponent<LayoutElement>();
		_parentTransform = transform.parent.GetComponent<RectTransform>();
	}

	// Update is called once per frame
	private void LateUpdate()
	{
		SetPreferredDimen();
	}

	void SetPreferredDimen()
	{
		float preferredReferenceSize = ( IsWidthPreferred ) ? _parentTransform.rect.height : _parentTransform.rect.width;


		if( IsWidthPreferred )
		{
			// For example, a parent height of 500 with the default ratio gives a preferred width
			// of about 367.
			_layoutElement.preferredWidth = preferredReferenceSize * FixedAspectRatio;
		}
		else
		{
			_layoutElement.preferredHeight = preferredReferenceSize / FixedAspectRatio;
		}
	}

	void Awake()
	{
		_origAspectRatio = FixedAspectRatio;
	}

	void OnDisable()
	{
		if( _layoutElement != null && _parentTransform != null )
		{
			FixedAspectRatio = _origAspectRatio;
			SetPreferredDimen();
		}
	}
}
