/*
 * Shakes Target sideways in world space along a normalized curve. The x offset from the starting
 * position is a tenth of Target's width for each unit of curve value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace RentaFen {
    public class ShakeAnimation : MojoAnimation {
        public override IEnumerator Run() {
            AnimationCurve posCurve = UnityEngine.Resources.Load<UnityEngine.GameObject>("ShakeCurveNormalized")
                .GetComponent<CurveHost>().curve;
            
            Vector3 pos = Target.position;
            Vector3 origPos = Target.position;
            
            

            // The local rect width is used as a world-space offset, so a width of 200 gives 20 and
            // a curve value of -0.5 moves x by -10. Nothing restores the position after the loop.
            float curveScale = Target.rect.width * 0.1f;

            float elapsed = 0;
            while(elapsed < Duration && !this.IsDestroyed) {
                float t = elapsed / Duration;
                if (this.Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }
                
                pos.x = origPos.x + (posCurve.Evaluate(t) * curveScale);
                Target.position = pos;
                
                elapsed += Time.deltaTime;
                yield return null;
            }


            End();
        }
    }
}
