using System;
using UnityEngine;

namespace RentaFen
{
	/// <summary>
	/// This particle system modifier allows disabling and enabling emission modules in a particle system via events.
	/// </summary>
	[RequireComponent(typeof(ParticleSystem))]
	public class ParticleEmissionTriggerBinding : TriggerBinding
	{
		[SerializeField]
		private bool _enableEmission;

		protected override void OnTriggerRaised(System.Object data)
		{
			var myParticleSystem = GetComponent<ParticleSystem>();

			// Plays only when stopped, so a running system is not restarted; emission is still
			// switched on every raise.
			if (!myParticleSystem.isPlaying)
			{
				myParticleSystem.Play();
			}

			var emissionModule = myParticleSystem.emission;
			emissionModule.enabled = _enableEmission;
		}
	}
}
