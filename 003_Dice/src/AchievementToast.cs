/*
 * Builds an achievement toast from an achievement with progress: a fixed localized title plus the
 * achievement's own title and description, and, when it has any rewards, the quantity and
 * commodity sprite of its first reward.
 */
using UnityEngine;
using TorneVik.Common;
using Dice.Client.Modules.Localization;

public class AchievementToast : Toast
{
	public AchievementToast(AchievementWithProgress achievement)
		: base(ToastType.Achievement)
	{
		Title = LocalizationManager.GetString("AchievementToastTitle", "Achievement Unlocked!", "This is the title of the achievement toast for an achievement unlock");

		if (achievement != null)
		{
			Name = achievement.Title;

			if (achievement.AchievementRewards != null && achievement.AchievementRewards.Count > 0)
			{
				// Only the first reward is shown, and a missing quantity becomes zero.
				PrizeCount = achievement.AchievementRewards[0].Quantity.GetValueOrDefault();
				PrizeTexture = CommonServiceFactory.GetService<StaticImages>().CommodityImageSprite(achievement.AchievementRewards[0].CommodityKey);
			}
			Description = achievement.Description;
		}
	}
}
