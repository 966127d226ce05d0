/*
 * Builds TextMeshPro rich-text strings for commodities. GetSprite and GetColoredSprite turn a
 * commodity key into a sprite name through a fixed alias table and emit a sprite tag, optionally
 * wrapped in a size tag. Keys stored with SetDynamicCommodityContent come first and resolve to one
 * of the DynamicCommodity_N slots, whose pixels CommoditySpritesheetBuilder writes at runtime.
 * Both sprite methods read the commodity manifest from the service factory and return null while
 * it is missing. The other helpers wrap text in colour, bold, italic or underline tags, or return
 * fixed icon sprite tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Economy;
using Presence = TorneVik.Common.Presence;

public static class CommodityStringHelper
{
	/// <summary>
	/// Maps a lookup key to the sprite name in the sprite asset, and several keys can share one
	/// sprite. For example, "Scratchers", "UnknownScratcher" and "EmptyScratcher" all give
	/// "Scratcher". A key missing from this table makes the sprite methods log and return an empty
	/// string.
	/// </summary>
	private static Dictionary<string, string> sprites = new Dictionary<string, string>()
	{
		{ "EMPTY_DEPRECATED", "EMPTY_DEPRECATED" },
		{ "VanityDice", "VanityDice" },
		{ "Achievements", "XP_Reward" },
		{ "BonusRolls", "BonusRolls" },
		{ "VanityFrames", "VanityFrames" },
		{ "BonusRoll", "BonusRolls" },
		{ "BonusRoll+Rewards", "BonusRolls" },
		{ "BonusRoll_MatchOfTheDay", "BonusRolls" },

		{ "DynamicCommodity_1", "DynamicCommodity_1" },
		{ "DynamicCommodity_2", "DynamicCommodity_2" },
		{ "DynamicCommodity_3", "DynamicCommodity_3" },
		{ "DynamicCommodity_4", "DynamicCommodity_4" },
		{ "DynamicCommodity_5", "DynamicCommodity_5" },
		{ "DynamicCommodity_6", "DynamicCommodity_6" },
		{ "DynamicCommodity_7", "DynamicCommodity_7" },
		{ "DynamicCommodity_8", "DynamicCommodity_8" },
		{ "DynamicCommodity_9", "DynamicCommodity_9" },
		{ "DynamicCommodity_10", "DynamicCommodity_10" },

		{ "BonusRoll_White", "BonusRolls" },
		{ "BonusRolls_White", "BonusRolls" },
		{ "Rank_0_1", "Rank_0_1" },
		{ "Rank_0_2", "Rank_0_2" },
		{ "Rank_0_3", "Rank_0_3" },
		{ "Rank_0_4", "Rank_0_4" },
		{ "Rank_0_5", "Rank_0_5" },
		{ "Rank_0_6", "Rank_0_6" },
		{ "Rank_1_1", "Rank_1_1" },
		{ "Rank_1_2", "Rank_1_2" },
		{ "Rank_1_3", "Rank_1_3" },
		{ "Rank_1_4", "Rank_1_4" },
		{ "Rank_1_5", "Rank_1_5" },
		{ "Rank_1_6", "Rank_1_6" },
		{ "Rank_2_1", "Rank_2_1" },
		{ "Rank_2_2", "Rank_2_2" },
		{ "Rank_2_3", "Rank_2_3" },
		{ "Rank_2_4", "Rank_2_4" },
		{ "Rank_2_5", "Rank_2_5" },
		{ "Rank_2_6", "Rank_2_6" },
		{ "Rank_3_1", "Rank_3_1" },
		{ "Rank_3_2", "Rank_3_2" },
		{ "Rank_3_3", "Rank_3_3" },
		{ "Rank_3_4", "Rank_3_4" },
		{ "Rank_3_5", "Rank_3_5" },
		{ "Rank_3_6", "Rank_3_6" },
		{ "RankMaster", "RankMaster" },
		{ "Scratcher", "Scratcher" },
		{ "Scratchers", "Scratcher" },
		{ "UnknownScratcher", "Scratcher" },
		{ "EmptyScratcher", "Scratcher" },
		{ "XP", "XP_Reward" },
		{ "DiamondDice", "Diamonds_Reward" },
		{ "Stars", "XP_Reward" },
		{ "EventCurrencyMoney", "DynamicCommodity_1" },
		{ "Redeem.VanityDice", "VanityDice" },
		{"MisteryDice", "MisteryDice"}
	};

	/// <summary>
	/// Slot i holds the commodity key drawn by sprite "DynamicCommodity_" + (i + 1). The ten slots
	/// match the ten DynamicCommodity entries above, and empty slots never match a non-empty key.
	/// </summary>
	private static string[] _dynamicCommoditySpriteKeys = new string[10];

	/// <summary>
	/// The key is resolved in this order: a dynamic slot, then the key plus a tower suffix, then
	/// the category key for vanity frame, vanity dice or scratcher commodities, and otherwise the
	/// key itself.
	/// </summary>
	public static string GetSprite( this string commodityKey, string tower = null, int? size = null )
	{
		CommodityManifest<DiceCommodityDto> commodityManifest = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest;

		// A null key or missing manifest returns null, while an unknown key further down returns
		// an empty string, so callers can tell the two apart.
		if( commodityKey == null || commodityManifest == null )
		{
			return null;
		}

		string key;
		string dynamicKeyResult = string.Empty;

		var commodity = commodityManifest.GetCommodity( commodityKey );

		if( TryGetDynamicKey( commodityKey, out dynamicKeyResult ) )
		{
			key = dynamicKeyResult;
		}
		else if( !string.IsNullOrEmpty( tower ) )
		{
			// The joined key must itself be in the table. For example, "BonusRoll" with tower
			// "_White" gives "BonusRoll_White", which maps to "BonusRolls".
			key = commodityKey + tower;
		}
		else if( commodity != null && ( commodity.CategoryKey == "VanityFrames" || commodity.CategoryKey == "VanityDice" || commodity.CategoryKey == "Scratchers" ) )
		{
			key = commodity.CategoryKey;
		}
		else
		{
			key = commodityKey;
		}

		if( key == null )
		{
			return string.Empty;
		}

		if( !sprites.ContainsKey( key ) )
		{
			Debug.LogWarning( "Could not find commodity: " + key );
			return string.Empty;
		}

		string retVal = string.Empty;
		retVal = "<sprite name=\"~\">".LeanFormat( sprites[key] );

		// With size 40 the tag becomes "<size=40>" + tag + "</size>".
		if( size.HasValue )
		{
			retVal = string.Format( "<size={0}>{1}</size>", size.ToString(), retVal );
		}

		return retVal;
	}

	/// <summary>
	/// Only Online and Offline have icons, and any other status yields an empty string.
	/// </summary>
	public static string GetPresenceSprite( Presence.PresenceStatus status )
	{
		string retVal = string.Empty;

		switch( status )
		{
		case Presence.PresenceStatus.Online:
			retVal = "<sprite name=\"PresenceGreen\">";
			break;
		case Presence.PresenceStatus.Offline:
			retVal = "<sprite name=\"PresenceYellow\">";
			break;
		}

		return retVal;
	}

	public static string GetMatchOfTheDaySprite()
	{
		string retVal = "<sprite name=\"MatchOfTheDayIcon\">";
		return retVal;
	}

	public static string GetFacebookSprite()
	{
		string retVal = "<sprite name=\"FacebookIcon\">";
		return retVal;
	}

	/// <summary>
	/// Resolves the key like GetSprite but without the tower step. An unknown key logs the original
	/// commodityKey rather than the resolved key.
	/// </summary>
	public static string GetColoredSprite( this string commodityKey, Color color, int? size = null )
	{
		CommodityManifest<DiceCommodityDto> commodityManifest = CommonServiceFactory.GetService<CommodityService<DiceCommodityDto>>().CommodityManifest;

		if( commodityKey == null || commodityManifest == null )
		{
			return null;
		}

		string key;
		string dynamicKeyResult = string.Empty;

		var commodity = commodityManifest.GetCommodity( commodityKey );

		if( TryGetDynamicKey( commodityKey, out dynamicKeyResult ) )
		{
			key = dynamicKeyResult;
		}
		else if( commodity != null && ( commodity.CategoryKey == "VanityFrames" || commodity.CategoryKey == "VanityDice" || commodity.CategoryKey == "Scratchers" ) )
		{
			key = commodity.CategoryKey;
		}
		else
		{
			key = commodityKey;
		}

		if( key == null )
		{
			return string.Empty;
		}

		string spriteName = null;
		if( !sprites.TryGetValue( key, out spriteName ) )
		{
			Debug.Log( "Could not find commodity sprite for [" + commodityKey + "]" );
			return string.Empty;
		}

		string retVal = string.Empty;
		// There is no point setting the color on these sprites, it won't have any visual effect
		if( spriteName == "BonusRolls" || spriteName == "Diamonds_Reward" || spriteName == "Diamonds" || spriteName == "VanityFrames" || spriteName == "VanityDice" )
		{
			retVal = "<sprite name=\"~\">".LeanFormat( spriteName );
		}
		else
		{
			// ColorUtility writes eight hex digits, so Color.red becomes color=#FF0000FF.
			retVal = "<sprite name=\"~\" color=~>".LeanFormat( spriteName, "#" + ColorUtility.ToHtmlStringRGBA( color ) );
		}

		if( size.HasValue )
		{
			retVal = string.Format( "<size={0}>{1}</size>", size.ToString(), retVal );
		}
		return retVal;
	}

	public static string ColorString( this string s, Color color )
	{
		// For example, red gives "<#FF0000FF>" + s + "</color>".
		return "<#" + ColorUtility.ToHtmlStringRGBA( color ) + ">" + s + "</color>";
	}

	/// <summary>
	/// The tags nest in the order they are applied, so all three flags give
	/// "&lt;u&gt;&lt;i&gt;&lt;b&gt;s&lt;/b&gt;&lt;/i&gt;&lt;/u&gt;".
	/// </summary>
	public static string FormatString( this string s, bool bold, bool italics = false, bool underline = false )
	{
		string retVal = s;

		if( bold )
		{
			retVal = "<b>" + retVal + "</b>";
		}

		if( italics )
		{
			retVal = "<i>" + retVal + "</i>";
		}

		if( underline )
		{
			retVal = "<u>" + retVal + "</u>";
		}

		return retVal;
	}

	public static void SetDynamicCommodityContent( int numDynamicCommoditySprite, string commodityKey )
	{
		// Indexes of 10 or more are ignored without any message.
		if( numDynamicCommoditySprite < _dynamicCommoditySpriteKeys.Length )
		{
			_dynamicCommoditySpriteKeys[numDynamicCommoditySprite] = commodityKey;
		}
	}

	/// <summary>
	/// Scans every slot and returns true if any slot equals the key. A null or empty key always
	/// gives false, which lets the spritesheet builder skip keys it has already added.
	/// </summary>
	public static bool HasDynamicCommodityKey( string commodityKey )
	{
		bool retVal = false;

		if( string.IsNullOrEmpty( commodityKey ) )
		{
			return false;
		}

		for( int i = 0; i < _dynamicCommoditySpriteKeys.Length; ++i )
		{
			if( _dynamicCommoditySpriteKeys[i] == commodityKey )
			{
				retVal = true;
			}
		}

		return retVal;
	}

	/// <summary>
	/// The first matching slot wins, so slot 0 gives "DynamicCommodity_1". On failure the out value
	/// is an empty string.
	/// </summary>
	private static bool TryGetDynamicKey( string commodityKey, out string dynamicSpriteKey )
	{
		dynamicSpriteKey = string.Empty;

		if( string.IsNullOrEmpty( commodityKey ) )
		{
			return false;
		}

		for( int i = 0; i < _dynamicCommoditySpriteKeys.Length; ++i )
		{
			if( _dynamicCommoditySpriteKeys[i] == commodityKey )
			{
				dynamicSpriteKey = "DynamicCommodity_" + ( i + 1 );
				return true;
			}
		}

		return false;
	}

	public static bool IsCommodityCategoryVanityDice(string key)
	{
		InventoryManager im = CommonServiceFactory.GetService<InventoryManager>();
		// Needs an InventoryManager to be registered with the service factory.
		return im.VanityDiceKeys.Contains(key);
	}
}
