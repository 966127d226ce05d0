/*
 * Returns a user's presence sprite string, or empty when the presence feature is off or Presence
 * is null.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public static class UserInfoExtensions
{
	public static string GetPresenceString (this UserInfo dto)
	{
		return Singleton<FeatureService>.Instance.HasFeature("presence") && dto.Presence != null ? CommodityStringHelper.GetPresenceSprite(dto.Presence.Status) : string.Empty;
	}
}
