/*
 * Slides Target in from, or out past, any edge of a container by setting its anchored position
 * from a normalized curve. Run resolves the edge and measures the distance that puts Target just
 * outside the container on that axis. Each frame it moves Target between that point and its
 * starting position. It also keeps each frame's position so that OnRectTransformDimensionsChange
 * can put it back if a layout rebuild moves Target in the same frame. No final position is forced
 * when the loop ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace RentaFen {
    public class SlideAnimation : MojoAnimation {
        public override IEnumerator Run() {
            TransitionEdge currentEdge = GetCurrentEdge(edge);

            // Out runs with outOppositeDirection leave by the opposite edge: Left and Right swap,
            // Bottom becomes Top, and Top becomes Bottom.
            if (outOppositeDirection && Direction == AnimationDirection.Out) {
                if (currentEdge == TransitionEdge.Left) {
                    currentEdge = TransitionEdge.Right;
                } else if (currentEdge == TransitionEdge.Right) {
                    currentEdge = TransitionEdge.Left;
                } else if (currentEdge == TransitionEdge.Bottom) {
                    currentEdge = TransitionEdge.Top;
                } else {
                    currentEdge = TransitionEdge.Bottom;
                }
            }

            AnimationCurve posCurve = UnityEngine.Resources.Load<UnityEngine.GameObject>("SlideCurveNormalized")
                .GetComponent<CurveHost>().curve;
            Vector3[] localCorners = new Vector3[4];
            Target.GetLocalCorners(localCorners);
            
            Vector3 pos = Target.anchoredPosition;
            float curveScale = 0;
            float canvasEdge = 0;
            
            RectTransform relativeTo = segueRelativeTo == null ? Target.GetComponentInParent<Canvas>().GetComponent<RectTransform>() : segueRelativeTo.GetComponent<RectTransform>();
            Vector3[] relativeToWorldCorners = new Vector3[4];
            relativeTo.GetWorldCorners(relativeToWorldCorners);
            Vector3[] targetWorldCorners = new Vector3[4];
            Target.GetWorldCorners(targetWorldCorners);

            // get distance from edge
            if (currentEdge == TransitionEdge.Left) {
                // Each case divides a world-space distance by the container's world scale on that
                // axis. canvasEdge is the anchored coordinate just outside that edge.
                curveScale = (targetWorldCorners[2].x - relativeToWorldCorners[0].x) / relativeTo.lossyScale.x;
                canvasEdge = pos.x - curveScale;
            } else if(currentEdge == TransitionEdge.Right) {
                curveScale = (relativeToWorldCorners[2].x - targetWorldCorners[0].x) / relativeTo.lossyScale.x;
                canvasEdge = pos.x + curveScale;
            } else if(currentEdge == TransitionEdge.Bottom) {
                // With Target's top at 500, container bottom at 0, scale 1 and pos.y 200,
                // curveScale is 500 and canvasEdge is -300.
                curveScale = (targetWorldCorners[2].y - relativeToWorldCorners[0].y) / relativeTo.lossyScale.y;
                canvasEdge = pos.y - curveScale;
            } else {
                curveScale = (relativeToWorldCorners[2].y - targetWorldCorners[0].y) / relativeTo.lossyScale.y;
                canvasEdge = pos.y + curveScale;
            }
            float elapsed = 0;
            
            while(elapsed < Duration && !IsDestroyed) {
                float t = elapsed / Duration;
                // Parallax halves t before the Out reversal, so t runs from 1 down to only 0.5.
                // Target ends at the position the curve gives at 0.5, and at half of Duration t is
                // 0.75.
                if (parallax && Direction == AnimationDirection.Out) {
                    t *= 0.5f;
                }
                
                if (Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }

                // The anchored position is read again so that only the animated axis is
                // overwritten.
                pos = Target.anchoredPosition;

                if (currentEdge == TransitionEdge.Left) {
                    pos.x = canvasEdge + (posCurve.Evaluate(t) * curveScale);
                } else if (currentEdge == TransitionEdge.Right) {
                    pos.x = canvasEdge - (posCurve.Evaluate(t) * curveScale);
                } else if (currentEdge == TransitionEdge.Bottom) {
                    pos.y = canvasEdge + (posCurve.Evaluate(t) * curveScale);
                } else if (currentEdge == TransitionEdge.Top) {
                    pos.y = canvasEdge - (posCurve.Evaluate(t) * curveScale);
                }

                Target.anchoredPosition = pos;

                
                // Stored with the frame number for OnRectTransformDimensionsChange.
                newAnchoredPos = pos;

                if (!simplePositioning) {
                    lastAnimatedPositionFrame = UnityEngine.Time.frameCount;
                }

                elapsed += Time.deltaTime;
                yield return null;
            }

            End();
        }

        Vector2 newAnchoredPos;
        int lastAnimatedPositionFrame;

        /// <summary>
        /// Unity calls this when the RectTransform's size changes. On a frame where the loop set
        /// the position, and unless simplePositioning is on, it puts back the animated position.
        /// </summary>
        void OnRectTransformDimensionsChange() {
            if (simplePositioning == false && UnityEngine.Time.frameCount == lastAnimatedPositionFrame) {
                Target.anchoredPosition = newAnchoredPos;
            }
        }
        
        public RectTransform segueRelativeTo;
        
        [Tooltip("When transitioning OUT, should the target be moved off the opposite screen edge from which it entered?")]
        public bool outOppositeDirection;

        [Tooltip("When transitioning OUT, should the target transition at only half speed, so that incoming views will overlay faster than outgoing views disappear?")]
        public bool parallax;

        [Tooltip("By default, this animation type tries ot override positioning of parent layout groups so that sliding can still happen. This can sometimes cause undesirable side effects (for example, if you're controlling LayoutElements dynamically). If you check this, that extra positioning won't be done.")]
        public bool simplePositioning;
        
        public TransitionEdge edge = TransitionEdge.Left;
    }
}
