using TorneVik.Client.Services;
using TorneVik.Common;

public static class FriendDtoExtensions
{
	/// <summary>
	/// The presence sprite when the "presence" feature is on and presence data exists, as for
	/// PlayerDto; otherwise an empty string.
	/// </summary>
	public static string GetPresenceString(this FriendDto dto)
	{
		return Singleton<FeatureService>.Instance.HasFeature("presence") && dto.Presence != null ? CommodityStringHelper.GetPresenceSprite(dto.Presence.Status) : string.Empty;
	}
}
