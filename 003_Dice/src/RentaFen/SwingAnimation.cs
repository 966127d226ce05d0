/*
 * Swings Target around the z axis about a point offset upward by its rect's top y. The angle is 20
 * degrees for each unit of the spring curve's value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace RentaFen {
    public class SwingAnimation : MojoAnimation {
        public override IEnumerator Run() {
            AnimationCurve curve = UnityEngine.Resources.Load<UnityEngine.GameObject>("SpringCurveNormalized")
                .GetComponent<CurveHost>().curve;
            
            Vector3 origEulers = Target.localEulerAngles;
            Vector3 origin = Target.position + (Vector3.up * Target.rect.max.y);
            Vector3 origPosition = Target.position;
            
            float elapsed = 0;
            while(elapsed < Duration && !this.IsDestroyed) {
                float t = elapsed / Duration;
                if (this.Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }
                
                // Position and angles are reset before each rotation so that RotateAround applies
                // an absolute angle and does not add to the last frame's. A curve value of 0.5
                // gives 10 degrees. Nothing restores them after the loop.
                Target.transform.position = origPosition;
                Target.localEulerAngles = origEulers;
                Target.RotateAround(origin, Vector3.forward, curve.Evaluate(t) * 20);

                elapsed += Time.deltaTime;
                yield return null;
            }


            
            End();
        }
    }
}
