using System.Collections;
using UnityEngine;

namespace RentaFen {
    /// <summary>
    /// Grows the target in width and height from nothing to its size (In), or shrinks it away
    /// (Out).
    /// </summary>
    public class DimensionalScalerAnimation : MojoAnimation {
        public override IEnumerator Run() {
            Vector3 origScale = Target.localScale;

            float elapsed = 0;
            while (elapsed < Duration && !IsDestroyed) {
                float t = elapsed / Duration;
                if (Direction == AnimationDirection.Out) {
                    t = 1 - t;
                }

                Target.localScale = new Vector3(origScale.x * t, origScale.y * t, origScale.z);

                elapsed += Time.deltaTime;
                yield return null;
            }

            if (!IsDestroyed) {
                Target.localScale = origScale;
            }

            End();
        }
    }
}
