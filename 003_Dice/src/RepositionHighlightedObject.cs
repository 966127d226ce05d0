/*
 * While enabled, this moves the RectTransform registered under highlightTag with the NUX manager
 * so that it sits under this object. When disabled, it restores the original parent and local
 * position at the end of the frame.
 */
using UnityEngine;
using System.Collections;
using TorneVik.Common;

public class RepositionHighlightedObject : MonoBehaviour
{
	public string highlightTag = string.Empty;

	private Transform previousParent;
	private Vector3 previousLocalPosition;

	private Transform previouslyMovedObject;

    void OnEnable()
    {
		var targetTransform = CommonServiceFactory.GetService<NewUserExperienceManager>().GetHighlightTargetTransform(highlightTag);
		if (targetTransform != null)
		{
			previousParent = targetTransform.transform.parent;
			previousLocalPosition = targetTransform.localPosition;	
			// Passing true keeps the world position, so the target stays in the same place on
			// screen under its new parent.
			targetTransform.transform.SetParent(transform, true);
			previouslyMovedObject = targetTransform;
		}
	}

	void OnDisable()
	{
        if (!CommonServiceFactory.ServiceExists<NewUserExperienceManager>()) return;
		// The restore runs on the manager's coroutine, so the wait is not tied to this object.
		CommonServiceFactory.GetService<NewUserExperienceManager>().StartCoroutine(WaitToCheckStatus());
	}
    
    private IEnumerator WaitToCheckStatus()
    {
		yield return new WaitForEndOfFrame();
		//Ensure object reverts to previous parent if possiblle
		if (previouslyMovedObject != null)
		{

			if (previousParent != null)
			{
				previouslyMovedObject.transform.SetParent(previousParent, false);
				previouslyMovedObject.localPosition = previousLocalPosition;
			}
			else
			{
                // If the original parent no longer exists, the moved object is destroyed instead
                // of being left under this object.
                Destroy(previouslyMovedObject.gameObject);
				
			}
			previousParent = null;
			previousLocalPosition = Vector3.zero;
			previouslyMovedObject = null;
		}
	}
}
