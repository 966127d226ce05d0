using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
  /// <summary>
  /// Flips the away object away, brings to object in after flip is complete.
  /// </summary>
  public class FlipSegue : Segue {

    /// <summary>
    /// Which direction to flip object being transition to.
    /// </summary>
    public TransitionEdge edge;

    public override void Begin() {
      RegisterFromAnimationType(typeof(FlipAnimation));
      RegisterToAnimationType(typeof(FlipAnimation));

      base.Begin();

      // Both flips get the same edge, set after base.Begin and before Run calls each animation's
      // Begin.
      foreach (var anim in Animations) {
        var flip = anim as FlipAnimation;
        if (flip != null) {
          flip.edge = edge;
        }
      }
    }
  }
}
