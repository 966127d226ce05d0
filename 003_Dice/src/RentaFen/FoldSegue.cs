using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
  /// <summary>
  /// Performs half the fold animations, postpones the others to a `Vertex Effect`, which moves each bit of
  /// vertex data independently to smooth the fold effect
  /// </summary>
  public class FoldSegue : Segue {

    public override void Begin() {
      RegisterFromAnimationType(typeof(FoldAnimation));
      RegisterToAnimationType(typeof(FoldAnimation));

      base.Begin();

      // Reverses the base order so From is drawn above To while it folds.
      if (To != null && From != null && fromRectxform.parent == toRectxform.parent) {
        var toSiblingIndex = toRectxform.GetSiblingIndex();
        fromRectxform.SetSiblingIndex(toSiblingIndex + 1);
      }
    }

    /// <summary>
    /// A modification of the segue's default `Run` method that runs the animations in two halves, reversing
    /// the edge for the second half.
    ///
    /// Intended to be run as a coroutine
    /// </summary>
    public override IEnumerator Run() {
      var animations = new List<MojoAnimation>(Animations);

      foreach (var a in animations) {
        a.ReverseEdge = ReverseEdge;
        // Each half gets half the duration: a 1-second segue runs two 0.5-second passes.
        a.Duration = segueTime / 2;

        a.Begin();

        // Unlike the base Run, these coroutines run on this component.
        a.RunAnimationRoutine = StartCoroutine(a.Run());
      }

      bool isFinished = false;
      while (!isFinished) {
        isFinished = true;
        foreach (var a in animations) {
          if (!a.IsFinished) {
            isFinished = false;
            break;
          }
        }
        if (!isFinished) {
          yield return null;
        }
      }

      // Restarts every animation, then reverses its edge before running the second pass.
      foreach (var a in animations) {
        a.Begin();

        a.ReverseEdge = !a.ReverseEdge;

        a.RunAnimationRoutine = StartCoroutine(a.Run());
      }

      isFinished = false;
      while (!isFinished) {
        isFinished = true;
        foreach (var a in animations) {
          if (!a.IsFinished) {
            isFinished = false;
            break;
          }
        }
        if (!isFinished) {
          yield return null;
        }
      }

      End();
    }
  }

}
