/*
 * Sets this RectTransform's width to the count from ActiveChildCount times a fraction of the
 * parent's width, recalculating on enable and, in play mode, whenever that count changes.
 */
using UnityEngine;

public class HorizontalLayoutResizeForChildren : MonoBehaviour
{
    [SerializeField, Tooltip("The base width of each child object is this percentage of the parent width (ex: 0.1 is 10%)")]
    float _percentageWidthOfParent;
    int _numChildren;

    void OnEnable()
    {
        _numChildren = this.transform.ActiveChildCount();
        ResizeRect();
    }

    void ResizeRect()
    {

        RectTransform rectTransform = this.transform as RectTransform;
        RectTransform parentTransform = this.transform.parent as RectTransform;
        // Example: 4 children, a parent width of 1000 and 0.1 give a width of 400; the height is
        // kept.
        rectTransform.sizeDelta = new Vector2(_numChildren * parentTransform.rect.width * _percentageWidthOfParent, rectTransform.sizeDelta.y);
    }

    void Update()
    {
        if (!Application.isPlaying)
        {
            return;
        }

        var newNumChildren = this.transform.ActiveChildCount();
        if (newNumChildren != _numChildren)
        {
            _numChildren = newNumChildren;
            ResizeRect();
        }
    }
}
