/*
 * Tints the Graphic on the same GameObject with a color between two bound colors, chosen by the
 * scroll position of a ScrollRect on one axis. Scroll events arrive through SetColorLerp, and new
 * color pairs arrive through ReceiveValue. Both paths reuse the last stored scroll position, so
 * changing either input recolors immediately.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RentaFen
{
    public class ColorFromScrollRect : PropertyBinding
    {
        [SerializeField]
        private ScrollRect _scrollRect;

        [SerializeField]
        private TrackedOrientation _trackedOrientation;

        /// <summary>
        /// Until the first scroll event this is (0,0), so the graphic shows _colorA.
        /// </summary>
        private Vector2 _normalizedValue;

        private Graphic _graphic;

        private Color _colorA = Color.white;
        private Color _colorB = Color.white;

        public enum TrackedOrientation
        {
            Horizontal,
            Vertical
        }

        protected void Awake()
        {
            // onValueChanged passes the normalized scroll position, with each axis from 0 to 1.
            _scrollRect.onValueChanged.AddListener(this.SetColorLerp);

            _graphic = this.GetComponent<Graphic>();
        }

        protected override void ReceiveValue(object val)
        {
            // A value that is not a Color[] resets both ends to white. An array is read at indexes
            // 0 and 1, so it must hold at least two colors.
            var colorArray = val as Color[];

            if (colorArray == null)
            {
                _colorA = _colorB = Color.white;
            }
            else
            {
                _colorA = colorArray[0];
                _colorB = colorArray[1];
            }

            // The stored position is reapplied so the new colors show without waiting for a
            // scroll.
            SetColorLerp(_normalizedValue);
        }

        private void SetColorLerp(Vector2 lerpVal)
        {
            _normalizedValue = lerpVal;

            float normalizedValueOnTrackedAxis = (_trackedOrientation == TrackedOrientation.Horizontal) ? _normalizedValue.x : _normalizedValue.y;
            // For example, when tracking Vertical at y 0.25, the color is a quarter of the way
            // from _colorA to _colorB.
            _graphic.color = Color.Lerp(_colorA, _colorB, normalizedValueOnTrackedAxis);
        }
    }
}
