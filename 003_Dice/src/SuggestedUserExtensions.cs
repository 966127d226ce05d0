/*
 * Gives a suggested user's presence sprite text, or an empty string when presence is unavailable.
 */
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public static class SuggestedUserExtensions
{
    public static string GetPresenceString(this SuggestedUser dto)
    {
        // Presence is null-checked before its Status is read.
        if (Singleton<FeatureService>.Instance.HasFeature("presence") && dto.Presence != null && Dice.Client.AppConfig.IsPresenceEnabled)
        {
            return CommodityStringHelper.GetPresenceSprite(dto.Presence.Status);
        }
        return string.Empty;
    }
}
