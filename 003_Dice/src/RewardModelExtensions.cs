using System.Collections.Generic;
using System.Linq;
using TorneVik.Common;
using UnityEngine;

public static class RewardModelExtensions
{
	/// <summary>
	/// The rewards as "quantity sprite" pairs separated by spaces, e.g. "500(diamond) 2(scratcher)";
	/// with a colour, numbers and sprites are drawn in it.
	/// </summary>
	public static string GetRewardString(this IEnumerable<RewardModel> rewards, Color? color = null, int? size = null)
	{
		return string.Join(" ", rewards.Select(reward => color.HasValue
			? reward.Quantity.ThousandsFormattedString().ColorString(color.Value) + reward.CommodityKey.GetColoredSprite(color.Value, size)
			: reward.Quantity.ThousandsFormattedString() + reward.CommodityKey.GetSprite(null, size)));
	}
}
