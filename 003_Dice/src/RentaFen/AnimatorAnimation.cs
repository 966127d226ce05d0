using System.Collections;
using UnityEngine;

namespace RentaFen {
    /// <summary>
    /// Sets the SegueIn or SegueOut trigger on the target's Animator, then waits until
    /// AnimationSegue marks the animation complete, or SegueTime at the latest.
    /// </summary>
    public class AnimatorAnimation : MojoAnimation {
        public float SegueTime { get; set; }
        public bool IsAnimationComplete { get; set; }

        public override IEnumerator Run() {
            Animator animator = Target.GetComponent<Animator>();
            if (animator != null) {
                animator.SetTrigger(Direction == AnimationDirection.In ? "SegueIn" : "SegueOut");
            }

            float elapsed = 0;
            while (!IsAnimationComplete && elapsed < SegueTime && !IsDestroyed) {
                elapsed += Time.deltaTime;
                yield return null;
            }

            End();
        }
    }
}
