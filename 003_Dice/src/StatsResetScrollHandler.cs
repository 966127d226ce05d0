/*
 * Resets its ScrollRect's vertical position whenever a stats header scroll change or a stats menu
 * opened event is raised. It scrolls to the top (normalized 1) when top is set and to the bottom
 * (0) otherwise.
 */
using TorneVik.Common;
using UnityEngine;
using TorneVik.Client.Services;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class StatsResetScrollHandler : MonoBehaviour {

	private ScrollRect _scrollRect;

	[Tooltip("If true, reset the scroll to the top. \nFalse to reset the scroll to the bottom.")]
	public bool top = true;

	//  Use this for initialization
	void Start()
	{
		// Fetched before the handlers are registered, so ResetScroll always has the ScrollRect.
		_scrollRect = GetComponent<ScrollRect>();

		//  Register listeners
		DomainEvents.RegisterDomainEventHandler<StatsHeaderScrollChangeEvent>(ResetScroll);
		DomainEvents.RegisterDomainEventHandler<StatsMenuOpenedEvent>(ResetScroll);
	}

	private void ResetScroll(IDomainEvent iEvent)
	{
		_scrollRect.verticalNormalizedPosition = top ? 1 : 0;
	}
}
