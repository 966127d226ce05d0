using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
  /// <summary>
  /// For Unity Mechanim (animator) based animations only, a segue that sets two Animator components
  /// to activate, then is deactivated when they are finished, primarily intended to be used in pairs of objects
  /// with `SegueIn` and `SegueOut` animation states matching this segue to SegueIn on the `To` and SegueOut on the
  /// `From`, most useful with either separate tree branches (or at the same or incrementing order layers) to ease establishment
  /// of which items appear where in the hierarchy
  /// </summary>
  public class AnimationSegue : Segue {

    public override void Begin() {
      RegisterFromAnimationType(typeof(AnimatorAnimation));
      RegisterToAnimationType(typeof(AnimatorAnimation));

      base.Begin();

      // Set after base.Begin so the duration includes its 1-second fallback for a zero or negative
      // value.
      foreach (var anim in Animations) {
        var aanim = anim as AnimatorAnimation;
        if (aanim != null) {
          aanim.SegueTime = segueTime;
          aanim.IsAnimationComplete = false;
        }
      }

    }

    /// <summary>
    /// Forces every contained animator animation to be marked complete
    /// </summary>
    public void OnSegueComplete() {
      foreach (var anim in Animations) {
        var aanim = anim as AnimatorAnimation;
        if (aanim != null) {
          aanim.IsAnimationComplete = true;
        }
      }
    }

    /// <summary>
    /// Disabling the segue marks every animator animation complete, as OnSegueComplete does.
    /// </summary>
    private void OnDisable() {
      OnSegueComplete();
    }
  }

}
