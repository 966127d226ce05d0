using UnityEngine;

namespace RentaFen {
  /// <summary>
  /// Wipes the away object out and the to object in, turning each about the configured edge.
  /// </summary>
  public class WipeSegue : Segue {

    public TransitionEdge edge;

    public override void Begin() {
      RegisterFromAnimationType(typeof(WipeAnimation));
      RegisterToAnimationType(typeof(WipeAnimation));

      base.Begin();

      foreach (var anim in Animations) {
        var wipe = anim as WipeAnimation;
        if (wipe != null) {
          wipe.edge = edge;
        }
      }
    }
  }
}
