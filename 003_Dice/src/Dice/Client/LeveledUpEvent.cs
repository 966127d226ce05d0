/*
 * Domain event payload holding a reached level number and an AchievementWithProgress.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class LeveledUpEvent : IDomainEvent
	{
		public int LevelReached
		{
			get; set;
		}

		public AchievementWithProgress Achievement
		{
			get; set;
		}
	}
}
