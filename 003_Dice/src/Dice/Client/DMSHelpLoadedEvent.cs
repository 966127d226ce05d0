using TorneVik.Common;
using TorneVik.Common.Logging;
using Dice.Client.Modules.Achievements;
using Dice.Client.Modules.Content;
using Dice.Client.Modules.Game;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Local;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.Resource;
using Dice.Client.Modules.Singleplayer;
using Dice.Client.Modules.Tutorial;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.User;
using UnityEngine;
using TorneVik.Client.Modules.GameUpdating;
using TorneVik.Client.Services;

namespace Dice.Client
{
	/// <summary>
	/// Carries a single flag, IsMenuReady. It stays false unless whoever raises the event sets it
	/// before raising.
	/// </summary>
	public class DMSHelpLoadedEvent : IDomainEvent
	{
		public DMSHelpLoadedEvent ()
		{
		}

		public bool IsMenuReady { get; set; }
	}
}
