/*
 * Forwards a DMSElementTarget trigger to the base active binding in two cases. The first is when
 * the nearest enclosing master cell matches both indices. The second is when the nearest tier
 * matches and the target's master index is -1.
 */
using RentaFen;
using UnityEngine;

public class DMSElementTargetTriggerActiveBinding : ActiveTriggerBinding
{
    protected override void OnTriggerRaised(object data)
    {
        var target = data as DMSElementTarget;
        if (target != null)
        {
            var master = GetComponentInParent<DMSMasterCellViewModel>();
            if (master != null && master.MasterTierIndex == target.TargetTierIndex && master.MasterIndex == target.TargetMasterIndex)
            {
                base.OnTriggerRaised(data);
            }
            else
            {
                // Unlike the animator binding, a master cell that does not match still falls
                // through to this tier check.
                var tier = GetComponentInParent<DMSTierViewModel>();
                if (tier != null)
                {
                    if (tier.TierIndex == target.TargetTierIndex && target.TargetMasterIndex == -1)
                    {
                        base.OnTriggerRaised(data);
                    }
                }
            }
        }
    }
}
