/*
 * Wipes Target in or out by rotating its drawn vertices about one edge: In goes from -90 to 0
 * degrees, Out from 0 to -90. InstallVertexEffect adds RotateVertexEffects, and each gets the same
 * origin at the chosen edge. Top and Bottom turn about x and other edges about y. Each frame the
 * angle is SmoothDamped toward its end value and the collected graphics are marked dirty so their
 * vertices are rebuilt. Unless destroyed, the effects are then removed, and End is called in both
 * cases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen
{
    public class WipeAnimation : MojoAnimation
    {
        public TransitionEdge edge;

        public override IEnumerator Run()
        {
            TransitionEdge currentEdge = this.GetCurrentEdge(this.edge);
            // Holds SmoothDamp's velocity, not an angle.
            float degreesRotated = 0f;
            List<RotateVertexEffect> effects = new List<RotateVertexEffect>();
            List<Graphic> graphics = new List<Graphic>();
            float rot = (Direction == AnimationDirection.In ? -90f : 0f);
            Vector3 rotOrigin = GetLocalEdgeOrigin(Target, currentEdge);
            Vector3 axis = Vector3.zero;
            if (currentEdge == TransitionEdge.Top || currentEdge == TransitionEdge.Bottom)
            {
                axis = Vector3.right;
            }
            else
            {
                axis = Vector3.up;
            }
            InstallVertexEffect<RotateVertexEffect>(Target.gameObject, effects, graphics);
            RotateVertexEffect effect;
            foreach (RotateVertexEffect tmpEffect in effects)
            {
                effect = tmpEffect;
                effect.rotateOrigin = rotOrigin;
                effect.axis = axis;
                // Effects on descendants get Target as their effectParent; the one on Target
                // itself does not.
                if (effect.GetComponent<RectTransform>() != Target)
                {
                    effect.effectParent = Target;
                }
            }
            float endDegreesRotated = (Direction == AnimationDirection.In ? 0f : -90f);
            float remainingDuration = Duration;
            while (remainingDuration > 0f && !IsDestroyed)
            {
                remainingDuration -= Time.deltaTime;
                if (remainingDuration <= 0f)
                {
                    remainingDuration = 0f;
                }
                // The remaining time is used as the smoothing time, so the pull toward the end
                // angle grows as time runs out.
                rot = Mathf.SmoothDamp(rot, endDegreesRotated, ref degreesRotated, remainingDuration);
                foreach (Graphic update in graphics)
                {
                    update.SetVerticesDirty();
                }
                foreach (RotateVertexEffect rotateEffect in effects)
                {
                    rotateEffect.rot = rot;
                }
                yield return null;
            }
            if (!IsDestroyed)
            {
                // Removing the effects and dirtying the graphics makes them redraw without the
                // rotation.
                foreach (RotateVertexEffect rotateEffect in effects)
                {
                    Object.Destroy(rotateEffect);
                }
                foreach (Graphic g in graphics)
                {
                    g.SetVerticesDirty();
                }
            }
            End();
            yield break;
        }
    }
}
