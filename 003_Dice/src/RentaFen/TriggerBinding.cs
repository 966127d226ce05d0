/*
 * Base for bindings fired with optional data, which can be delayed by delaySeconds. Subclasses
 * react in OnTriggerRaised.
 */
using System.Collections;
using UnityEngine;

namespace RentaFen
{
	public abstract class TriggerBinding : MonoBehaviour
	{
		public string bindingTag;
		public float delaySeconds;

		internal void Fire(object data = null)
		{
			// The delay needs a coroutine, so on an inactive object, or with a delay of zero or
			// less, the trigger fires at once.
			if (delaySeconds > 0f && gameObject.activeInHierarchy)
			{
				StartCoroutine(FireDelayed(data));
			}
			else
			{
				OnTriggerRaised(data);
			}
		}

		private IEnumerator FireDelayed(object data)
		{
			yield return new WaitForSeconds(delaySeconds);
			OnTriggerRaised(data);
		}

		protected abstract void OnTriggerRaised(object data);
	}
}
