using UnityEngine;
using System;

namespace RentaFen
{
	/// <summary>
	/// Finally enables triggers to reference the same gameobject in the hierarchy and refresh it as needed.
	/// </summary>
	[RequireComponent(typeof(ParticleSystem))]
	public class ParticleTriggerBinding : TriggerBinding
	{
		protected override void OnTriggerRaised(System.Object data)
		{
			//set object active if not active
			if (!gameObject.activeSelf)
			{
				// The object is activated first, since a particle system on an inactive object
				// does not play.
				gameObject.SetActive(true);
			}

			// Play is called on every raise, restarting the effect.
			GetComponent<ParticleSystem>().Play();
		}


	}
}
