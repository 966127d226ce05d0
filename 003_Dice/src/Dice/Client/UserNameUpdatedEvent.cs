/*
 * Domain event carrying the new user name after an update.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class UserNameUpdatedEvent : IDomainEvent
    {
		public UserNameUpdatedEvent ()
		{
		}

		public string NewUserName { get; set; }
    }
}
