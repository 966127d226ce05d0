/*
 * Restarts the animator state the way ReanimateOnEnable does, but skips it while the most recent
 * PlayerRollsSkipAnimEvent asked to skip the roll animation. The flag starts true, so animation
 * plays until such an event arrives.
 */
using UnityEngine;
using TorneVik.Client.Services;

[RequireComponent(typeof(Animator))]
public class PlayerRolledReanimateOnEnable : ReanimateOnEnable
{
    private bool _animatonEnabled = true;

    protected virtual void Awake()
    {
        DomainEvents.RegisterDomainEventHandler<PlayerRollsSkipAnimEvent>(
            (evt) =>
            {
                _animatonEnabled = !evt.SkipRollAnimation;
            }
        );
    }


    protected override void OnEnable()
    {
        if (_animatonEnabled)
            base.OnEnable();
    }

}
