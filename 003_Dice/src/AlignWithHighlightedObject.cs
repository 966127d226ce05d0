/*
 * When enabled, moves this object to the position of the highlight target found by highlightTag,
 * plus offsets. With yOnly set, only Y follows the target and X and Z stay as they were. Nothing
 * moves when no target is found.
 */
using TorneVik.Common;
using UnityEngine;

public class AlignWithHighlightedObject : MonoBehaviour 
{
	public Vector3 offsets;
	public bool yOnly;
	public string highlightTag = string.Empty;

	void OnEnable()
	{
		var targetTransform = CommonServiceFactory.GetService<NewUserExperienceManager>().GetHighlightTargetTransform(highlightTag);
		if (targetTransform != null)
		{
			if (yOnly)
			{
				transform.position = new Vector3(transform.position.x, targetTransform.transform.position.y + offsets.y, transform.position.z);
			}
			else
			{
				transform.position = targetTransform.transform.position + offsets;
			}
		}
	}
}
