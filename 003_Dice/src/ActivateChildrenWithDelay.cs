/*
 * Whenever this object is enabled, every child without an enabled ActiveBinding is hidden, and
 * after delaySeconds those children are turned back on. Children with an enabled binding are not
 * hidden or shown here. Instead they get ForceUpdate at both points, so their binding decides
 * whether they show.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RentaFen;

public class ActivateChildrenWithDelay : MonoBehaviour
{
    public float delaySeconds;

    protected virtual void OnEnable()
    {
        // Deactivate children without an enabled binding and let bound children update themselves
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject childGO = transform.GetChild(i).gameObject;
            ActiveBinding actBinding = childGO.GetComponent<ActiveBinding>();
            if (actBinding == null || !actBinding.enabled)
				childGO.SetActive(false);
			else
				actBinding.ForceUpdate();
        }

        // Deactivating this object stops the coroutine, so hidden children stay hidden until the
        // next enable.
        StartCoroutine(ActivateChildren());
    }

    protected IEnumerator ActivateChildren()
    {
        // Even at zero delay this yields, so the children reappear on a later frame and not within
        // OnEnable.
        yield return new WaitForSeconds(delaySeconds);

        // Children whose binding is disabled are reactivated like unbound children.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            ActiveBinding actBinding = transform.GetChild(i).GetComponent<ActiveBinding>();
            if (actBinding == null || !actBinding.enabled)
				transform.GetChild(i).gameObject.SetActive(true);
			else 
				actBinding.ForceUpdate();
        }
    }
}
