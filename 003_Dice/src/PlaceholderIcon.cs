using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// enables/disables the placeholder icon in sync with the text
/// </summary>
[RequireComponent(typeof(Image))]
public class PlaceholderIcon : UnityEngine.MonoBehaviour 
{
	[UnityEngine.SerializeField]
	private Text _placeholder;

	private Image _icon;

	private void Start()
	{
		_icon = GetComponent<Image>();
	}

	private void Update()
	{
		// Mirrors the placeholder's enabled state each frame. Without a placeholder, nothing
		// changes.
		if(_placeholder != null && _placeholder.enabled != _icon.enabled)
		{
			_icon.enabled = _placeholder.enabled;
		}
	}
}
