using UnityEngine;
using UnityEngine.UI;

namespace Dice.Client
{
    [RequireComponent(typeof (LayoutElement))]
    public class LayoutWidthPercentParent : MonoBehaviour
    {
        // used with a horizontal layout group to set widths based on a percentage of the layout group container width 
        
        private LayoutElement _layoutElement;
        private RectTransform _parentRectTransform;

        [SerializeField]
        private float _percentageWidthOfParent = .9f; // this element's % width of parent

        private void Start()
        {
            _layoutElement = GetComponent<LayoutElement>();
            // GetComponentInParent also checks this object. If neither it nor an ancestor has a
            // LayoutWidthParent, this throws.
            _parentRectTransform = GetComponentInParent<LayoutWidthParent>().GetComponent<RectTransform>();

            // Initially assign the element's maximum width to the specified percentage.
            ComputeLayoutElement();
        }

        /// <summary>
        /// calcs the width of layout element based on parent's percentage width
        /// </summary>
        private void ComputeLayoutElement()
        {
            // Example: a parent 800 wide at 0.9 gives a preferredWidth of 720. Runs only at Start,
            // so later parent resizes are not applied.
            _layoutElement.preferredWidth = _parentRectTransform.rect.width * _percentageWidthOfParent;
        }
    }
}
