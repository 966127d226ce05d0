using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
  /// <summary>
  /// Manages segues and coordinates their application, providing mitigation for multiple transitions
  /// being applied to the same view at the same time.
  /// </summary>
  public class SegueManager : MonoBehaviour, ISegueManager {

    /// <summary>
    /// A queued call; the segue is configured from it only when it actually starts.
    /// </summary>
    private class SegueRequest {
      internal Segue Segue { get; set; }
      internal ViewModel From { get; set; }
      internal ViewModel To { get; set; }
      internal bool ReverseEdge { get; set; }
    }

    private List<SegueRequest> pendingSegues = new List<SegueRequest>();

    private List<SegueRequest> startedSegues = new List<SegueRequest>();

    /// <summary>
    /// Applies a transitioning animation between two ViewModels with an associated <see cref="Segue"/>
    /// </summary>
    /// <param name="segue">The Segue to use to animate the transition</param>
    /// <param name="from">The optional ViewModel to transition away from</param>
    /// <param name="to">The necessary ViewModel to transition to</param>
    /// <param name="reverseEdge">If applicable, animate from the opposite edge than what was configured in the editor</param>
    public void Segue(Segue segue, ViewModel from, ViewModel to, bool reverseEdge) {

      if (from == to) {
        // Trying to segue from a view to itself. Remove
        // `from` so the segue will be treated as showing `to`
        // rather than an actual segue.
        from = null;
      }

      // Queued even if a view is busy; the request is retried on every Update until neither of its
      // views is transitioning.
      pendingSegues.Add(new SegueRequest() {
        Segue = segue,
        From = from,
        To = to,
        ReverseEdge = reverseEdge
      });

      if (from != null && from != to) {
        from.OnWillTransitionOut();
      }

      if (to != null) {
        to.OnWillTransitionIn();

        Bugsnag.LeaveBreadcrumb("Transition to view " + to.GetType().Name);
      }

      UpdateSegues();
    }

    private void Update() {
      UpdateSegues();
    }

    private void UpdateSegues() {
      if (pendingSegues.Count > 0) {
        startedSegues.Clear();

        // Iterates a copy; skipped requests keep their place for the next frame. A request is
        // removed as it starts: a segue that ends at once may start another, and the update that
        // one runs must not start this request again, nor this loop one that it started.
        foreach (var r in new List<SegueRequest>(pendingSegues)) {
          if (r.From != null && r.From.IsTransitioning) {
            continue;
          }

          if (r.To != null && r.To.IsTransitioning) {
            continue;
          }

          if (!pendingSegues.Remove(r)) {
            continue;
          }

          startedSegues.Add(r);

          // From, To and ReverseEdge are assigned before Begin, which reads them.
          r.Segue.From = r.From;
          r.Segue.To = r.To;
          r.Segue.ReverseEdge = r.ReverseEdge;

          r.Segue.Begin();

          StartCoroutine(r.Segue.Run());
        }

        foreach (var r in startedSegues) {
          pendingSegues.Remove(r);
        }
      }
    }
  }
}
