using TorneVik.Client.Services;
using TorneVik.Common;

public static class BuddyListItemExtensions
{
	/// <summary>
	/// The presence sprite when the "presence" feature is on and presence data exists, as for
	/// PlayerDto; otherwise an empty string.
	/// </summary>
	public static string GetPresenceString(this BuddyListItem dto)
	{
		return Singleton<FeatureService>.Instance.HasFeature("presence") && dto.Presence != null ? CommodityStringHelper.GetPresenceSprite(dto.Presence.Status) : string.Empty;
	}
}
