/*
 * Domain event raised with a tag naming what triggered the scroll.
 */
using TorneVik.Common;

public class ScrollToMeFinishedEvent : IDomainEvent 
{
	public string eventTriggerTag;
}
