using Dice.Client.Modules.Localization;
using TorneVik.Common;

/// <summary>
/// A completed daily goal, shown like an achievement under its own title.
/// </summary>
public class DailyAchievementToast : AchievementToast
{
	public DailyAchievementToast(AchievementWithProgress achievement)
		: base(achievement)
	{
		Title = LocalizationManager.GetString("DailyAchievementToastTitle", "Daily Goal Complete!", "Title of the toast shown when a daily goal is completed");
	}
}
