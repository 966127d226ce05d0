using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
  /// <summary>
  /// Primarily intended to serve as a dummy, primitive segue to help establish interfaces in tools, or
  /// to test for interferences in transitions
  /// </summary>
  public class EmptySegue : Segue {

    public override void Begin() {
      // Each side gets its own EmptyAnimation instance, realized when Animations is enumerated.
      RegisterFromAnimationType(typeof(EmptyAnimation));
      RegisterToAnimationType(typeof(EmptyAnimation));

      base.Begin();
    }
  }
}
