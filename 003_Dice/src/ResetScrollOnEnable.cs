/*
 * Scrolls the required ScrollRect back to the top on enable or when HandleViewOpened is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof(ScrollRect))]
public class ResetScrollOnEnable : MonoBehaviour
{
	private ScrollRect _scrollRect;
	
	void OnEnable()
	{
		ResetScroll();
	}

	public void HandleViewOpened()
	{
		ResetScroll();
	}

	void ResetScroll()
	{
		if (_scrollRect == null)
		{
			_scrollRect = GetComponent<ScrollRect>();
		}

		// A position within 0.01 of 1, the top, is left untouched.
		if (_scrollRect.verticalNormalizedPosition < 0.99f || _scrollRect.verticalNormalizedPosition > 1.01f)
		{
			_scrollRect.verticalNormalizedPosition = 1;
		}
	}
}
