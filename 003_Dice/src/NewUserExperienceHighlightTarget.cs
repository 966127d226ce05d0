/*
 * Registers this RectTransform with NewUserExperienceManager under a string key so it can be
 * highlighted, along with a ScrollRect if one is set or found. The key defaults to the
 * GameObject's name. Unity runs the first OnEnable before Start, while the manager is still null,
 * so Start does the first registration. OnDisable and OnEnable then remove and re-add the entries,
 * and _registeredWithManager prevents adding or removing twice.
 */
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Common;

[RequireComponent(typeof(RectTransform))]
public class NewUserExperienceHighlightTarget : MonoBehaviour
{
	[SerializeField]
	private string _highlightTarget = string.Empty;

	[SerializeField]
	private ScrollRect _associatedScrollRect;

	private NewUserExperienceManager _NUXManager;

	private bool _registeredWithManager;

	private RectTransform _rectTransform;

	private void Awake()
	{
		_rectTransform = GetComponent<RectTransform>();
		if (string.IsNullOrEmpty(_highlightTarget))
		{
			_highlightTarget = base.gameObject.name;
		}
	}

	private void Start()
	{
		_NUXManager = CommonServiceFactory.GetService<NewUserExperienceManager>();
		if (_NUXManager != null && base.gameObject.activeInHierarchy && !_registeredWithManager)
		{
			_NUXManager.AddHighlightTargetTransform(_highlightTarget, _rectTransform);
			if (_associatedScrollRect == null)
			{
				// GetComponentInParent also checks this object itself. A ScrollRect found here is
				// stored, so OnEnable re-registers it later.
				_associatedScrollRect = GetComponentInParent<ScrollRect>();
			}
			if (_associatedScrollRect != null)
			{
				_NUXManager.AddHighlightTargetScrollRect(_highlightTarget, _associatedScrollRect);
			}
			_registeredWithManager = true;
		}
	}

	private void OnEnable()
	{
		if (_NUXManager != null && !_registeredWithManager)
		{
			_NUXManager.AddHighlightTargetTransform(_highlightTarget, _rectTransform);
			if (_associatedScrollRect != null)
			{
				_NUXManager.AddHighlightTargetScrollRect(_highlightTarget, _associatedScrollRect);
			}
			_registeredWithManager = true;
		}
	}

	private void OnDisable()
	{
		if (_NUXManager != null && _registeredWithManager)
		{
			_NUXManager.RemoveHighlightTargetTransform(_highlightTarget);
			if (_associatedScrollRect != null)
			{
				_NUXManager.RemoveHighlightTargetScrollRect(_highlightTarget);
			}
			_registeredWithManager = false;
		}
	}
}
