/*
 * Domain event recording the context of a push-approval prompt and whether the user accepted it.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class UserPromisedToApprovePushEvent : IDomainEvent
	{
		public UserPromisedToApprovePushEvent ()
		{
		}

		public string Context { get; set; }
		public bool DidAccept { get; set; }
	}
}
