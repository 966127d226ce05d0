/*
 * Slides Target in from, or out past, the left or right edge of a container, while
 * ScreechVertexEffect shears its graphics. Run resolves the edge and adds an effect to each
 * graphic-bearing object under Target. It seeds each effect with Target's local top, bottom and
 * height, then measures how far Target must travel to clear the container. Each frame it sets
 * every effect's inclination from one curve and the anchored x from another. If it finishes
 * without being destroyed, it removes the effects and leaves the position where the last frame put
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace RentaFen {
    public class ScreechAnimation : MojoAnimation {
        public override IEnumerator Run() {
            TransitionEdge currentEdge = GetCurrentEdge(edge);

            if (Direction == AnimationDirection.Out && outOppositeDirection) {
                // Out runs with outOppositeDirection leave by the other side: Left becomes Right,
                // and any other edge becomes Left.
                currentEdge = (currentEdge == TransitionEdge.Left ? TransitionEdge.Right : TransitionEdge.Left);
            }

            List<ScreechVertexEffect> installedEffects = new List<ScreechVertexEffect>();
            List<Graphic> targetGraphics = new List<Graphic>();
            AnimationCurve arriveCurve = Resources.Load<GameObject>("ArriveCurveNormalized").GetComponent<CurveHost>().curve;
            AnimationCurve screechCurve = Resources.Load<GameObject>("ScreechCurveNormalized").GetComponent<CurveHost>().curve;
            
            Vector3 [] localCorners = new Vector3[4];
            Target.GetLocalCorners(localCorners);
            float rootTop = localCorners[2].y;
            float rootBottom = localCorners[0].y;
            
            InstallVertexEffect<ScreechVertexEffect>(Target.gameObject, installedEffects, targetGraphics);
            
            foreach(var effect in installedEffects) {
                effect.rootTop = rootTop;
                effect.rootBottom = rootBottom;
                effect.rootHeight = rootTop - rootBottom;
                effect.rootHeightFourth = effect.rootHeight * 0.25f;
                effect.isFrom = Direction == AnimationDirection.Out;
                if (effect.GetComponent<RectTransform>() != Target) {
                    effect.effectParent = Target;
                }
            }
            
            Vector3 pos = Target.anchoredPosition;
            float curveScale = 0;
            float canvasEdge = 0;

            // Distances are measured against segueRelativeTo when it is set, and otherwise against
            // the RectTransform of the nearest parent Canvas.
            RectTransform relativeTo = segueRelativeTo == null ? Target.GetComponentInParent<Canvas>().GetComponent<RectTransform>() : segueRelativeTo.GetComponent<RectTransform>();
            Vector3[] relativeToWorldCorners = new Vector3[4];
            relativeTo.GetWorldCorners(relativeToWorldCorners);
            Vector3[] targetWorldCorners = new Vector3[4];
            Target.GetWorldCorners(targetWorldCorners);
            
            if (currentEdge == TransitionEdge.Left) {
                // For Left, the distance runs from the container's left edge to Target's right
                // edge, divided by the container's world scale. canvasEdge is the anchored x that
                // puts Target just past that edge. A right edge at 300, container left at 0, scale
                // 1 and pos.x 100 give curveScale 300 and canvasEdge -200.
                curveScale = (targetWorldCorners[2].x - relativeToWorldCorners[0].x) / relativeTo.lossyScale.x;
                canvasEdge = pos.x - curveScale;
            } else {
                // Every edge other than Left is treated as the right side.
                curveScale = (relativeToWorldCorners[2].x - targetWorldCorners[0].x) / relativeTo.lossyScale.x;
                canvasEdge = pos.x + curveScale;
            }
            
            float elapsed = 0;
            while(elapsed < Duration && !IsDestroyed) {
                float t = elapsed / Duration;
                if (Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }

                #region Dirty!
                foreach(var graphic in targetGraphics) {
                    graphic.SetVerticesDirty();
                }
                #endregion
                
                #region value manipulations!
                //We filled in the curveScale earlier. ignore it here

                foreach(ScreechVertexEffect effect in installedEffects) {
                    effect.inclination = (screechCurve.Evaluate(t));
                    // The inclination is negated on the right side so the shear leans the other
                    // way.
                    if (currentEdge != TransitionEdge.Left) {
                        effect.inclination = -effect.inclination;
                    }
                }

                pos = Target.anchoredPosition;

                if (currentEdge == TransitionEdge.Left) {
                    // A curve value of 0 puts Target at canvasEdge and 1 puts it at its starting
                    // x. In the example above, 0.5 gives -50.
                    pos.x = canvasEdge + (arriveCurve.Evaluate(t) * curveScale);
                } else {
                    pos.x = canvasEdge - (arriveCurve.Evaluate(t) * curveScale);
                }
                
                Target.anchoredPosition = pos;
                #endregion
                
                elapsed += Time.deltaTime;
                yield return null;
            }
            
            #region value forcing!
            if (IsDestroyed == false) {
                foreach(ScreechVertexEffect effect in installedEffects) {
                    GameObject.Destroy(effect);
                }

                foreach(Graphic graphic in targetGraphics) {
                    graphic.SetVerticesDirty();
                }
            }
            #endregion
            
            End();
        }

        public RectTransform segueRelativeTo;

        [Tooltip("When transitioning OUT, should the target be moved off the opposite screen edge from which it entered?")]
        public bool outOppositeDirection;
        public TransitionEdge edge = TransitionEdge.Left;
    }
}
