/*
 * Moves Target vertically along the normalized curve from the PulseCurveNormalized resource. The
 * offset scale is the gap between the target and the chosen edge of segueRelativeTo, or of the
 * parent canvas when that is unset. Out plays the curve backwards. End runs once the duration has
 * passed or IsDestroyed becomes true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
    public class ToastAnimation : MojoAnimation
    {
        public RectTransform segueRelativeTo;
        public TransitionEdge edge;

        public ToastAnimation()
        {
        }

        public override IEnumerator Run()
        {
            TransitionEdge currentEdge = this.GetCurrentEdge(this.edge);
            AnimationCurve yPosCurve = Resources.Load<GameObject>("PulseCurveNormalized").GetComponent<CurveHost>().curve;
            Vector3 origPos = Target.position;
            Vector3 pos = origPos;
            RectTransform relativeTo = segueRelativeTo == null ? Target.GetComponentInParent<Canvas>().GetComponent<RectTransform>() : segueRelativeTo.GetComponent<RectTransform>();
            Vector3[] relativeToWorldCorners = new Vector3[4];
            relativeTo.GetWorldCorners(relativeToWorldCorners);
            Vector3[] targetWorldCorners = new Vector3[4];
            Target.GetWorldCorners(targetWorldCorners);
            float curveScale = 0f;
            if (currentEdge == TransitionEdge.Top)
            {
                // World corners run bottom-left, top-left, top-right, bottom-right, so for Top
                // this is the reference's top minus the target's bottom.
                curveScale = relativeToWorldCorners[1].y - targetWorldCorners[0].y;
            }
            else
            {
                // For any other edge the offset is negative: the distance from the reference's
                // bottom up to the target's top.
                curveScale = -(targetWorldCorners[1].y - relativeToWorldCorners[0].y);
            }
            curveScale /= relativeTo.lossyScale.y;
            float elapsed = 0f;
            while (elapsed < Duration && !IsDestroyed)
            {
                float time = elapsed / Duration;
                if (Direction == AnimationDirection.Out)
                {
                    time = 1f - time;
                }
                // A curve value of 1 leaves the target at its original y, and 0 shifts it by the
                // full offset; with an offset of 300 and a curve value of 0.25 it sits 225 above
                // where it started.
                pos.y = origPos.y + (1f - yPosCurve.Evaluate(time)) * curveScale;
                Target.position = pos;
                elapsed += Time.deltaTime;
                yield return null;
            }
            End();
            yield break;
        }
    }
}
