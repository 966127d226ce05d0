using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// This script resizes the target RectTransform to fit the sum of all pages. Meant to be used with PageSmap.cs. <br/>

/// Code duplicated from ExternalContentSizeFitter.cs. <br/>
/// Make sure it is last in order of components in the GameObject for Awake.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class PageSnapCustomContentSizeFitter : MonoBehaviour
{
    /// <summary>
    /// All of the pages to be taken into account.
    /// </summary>
    public RectTransform[] pages;

    /// <summary>
    /// The cached RectTransform attached to this game object.
    /// </summary>
    private RectTransform _rectTransform;

    void Start()
    {
        _rectTransform = GetComponent<RectTransform>(); // Cache RectTransform
    }
    /// <summary>
    /// Runs every frame, so any other width change is overwritten.
    /// </summary>
    public void LateUpdate()
    {
        FitTransform(); // Automatically update content size
    }
    
    [ContextMenu("Fit Transform")]
    public void FitTransform()
    {
        if(_rectTransform == null)
        {
            _rectTransform = GetComponent<RectTransform>();
        }


        float finalSize = 0;
        // Throws if pages is null or contains a null entry. Example: pages 300 and 450 wide give a
        // width of 750.
        foreach(var rt in pages)
        {
            finalSize += rt.rect.width;
        }

        // Changes only the width, keeping the current anchors.
        _rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, finalSize);
    }
}
