/*
 * Pulses Target's local scale along a normalized curve over Duration. It then restores the
 * starting scale unless the component was destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace RentaFen {
    public class PopAnimation : MojoAnimation {
        public override IEnumerator Run() {
            AnimationCurve scaleCurve = Resources.Load<GameObject>("PulseCurveNormalized").GetComponent<CurveHost>().curve;

            Vector3 origScale = Target.localScale;
            Vector3 scale = origScale;

            float elapsed = 0;
            
            while(elapsed < Duration && !IsDestroyed) {
                float t = elapsed / Duration;
                if (Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }

                float currentScale = scaleCurve.Evaluate(t);
                // The value is clamped at 0.05 so the target never collapses to zero. With an
                // original scale of (2,2,1), a curve value of 0.01 gives (0.1,0.1,0.05).
                if (currentScale < 0.05f) {
                    currentScale = 0.05f;
                }
                scale.x = currentScale * origScale.x;
                scale.y = currentScale * origScale.y;
                scale.z = currentScale * origScale.z;
                Target.localScale = scale;

                elapsed += Time.deltaTime;
                
                
                yield return null;
            }


            // The scale is restored after both In and Out runs.
            if (IsDestroyed == false) {
                Target.localScale = origScale;
            }

            End();
        }
        
    }
}
