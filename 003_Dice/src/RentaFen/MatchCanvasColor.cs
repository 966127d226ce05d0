/*
 * Every frame, in LateUpdate, copies otherRenderer's color onto the Image on this object; while
 * otherRenderer is unset the color is left alone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
    [RequireComponent(typeof(CanvasRenderer))]
    public class MatchCanvasColor : MonoBehaviour
    {
        public Image otherRenderer;
        private Image thisRenderer;

        // Use this for initialization
        void Start()
        {
            thisRenderer = GetComponent<Image>();
        }

        // Update is called once per frame
        void LateUpdate()
        {
            if (otherRenderer != null)
            {
                thisRenderer.color = otherRenderer.color;
            }
        }
    }
}
