/*
 * Helpers for player DTOs: copying a DiceUserInfo into a PlayerDto, and getting the presence
 * sprite string for a player.
 */
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;

public static class PlayerDtoExtensions {

	public static PlayerDto FromDiceUserInfo(this DiceUserInfo user) {
		return new PlayerDto {
			UserId = user.UserId,
			Name = user.Name,
			DisplayName = user.DisplayName,
			PictureUrlLarge = user.UserPicture == null ? null : user.UserPicture.Large,
			PictureUrlMedium = user.UserPicture == null ? null : user.UserPicture.Medium,
			PictureUrlSmall = user.UserPicture == null ? null : user.UserPicture.Small,
			EquippedVanityItems = user.EquippedVanityItems,
			Level = user.Level,
			PlayerType = user.PlayerType
		};
	}

	public static string GetPresenceString(this PlayerInfoDto dto) {
		// Returns an empty string when the "presence" feature is off or the player has no
		// presence; otherwise the sprite for the presence status.
		return Singleton<FeatureService>.Instance.HasFeature("presence") && dto.Presence != null ? CommodityStringHelper.GetPresenceSprite(dto.Presence.Status) : string.Empty;
	}

	public static string GetPresenceString(this PlayerDto dto) {
		// Same rule as the PlayerInfoDto overload, applied to a PlayerDto.
		return Singleton<FeatureService>.Instance.HasFeature("presence") && dto.Presence != null ? CommodityStringHelper.GetPresenceSprite(dto.Presence.Status) : string.Empty;
	}
}
