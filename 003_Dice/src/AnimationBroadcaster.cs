/*
 * Forwards an animation-complete call to whatever handler is attached to OnComplete.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AnimationBroadcaster : MonoBehaviour {
  public System.Action OnComplete { get; set; }

  public void HandleAnimationComplete() {
    if (OnComplete != null) {
      OnComplete();
    }
  }
}
