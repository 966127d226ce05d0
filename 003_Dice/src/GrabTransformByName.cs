/*
 * Looks up a scene object by the serialized name each time Grab is called, returning its Transform
 * or null when no match is found.
 */
using UnityEngine;

public class GrabTransformByName : GrabTransform {

    [SerializeField]
    private string _transformName;

    public override Transform Grab()
    {
        // GameObject.Find searches only active objects and returns the first match by name.
        GameObject foundGo = GameObject.Find(_transformName);

        if(foundGo != null)
        {
            return foundGo.transform;
        }

        return null;
    }
}
