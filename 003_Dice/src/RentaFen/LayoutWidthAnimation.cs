/*
 * Does the same job as the height animation, but across. Each frame the curve value at normalized
 * time, reversed for Out, scales both LayoutElement.preferredWidth and the transform's x/y scale.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace RentaFen {
    public class LayoutWidthAnimation : MojoAnimation {
        float maxWidth;
        Vector2 anchoredPos;
        public override IEnumerator Run() {
            AnimationCurve posCurve = Resources.Load<GameObject>("SlideCurveNormalized").GetComponent<CurveHost>().curve;
            
            LayoutElement layoutElement = GetComponent<LayoutElement>();

            // The full width is captured once, on the first run, while the field is still zero.
            if (maxWidth == 0) {
                maxWidth = layoutElement.preferredWidth;
            }

            float elapsed = 0;
            while(elapsed < Duration && !IsDestroyed) {
                float t = elapsed / Duration;
                if (Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }
                
                float scale = posCurve.Evaluate(t);
                layoutElement.preferredWidth =  scale * maxWidth;
                transform.localScale = new Vector3(scale, scale, 1);
                
                elapsed += Time.deltaTime;
                yield return null;
            }


            // Only an In run snaps to full width and unit scale. An Out run keeps the last frame's
            // values, so a curve value of 0.1 with a width of 300 leaves 30.
            if (Direction == AnimationDirection.In && !IsDestroyed) {
                layoutElement.preferredWidth = maxWidth;
                transform.localScale = Vector3.one;
            }
            End();
        }
    }
}
