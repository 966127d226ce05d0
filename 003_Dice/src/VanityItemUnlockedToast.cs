/*
 * Builds one reward toast per vanity item that an achievement's rewards resolve to, and hands them
 * all to onReady once every thumbnail request has called back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Localization;
using TorneVik.Common;

/// <summary>
/// One toast per vanity item an achievement unlocks. Each shows the item's thumbnail, so the
/// toasts are handed to onReady once every thumbnail has loaded.
/// </summary>
public class VanityItemUnlockedToast : Toast
{
	public VanityItemUnlockedToast(AchievementWithProgress achievement, string domain, Action<Toast[]> onReady)
		: base(ToastType.Reward)
	{
		var vanityItemManager = CommonServiceFactory.GetService<VanityItemManager>();
		// Rewards whose key resolves to no vanity item are dropped. If none are left, no thumbnail
		// is requested and onReady is never called.
		var items = achievement.AchievementRewards.Select(reward => vanityItemManager.GetVanityItem(domain, reward.CommodityKey)).Where(item => item != null).ToList();
		var toasts = new List<Toast>();
		foreach (var item in items)
		{
			// The first item fills this instance, and each further item gets a fresh toast from
			// the private constructor.
			var toast = item == items[0] ? this : new VanityItemUnlockedToast();
			toast.Title = LocalizationManager.GetString("VanityItemUnlockedToastTitle", "New Dice Unlocked!", "Title of the toast shown when an achievement unlocks vanity dice");
			toast.Name = item.CommodityName;
			toast.Description = achievement.Description;
			CommonServiceFactory.GetService<CommodityAssetManager>().StartGetDiceThumbnailSprite(item.CommodityKey, sprite =>
			{
				toast.PrizeTexture = sprite;
				// Toasts are collected in the order their thumbnails arrive, so the array may not
				// follow reward order; with three items, onReady fires on the third callback.
				toasts.Add(toast);
				if (toasts.Count == items.Count)
				{
					onReady(toasts.ToArray());
				}
			});
		}
	}

	private VanityItemUnlockedToast()
		: base(ToastType.Reward)
	{
	}
}
