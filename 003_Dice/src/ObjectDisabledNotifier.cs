/*
 * Raises an ObjectDisabledEvent named by EventName each time this component is disabled.
 */
using UnityEngine;

public class ObjectDisabledNotifier : MonoBehaviour
{
	public string EventName;

	void OnDisable() {
		TorneVik.Client.Services.DomainEvents.Raise(new Dice.Client.ObjectDisabledEvent
		{
			Name = EventName
		});
	}
}
