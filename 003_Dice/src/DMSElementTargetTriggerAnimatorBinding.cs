/*
 * Turns a DMSElementTarget trigger into a trigger on the enclosing Animator, using the trigger
 * name set in the inspector for the target's state. A master cell responds only to its own tier
 * and master indices. The tier check runs only when no master cell encloses this object, and then
 * it needs a matching tier index and a master index of -1.
 */
using RentaFen;
using UnityEngine;

public class DMSElementTargetTriggerAnimatorBinding : TriggerBinding
{
    [SerializeField] private string completedTriggerName;
    [SerializeField] private string reachedTriggerName;
    [SerializeField] private string alreadyCompletedTriggerName;
    [SerializeField] private string alreadyReachedTriggerName;
    [SerializeField] private string lostTriggerName;

    protected override void OnTriggerRaised(object data)
    {
        var target = data as DMSElementTarget;
        if (target != null)
        {
            var master = GetComponentInParent<DMSMasterCellViewModel>();
            // Inside a master cell a mismatch ends here without consulting the tier, so a
            // tier-level target never animates objects within master cells.
            if (master != null)
            {
                if (master.MasterTierIndex == target.TargetTierIndex && master.MasterIndex == target.TargetMasterIndex)
                {
                    SetTrigger(target);
                }
            }
            else
            {
                var tier = GetComponentInParent<DMSTierViewModel>();
                if (tier != null)
                {
                    if (tier.TierIndex == target.TargetTierIndex && target.TargetMasterIndex == -1)
                    {
                        SetTrigger(target);
                    }
                }
            }
        }
    }

    /// <summary>
    /// NotYetReached has no branch, so a target in that state sets no animator trigger; each other
    /// state maps to one serialized name.
    /// </summary>
    private void SetTrigger(DMSElementTarget target)
    {
        if (target.CurrentState == DMSElementTarget.State.AlreadyCompleted)
        {
            // GetComponentInParent also searches this GameObject, so the Animator may sit on this
            // object or on any ancestor.
            GetComponentInParent<Animator>().SetTrigger(alreadyCompletedTriggerName);
        }
        else if (target.CurrentState == DMSElementTarget.State.Completed)
        {
            GetComponentInParent<Animator>().SetTrigger(completedTriggerName);
        }
        else if (target.CurrentState == DMSElementTarget.State.Reached)
        {
            GetComponentInParent<Animator>().SetTrigger(reachedTriggerName);
        }
        else if (target.CurrentState == DMSElementTarget.State.AlreadyReached)
        {
            GetComponentInParent<Animator>().SetTrigger(alreadyReachedTriggerName);
        }
        else if (target.CurrentState == DMSElementTarget.State.Lost)
        {
            GetComponentInParent<Animator>().SetTrigger(lostTriggerName);
        }
    }
}
