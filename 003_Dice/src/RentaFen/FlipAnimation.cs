using System.Collections;
using UnityEngine;

namespace RentaFen {
    /// <summary>
    /// The view going out turns edge-on over the first half of the Duration; the view coming in
    /// then turns back from edge-on over the second half. The segue restores the rotation.
    /// </summary>
    public class FlipAnimation : MojoAnimation {
        public TransitionEdge edge;

        public override IEnumerator Run() {
            TransitionEdge currentEdge = GetCurrentEdge(edge);
            // Left and right flip about the vertical axis, top and bottom about the horizontal.
            bool isHorizontal = currentEdge == TransitionEdge.Left || currentEdge == TransitionEdge.Right;
            Vector3 axis = isHorizontal ? Vector3.up : Vector3.right;
            float sign = (currentEdge == TransitionEdge.Left || currentEdge == TransitionEdge.Bottom) ? -1f : 1f;
            Vector3 origEulers = Target.localEulerAngles;
            float half = Duration * 0.5f;

            float elapsed = 0;
            while (elapsed < Duration && !IsDestroyed) {
                float t = Direction == AnimationDirection.Out
                    ? Mathf.Clamp01(elapsed / half)
                    : 1f - Mathf.Clamp01((elapsed - half) / half);
                Target.localEulerAngles = origEulers + axis * (90f * sign * t);

                elapsed += Time.deltaTime;
                yield return null;
            }

            End();
        }
    }
}
