using System.Collections;
using UnityEngine;

namespace RentaFen {
    /// <summary>
    /// Fades the target's CanvasGroup in or out over the Duration.
    /// </summary>
    public class FadeAnimation : MojoAnimation {
        public override IEnumerator Run() {
            CanvasGroup group = Target.GetComponent<CanvasGroup>();
            if (group == null) {
                group = Target.gameObject.AddComponent<CanvasGroup>();
            }

            float elapsed = 0;
            while (elapsed < Duration && !IsDestroyed) {
                float t = elapsed / Duration;
                group.alpha = Direction == AnimationDirection.In ? t : 1 - t;

                elapsed += Time.deltaTime;
                yield return null;
            }

            // Both directions end opaque; the segue then deactivates or hides the view that went
            // out, so it is whole the next time it is shown.
            if (!IsDestroyed) {
                group.alpha = 1f;
            }

            End();
        }
    }
}
