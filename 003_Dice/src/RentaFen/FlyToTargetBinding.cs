/*
 * Points the FlyToTarget component on this GameObject at the RectTransform carried by a raised
 * trigger. It does so only while ScreenManager's landscape flag equals _isLandscape.
 */
using System;
using TorneVik.Common;
using Dice.Client;
using UnityEngine;

/// <summary>
/// Sets the target of the FlyToTarget component from the trigger data, only when the screen orientation matches.
/// </summary>
namespace RentaFen
{
	public class FlyToTargetBinding : TriggerBinding
	{
		[SerializeField]
		private bool _isLandscape;

		protected override void OnTriggerRaised(System.Object data)
		{
			if (CommonServiceFactory.GetService<ScreenManager>().IsLandscape == _isLandscape)
			{
				// Data may be a RectTransform, any other Component, or a GameObject. The latter
				// two resolve to their RectTransform, and any other data is ignored.
				RectTransform target = (data as RectTransform);
				if (target == null)
				{
					Component componentTarget = (data as Component);
					if (componentTarget != null)
					{
						target = componentTarget.GetComponent<RectTransform>();
					}
					else
					{
						GameObject gameObjectTarget = (data as GameObject);
						if (gameObjectTarget != null)
						{
							target = gameObjectTarget.GetComponent<RectTransform>();
						}
					}
				}

				if (target != null)
				{
					FlyToTarget flyComponent = GetComponent<FlyToTarget>();
					flyComponent.Target = target;
				}
			}
		}
	}
}
