using UnityEngine;
using TorneVik.Client.Services;

public class MysteryDiceSequenceBehaviour : StateMachineBehaviour
{
	readonly int _animMisteryDiceExplosionStateHash =
		Animator.StringToHash("Base Layer.Anim_MysteryDice_Explosion");
	readonly int _animMisteryDiceIdleStateHash =
		Animator.StringToHash("Base Layer.Anim_MysteryDice_Idle");

	// OnStateMachineExit is called when exiting a statemachine via its Exit Node
	override public void OnStateMachineExit(Animator animator, int stateMachinePathHash)
	{
		// Completion is reported only when the sequence leaves through its Exit node.
		DomainEvents.Raise(new MysteryDiceRevealAnimationCompleteEvent());
	}

	// OnStateEnter is called when the state machine enters the state, as opposed to OnStateMachineEnter that is called when entering the state machine via any of its entry points
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
		// Only base-layer entries match, and the hashes embed the "Base Layer." path, so renaming
		// a state or the layer silently stops these events.
		if(layerIndex == 0 && stateInfo.fullPathHash == _animMisteryDiceIdleStateHash)
        {
			DomainEvents.Raise(new MysteryDiceRevealAnimationDiceShowEvent());
        }
		else if(layerIndex == 0 && stateInfo.fullPathHash == _animMisteryDiceExplosionStateHash)
		{
			DomainEvents.Raise(new MisteryDiceRevealAnimationExplosionEvent());
		}
    }
}
