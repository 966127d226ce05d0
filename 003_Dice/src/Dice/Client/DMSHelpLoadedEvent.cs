/*
 * Domain event carrying one settable flag, IsMenuReady, which the raiser fills in for handlers to
 * read once help has loaded.
 */
using TorneVik.Common;
using Dice.Client.Modules.Achievements;
using Dice.Client.Modules.Game;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using UnityEngine;
using TorneVik.Client.Services;

namespace Dice.Client
{
	public class DMSHelpLoadedEvent : IDomainEvent
	{
		public DMSHelpLoadedEvent ()
		{
		}

		public bool IsMenuReady { get; set; }
	}
}
