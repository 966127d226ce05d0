/*
 * Trigger that points a WhirlpoolToTarget on the same object at a RectTransform taken from the
 * trigger data. It acts only when the screen orientation matches the _isLandscape setting.
 */
using UnityEngine;
using TorneVik.Common;

namespace RentaFen
{
	public class WhirpoolToTargetBinding : TriggerBinding
	{
		[SerializeField]
		private bool _isLandscape;

		protected override void OnTriggerRaised(object data)
		{
            var screenManager = CommonServiceFactory.GetService<Dice.Client.ScreenManager>();
            // A mismatched orientation does nothing and logs nothing, so the landscape and
            // portrait copies can share one trigger.
            if (screenManager.IsLandscape == _isLandscape)
            {
                // Accepts a RectTransform itself, any component on the target, or a GameObject,
                // tried in that order. Other data gives null and a warning.
                var target = data as RectTransform;
                if (target == null)
                {
                    var asComponent = data as Component;
                    if (asComponent != null)
                        target = asComponent.GetComponent<RectTransform>();
                    else
                    {
                        var asGameObject = data as GameObject;
                        if (asGameObject != null)
                            target = asGameObject.GetComponent<RectTransform>();
                    }
                }

                if (target != null)
                {
                    var whirlpool = GetComponent<WhirlpoolToTarget>();
                    whirlpool.Target = target;
                }
                else
                    Debug.LogWarning("Null target for whirlpool binding!", this);
            }
		}
	}
}
