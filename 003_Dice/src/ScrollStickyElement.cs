using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Add this script to an element placed under the sticking scroll rect's content.
// Note: Place it under any element, not only the direct child.
[SelectionBase]
[ExecuteInEditMode]
[DisallowMultipleComponent]
[RequireComponent(typeof (RectTransform))]
[AddComponentMenu("UI/Scroll Sticky Element", 38)]
public class ScrollStickyElement : UIBehaviour
{
    /// <summary>
    /// Both fields are set together while registered with a scroll rect and both null otherwise.
    /// </summary>
    [System.NonSerialized] private StickyScrollRect        m_parentScrollRect   ;
    [System.NonSerialized] private Canvas               m_parentCanvas   ;
    

    // ----------------------------------------

    #region UIBehaviour implementation

    protected override void OnEnable()
    {
        base.OnEnable();
        // Registration is tried at once; if it fails, it is retried one frame later.
        SetupStickyElement();
        // Do some late init, because we might be waken up from 'MonoBehaviour:Awake', and parent heirarchy is not ready yet.
        // Wait untill 'EventSystem:OnEnable' is done, which is one frame after 'Awake'.
        if (null == m_parentScrollRect)
            StartCoroutine(LateSetup());
    }

    private void SetupStickyElement()
    {
        m_parentScrollRect = GetComponentInParent<StickyScrollRect>();
        m_parentCanvas     = GetComponentInParent<Canvas>();
        // Registers only when the element lies under the scroll rect's content; otherwise both
        // references are cleared so every other method treats it as unattached.
        if (null != m_parentCanvas && null != m_parentScrollRect && transform.IsChildOf(m_parentScrollRect.content))
            m_parentScrollRect.AddStickyElement(this);
        else
        {
            m_parentScrollRect = null;
            m_parentCanvas     = null;
        }
    }

    private IEnumerator LateSetup()
    {
        yield return null;
        // If this also fails, the element stays unregistered until it is enabled again.
        SetupStickyElement(); // Register it to the scroller, heirarchy should be ready now
    }

    protected override void OnDisable()
    {
        if (null != m_parentScrollRect)
        {
            m_parentScrollRect.DelStickyElement(this);
            // Clearing the references keeps a second disable from removing it twice.
            m_parentScrollRect = null;
            m_parentCanvas     = null;
        }
        base.OnDisable();
    }

    #endregion

    // ----------------------------------------

    // The coordinates we want the content work by
    public virtual Vector2 StickyPoint()
    {
        // There are 2 issues here: local scale and local rotation
        if (null != m_parentCanvas && null != m_parentScrollRect && null != m_parentScrollRect.content && null != m_parentScrollRect.stickyObject)
        {
            // Undo the local scaling
            Vector3 localScale = m_parentScrollRect.content.transform.localScale;
            // Dividing the lossy scale by the local scale leaves only the scaling of the content's
            // parents.
            Vector3 globalScale = m_parentScrollRect.content.transform.lossyScale;
            Vector3 reverseScale = new Vector3(1/localScale.x, 1/localScale.y, 1/localScale.z);

            // Example: parent scale 0.5 gives a factor of 0.5, so a world offset of 10 becomes 20.
            return UnscaledInverseTransform(m_parentScrollRect.stickyObject.position, transform.position, Vector3.Scale(globalScale, reverseScale));
        }
        else
        {
            // Unattached elements report the origin.
            return Vector2.zero;
        }
    }

