using System.Collections;

namespace RentaFen {
    /// <summary>
    /// Does nothing and finishes at once, so its segue completes in the frame it starts.
    /// </summary>
    public class EmptyAnimation : MojoAnimation {
        public override IEnumerator Run() {
            End();
            yield break;
        }
    }
}
