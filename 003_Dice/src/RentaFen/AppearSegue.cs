using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
  /// <summary>
  /// A basic UI transition that runs an appear animation on both the `From` and `To` views.
  /// </summary>
  public class AppearSegue : Segue {

    public override void Begin() {
      // Both types are registered before base.Begin, as the Segue contract requires.
      RegisterFromAnimationType(typeof(AppearAnimation));
      RegisterToAnimationType(typeof(AppearAnimation));

      base.Begin();
    }
  }

}