    // Can be scrolled to
    public bool Reachable()
    {
        if (null == m_parentCanvas || null == m_parentScrollRect || null == m_parentScrollRect.content || null == m_parentScrollRect.viewport)
        {
            return false;
        }
        else if (m_parentScrollRect.movementType == StickyScrollRect.MovementType.Unrestricted)
        {
            // Unrestricted content can be moved anywhere, so every element can reach the sticky
            // point.
            return true;
        }
        else
        {
            // Accommodatio rect rolling for pivot changing
            Rect viewRect    = m_parentScrollRect.viewport.rect;
            Rect contentRect = m_parentScrollRect.content.rect;
            
            // Locally accommodate scaling, which is easier than translating from global
            LocallyScaleRect(ref viewRect   , m_parentScrollRect.viewport.transform.lossyScale);
            LocallyScaleRect(ref contentRect, m_parentScrollRect.content .transform.lossyScale);

            // Move relative to the pivot
            Vector2 pivot     = UnscaledInverseTransform(m_parentScrollRect.viewport .transform.position,m_parentScrollRect.stickyObject.transform.position, Vector3.one);
            Vector2 stickyPos = UnscaledInverseTransform(m_parentScrollRect.content.transform.position, transform.position, Vector3.one);
            
            // Viewport extents are measured from the sticky object's position, and content extents
            // from this element.
            AsymmetricRect rectViewport = new AsymmetricRect(pivot - viewRect.position, viewRect.width, viewRect.height);
            AsymmetricRect rectContent = new AsymmetricRect(stickyPos - contentRect.position, contentRect.width, contentRect.height);

            // Reachable when, on every side, the viewport's extent fits within the content's, so
            // the content can slide the element onto the sticky point.
            return rectViewport <= rectContent;
        }
    }

    // Scale the molecule by the lossyScale of a parent.  Do this to apply canvas scaling from an element to work globally.
    Vector3 UnscaledInverseTransform(Vector3 origin, Vector3 point, Vector3 unscaleFactor)
    {

        // Only undo the scaling from intermediate gameobjects, not the scene root
        Vector3 unscaling;
        // A factor of exactly one is treated as "use the canvas scale", so an identity factor
        // cannot be passed through.
        if (Vector3.one == unscaleFactor)
        {
            // Perform default operation
            Vector3 localScale = m_parentCanvas.transform.lossyScale;
            // Each canvas scale component must be nonzero, or the reciprocal is infinite.
            unscaling = new Vector3(1 / localScale.x, 1 / localScale.y, 1 / localScale.z);
        }
        else
        {
            unscaling = new Vector3(1/unscaleFactor.x, 1/unscaleFactor.y, 1/unscaleFactor.z);
        }

        return Vector3.Scale(unscaling, point - origin);
    }

    // Scale the molecule by the lossyScale of a parent.  Do this to apply canvas scaling from an element to work globally.
    void LocallyScaleRect(ref Rect origin, Vector3 lossyScale)
    {
        // Undo the scaling from the scene root
        Vector3 localScale = m_parentCanvas.transform.lossyScale;
        Vector3 unscaling = new Vector3(1 / localScale.x, 1 / localScale.y, 1 / localScale.z);
        // Keeps only the scaling between the canvas and the rect's owner.
        lossyScale = Vector3.Scale(unscaling, lossyScale);

        origin.min = Vector3.Scale(lossyScale, origin.min);
        origin.max = Vector3.Scale(lossyScale, origin.max);
    }

}

/// <summary>
/// Distances from a point inside a rect to each of its four edges.
/// </summary>
public struct AsymmetricRect
{
    float left;
    float right;
    float top;
    float bottom;

    public AsymmetricRect(Vector2 pivotPosition, float width, float hight)
    {
        left = pivotPosition.x;
        bottom = pivotPosition.y;
        // Example: point (30, 20), width 100 and height 50 give left 30, right 70, bottom 20 and
        // top 30.
        right = width - left;
        top = hight - bottom;
    }


    /// <summary>
    /// True only when every side is strictly shorter. Two rects can fail both &lt; and &gt;, so
    /// this is not a total order.
    /// </summary>
    public static bool operator <(AsymmetricRect smallRect, AsymmetricRect bigRect)
    {
        if(smallRect.left < bigRect.left 
            && smallRect.right < bigRect.right 
            && smallRect.top < bigRect.top 
            && smallRect.bottom < bigRect.bottom
            )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool operator >(AsymmetricRect bigRect, AsymmetricRect smallRect)
    {
        return smallRect < bigRect;
    }

    public static bool operator <=(AsymmetricRect smallRect, AsymmetricRect bigRect)
    {
        if (smallRect.left <= bigRect.left
            && smallRect.right <= bigRect.right
            && smallRect.top <= bigRect.top
            && smallRect.bottom <= bigRect.bottom
            )
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool operator >=(AsymmetricRect bigRect, AsymmetricRect smallRect)
    {
        return smallRect <= bigRect;
    }
}
