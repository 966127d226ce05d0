/*
 * Phases of a full-screen transition: idle, transitioning in, or transitioning out.
 */
namespace Dice.Client
{
    public enum FullscreenTransitionState
    {
        Idle,
        In,
        Out
    }
}
