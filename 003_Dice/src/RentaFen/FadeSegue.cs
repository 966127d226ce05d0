using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
  /// <summary>
  /// A basic UI fade transition that sets the initial fading in object to invisible and fades it in
  /// </summary>
  public class FadeSegue : Segue {

    public override void Begin() {
      // One FadeAnimation per side; registration must precede base.Begin.
      RegisterFromAnimationType(typeof(FadeAnimation));
      RegisterToAnimationType(typeof(FadeAnimation));

      base.Begin();
    }
  }

}
