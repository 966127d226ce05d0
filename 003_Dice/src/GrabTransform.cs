/*
 * Base strategy that returns a Transform on request; this version returns its own, and subclasses
 * override Grab to pick another.
 */
using UnityEngine;

public class GrabTransform : MonoBehaviour {

    public virtual Transform Grab()
    {
        return transform;
    }
}
