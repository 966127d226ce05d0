/*
 * Grows or shrinks a layout-managed element vertically. It drives its LayoutElement preferred
 * height and its local x/y scale from one normalized curve, so siblings in a layout group move as
 * it changes. End runs when the loop finishes or the component is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace RentaFen {
    public class LayoutHeightAnimation : MojoAnimation {
        float maxHeight;
        Vector2 anchoredPos;
        public override IEnumerator Run() {
            AnimationCurve posCurve = Resources.Load<GameObject>("SlideCurveNormalized").GetComponent<CurveHost>().curve;
            
            LayoutElement layoutElement = GetComponent<LayoutElement>();

            // Zero means the height is not yet captured. The first run records the preferred
            // height as the full size. Later runs reuse that value, even though the loop has since
            // changed the preferred height.
            if (maxHeight == 0) {
                maxHeight = layoutElement.preferredHeight;
            }

            float elapsed = 0;
            while(elapsed < Duration && !IsDestroyed) {
                float t = elapsed / Duration;
                if (Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }
                
                float scale = posCurve.Evaluate(t);
                // With maxHeight 200, a curve value of 0.5 gives a preferred height of 100 and a
                // scale of 0.5.
                layoutElement.preferredHeight =  scale * maxHeight;
                transform.localScale = new Vector3(scale, scale, 1);
                
                elapsed += Time.deltaTime;
                yield return null;
            }


            if (Direction == AnimationDirection.In && !IsDestroyed) {
                layoutElement.preferredHeight = maxHeight;
                transform.localScale = Vector3.one;
            }
            End();
        }
    }
}
