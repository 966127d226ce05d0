using Dice.Client.Modules.Localization;
using TorneVik.Common;

/// <summary>
/// Tells the player how many scratchers they just earned.
/// </summary>
public class ScratcherToast : Toast
{
	public ScratcherToast(int amount)
		: base(ToastType.Reward)
	{
		Title = LocalizationManager.GetString("ScratcherToastTitle", "Scratchers Earned!", "Title of the toast shown when the player earns scratchers");
		PrizeCount = amount;
		PrizeTexture = CommonServiceFactory.GetService<StaticImages>().CommodityImageSprite("Scratcher");
	}
}
