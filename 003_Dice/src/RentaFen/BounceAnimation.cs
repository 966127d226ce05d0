using System.Collections;
using UnityEngine;

namespace RentaFen {
    /// <summary>
    /// Moves the target in from just past an edge of segueRelativeTo (or of its Canvas), running
    /// a little beyond its place and settling back; Out plays the same path backwards.
    /// </summary>
    public class BounceAnimation : MojoAnimation {
        public RectTransform segueRelativeTo;
        public TransitionEdge edge;

        // Overshoot of the ease-out-back curve.
        const float overshoot = 1.70158f;

        public override IEnumerator Run() {
            TransitionEdge currentEdge = GetCurrentEdge(edge);
            RectTransform relativeTo = segueRelativeTo == null ? Target.GetComponentInParent<Canvas>().GetComponent<RectTransform>() : segueRelativeTo;
            Vector3[] relativeToWorldCorners = new Vector3[4];
            relativeTo.GetWorldCorners(relativeToWorldCorners);
            Vector3[] targetWorldCorners = new Vector3[4];
            Target.GetWorldCorners(targetWorldCorners);

            // World offset that puts the target just outside the chosen edge.
            Vector3 offset = Vector3.zero;
            if (currentEdge == TransitionEdge.Top) {
                offset.y = relativeToWorldCorners[1].y - targetWorldCorners[0].y;
            } else if (currentEdge == TransitionEdge.Bottom) {
                offset.y = relativeToWorldCorners[0].y - targetWorldCorners[1].y;
            } else if (currentEdge == TransitionEdge.Left) {
                offset.x = relativeToWorldCorners[0].x - targetWorldCorners[2].x;
            } else {
                offset.x = relativeToWorldCorners[2].x - targetWorldCorners[0].x;
            }

            Vector3 origPos = Target.position;
            float elapsed = 0;
            while (elapsed < Duration && !IsDestroyed) {
                float t = elapsed / Duration;
                if (Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }

                // Ease-out-back: 0 at the start, past 1 near the end, 1 at the end.
                float u = t - 1;
                float progress = 1 + (overshoot + 1) * u * u * u + overshoot * u * u;
                Target.position = origPos + offset * (1 - progress);

                elapsed += Time.deltaTime;
                yield return null;
            }

            End();
        }
    }
}
