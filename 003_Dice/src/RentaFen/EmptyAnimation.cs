using System.Collections;

namespace RentaFen {
    /// <summary>
    /// Does nothing and finishes on the next frame: like every segue (Begin gives each at least a
    /// second), its segue ends after the call that starts it, which RootViewStack.Push, recording
    /// the screen once its segue has started, relies on.
    /// </summary>
    public class EmptyAnimation : MojoAnimation {
        public override IEnumerator Run() {
            yield return null;
            End();
        }
    }
}
