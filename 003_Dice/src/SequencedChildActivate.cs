/*
 * On every enable, hides all children, then turns them back on one at a time periodSeconds apart.
 * The order is first to last, or last to first when reverseOrder is set. The first child also
 * waits one period, so five children at 0.25 s are all shown after 1.25 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SequencedChildActivate : MonoBehaviour
{
    public bool reverseOrder = false;
    public float periodSeconds = 0.25f;

    void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        // Deactivating this object stops the sequence, and children not yet shown stay hidden
        // until the next enable.
        StartCoroutine(ActivateChildren());
    }

    private IEnumerator ActivateChildren()
    {
        if (reverseOrder)
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                yield return new WaitForSeconds(periodSeconds);
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                yield return new WaitForSeconds(periodSeconds);
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
}
