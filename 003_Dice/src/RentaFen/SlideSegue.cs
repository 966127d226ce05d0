using UnityEngine;

namespace RentaFen {
  /// <summary>
  /// Slides the away object out and the to object in across the configured edge.
  /// </summary>
  public class SlideSegue : Segue {

    public TransitionEdge edge = TransitionEdge.Left;

    public override void Begin() {
      RegisterFromAnimationType(typeof(SlideAnimation));
      RegisterToAnimationType(typeof(SlideAnimation));

      base.Begin();

      foreach (var anim in Animations) {
        var slide = anim as SlideAnimation;
        if (slide != null) {
          slide.edge = edge;
        }
      }
    }
  }
}
