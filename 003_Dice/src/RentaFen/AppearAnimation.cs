using System.Collections;
using UnityEngine;

namespace RentaFen {
    /// <summary>
    /// The view coming in stays transparent for the Duration and then appears at once; the view
    /// going out stays as it is until then.
    /// </summary>
    public class AppearAnimation : MojoAnimation {
        public override IEnumerator Run() {
            CanvasGroup group = Target.GetComponent<CanvasGroup>();
            if (group == null) {
                group = Target.gameObject.AddComponent<CanvasGroup>();
            }

            if (Direction == AnimationDirection.In) {
                group.alpha = 0f;
            }

            float elapsed = 0;
            while (elapsed < Duration && !IsDestroyed) {
                elapsed += Time.deltaTime;
                yield return null;
            }

            if (!IsDestroyed) {
                group.alpha = 1f;
            }

            End();
        }
    }
}
