/*
 * Picks a child of _root by serialized index, counted from the first child or, with _bottomUp,
 * from the last.
 */
using UnityEngine;

public class GrabTransformByChildIndex : GrabTransform {

    [SerializeField]
    private Transform _root;
    [SerializeField]
    private int _index;
    [SerializeField]
    private bool _bottomUp;

    public override Transform Grab()
    {
        // A missing root or an out-of-range index returns null instead of throwing from GetChild.
        if (_root == null || _index < 0 || _index >= _root.childCount)
        {
            return null;
        }

        int parsedIndex = _index;

        if(_bottomUp) {
            // Mirrors the index; for example, with 5 children and _index 0 this picks child 4.
            parsedIndex = _root.childCount - _index - 1;
        }

        return _root.GetChild(parsedIndex);
    }
}
