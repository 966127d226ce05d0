using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
  /// <summary>
  /// A basic transition built on <see cref="MojoGUI.BounceAnimation"/> used primarily for popups, changes the origin of the bounce
  /// from the default centered on the object being bounced.
  /// </summary>
  public class BounceSegue : Segue {

    /// <summary>
    /// From which object's edges should we enter and exit? If blank, will use the edges of the Canvas.
    /// </summary>
    [Tooltip("From which object's edges should we enter and exit? If blank, will use the edges of the Canvas.")]
    public RectTransform segueRelativeTo;

    /// <summary>
    /// Axis and direction of movement for popup bounce
    /// </summary>
    public TransitionEdge edge;

    /// <summary>
    /// Configures `To` and `From` to bounce off the configured edge
    /// </summary>
    public override void Begin() {
      RegisterFromAnimationType(typeof(BounceAnimation));
      RegisterToAnimationType(typeof(BounceAnimation));

      base.Begin();

      // Set after base.Begin on the realized instances, before Run calls each animation's Begin;
      // both sides share one edge and reference rect.
      foreach (var anim in Animations) {
        var banim = anim as BounceAnimation;
        if (banim != null) {
          banim.edge = edge;
          banim.segueRelativeTo = segueRelativeTo;
        }
      }
    }
  }
}
