/*
 * While this component is enabled, it raises the highlighted target's Canvas to the topLayer
 * sorting order and keeps the target, the canvas and the old order in fields. On disable, a
 * coroutine run on the user-experience manager restores the old order. A target without a Canvas
 * is left untouched.
 */
using TorneVik.Common;
using UnityEngine;

public class BringObjectToFront : MonoBehaviour 
{
	private Transform movedObject;
	private Canvas movedCanvas;
	private int previousLayer;

	public string highlightTag = string.Empty;
	public int topLayer = 7;

	void OnEnable()
	{
		var targetTransform = CommonServiceFactory.GetService<NewUserExperienceManager>().GetHighlightTargetTransform(highlightTag);
		if (targetTransform != null)
		{
			var localCanvas = targetTransform.GetComponent<Canvas>();
			if (localCanvas != null)
			{
				movedCanvas = localCanvas;
				movedObject = targetTransform;
				previousLayer = localCanvas.sortingOrder;
				localCanvas.sortingOrder = topLayer;
			}
		}
	}

	void OnDisable()
	{
		if (CommonServiceFactory.ServiceExists<NewUserExperienceManager>())
		{
			// The restore is skipped when the manager service no longer exists.
			CommonServiceFactory.GetService<NewUserExperienceManager>().StartCoroutine(WaitToCheckStatus());
		}
	}

	private System.Collections.IEnumerator WaitToCheckStatus()
	{
		// The restore waits until the end of the frame. Clearing both fields afterwards makes a
		// later restore do nothing until OnEnable stores a new target.
		yield return new WaitForEndOfFrame();
		if (movedObject != null)
		{
			if (movedCanvas != null)
			{
				movedCanvas.sortingOrder = previousLayer;
			}
			else
			{
				Destroy(movedObject.gameObject);
			}

			movedObject = null;
			movedCanvas = null;
		}
	}
}
