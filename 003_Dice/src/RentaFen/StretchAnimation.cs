/*
 * Squashes and stretches Target using a spring curve: the curve value is added to the x scale and
 * a quarter of it is taken from y. It then restores the starting scale unless destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace RentaFen {
    public class StretchAnimation : MojoAnimation {
        public override IEnumerator Run() {
            AnimationCurve curve = UnityEngine.Resources.Load<UnityEngine.GameObject>("SpringCurveNormalized")
                .GetComponent<CurveHost>().curve;
            
            Vector3 origScale = Target.localScale;
            Vector3 scale = origScale;
            
            float elapsed = 0;
            while(elapsed < Duration && !this.IsDestroyed) {
                float t = elapsed / Duration;
                if (this.Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }

                float currentVal = curve.Evaluate(t);
                // The offsets are added, not multiplied: from (1,1,1), a value of 0.4 gives
                // (1.4,0.9,1). Z is never changed.
                scale.x = origScale.x + currentVal;
                scale.y = origScale.y - (currentVal * 0.25f);
                Target.localScale = scale;

                elapsed += Time.deltaTime;
                yield return null;
            }

             
            if (this.IsDestroyed == false) {
                Target.localScale = origScale;
            }
            
            End();
        }
    }
}
