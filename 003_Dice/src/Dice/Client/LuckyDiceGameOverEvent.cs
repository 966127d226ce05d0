/*
 * Extends GameOverEvent, keeping its Game property, and adds a user buff and a BossChallengeDto
 * that together describe the lucky-dice result.
 */
using TorneVik.Common;
using Dice.Client.Modules.Achievements;
using Dice.Client.Modules.Game;
using TorneVik.Common.Modules.Buffs;
using TorneVik.Dice.Common;

namespace Dice.Client
{
	public class LuckyDiceGameOverEvent : GameOverEvent
	{
		public LuckyDiceGameOverEvent ()
		{
		}

		public UserBuffDto UserBuff { get; set; }
		public BossChallengeDto LuckyDiceInfo { get; set; }
	}
}
