/*
 * Extension methods on Transform: one counts the direct children whose own active flag is set, the
 * other yields each direct child lazily by index.
 */
using System.Collections.Generic;
using UnityEngine;

public static class TransformExtensions
{
    public static int ActiveChildCount(this Transform transform)
    {
        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            // activeSelf ignores the parent chain, so a child that is switched on counts even when
            // this transform is inactive.
            if (transform.GetChild(i).gameObject.activeSelf)
            {
                count++;
            }
        }
        return count;
    }

    public static IEnumerable<Transform> Children(this Transform transform)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            yield return transform.GetChild(i);
        }
    }
}
