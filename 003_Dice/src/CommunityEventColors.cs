/*
 * Resolves the colours of a community event screen, where each public property returns the parsed
 * colour cached under its own name or else its fixed default. The constructor only keeps the
 * event's name-to-string map, and nothing is parsed until SetEventColors copies every value that
 * parses into the colour cache. SetDefaultColors empties that cache so every property falls back
 * again. To get event colours, run the constructor and then SetEventColors before reading any
 * property.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// The colours of a community event's screens. The event's content may give any of them by name
/// as an HTML colour ("#RRGGBB" or "#RRGGBBAA"); the others keep their defaults.
/// </summary>
public class CommunityEventColors
{
    /// <summary>
    /// Defaults are static and shared by every instance; Color is a struct, so callers always get
    /// copies.
    /// </summary>
    public static readonly Color DefaultHeaderTextColor = Color.white;
    /// <summary>
    /// Color32 bytes convert to 0 to 1 floats, so 24, 61, 92 becomes about 0.094, 0.239, 0.361 with
    /// full alpha.
    /// </summary>
    public static readonly Color DefaultTimerBackgroundColor = new Color32(24, 61, 92, 255);
    public static readonly Color DefaultTimerTextColor = Color.white;
    public static readonly Color DefaultTopBannerBackgroundColor = new Color32(46, 101, 138, 255);
    public static readonly Color DefaultBarColor = new Color32(24, 61, 92, 255);
    public static readonly Color DefaultBarFillColor = new Color32(255, 196, 0, 255);
    public static readonly Color DefaultProgressEnabledColor = new Color32(255, 196, 0, 255);
    public static readonly Color DefaultProgressDisabledColor = new Color32(128, 128, 128, 255);
    public static readonly Color DefaultTextColor = new Color32(46, 101, 138, 255);
    public static readonly Color DefaultCommodityInlineColor = new Color32(46, 101, 138, 255);
    public static readonly Color DefaultCommunityBubbleTextColor = Color.white;
    public static readonly Color DefaultCommunityBubbleSubtextColor = new Color32(240, 231, 231, 255);
    public static readonly Color DefaultBubbleFillColor = new Color32(46, 101, 138, 255);
    public static readonly Color DefaultBubbleOutlineColor = Color.white;
    public static readonly Color DefaultLeaderboardButtonStrokeColor = new Color32(46, 101, 138, 255);
    public static readonly Color DefaultLeaderboardButtonPressedStrokeColor = new Color32(24, 61, 92, 255);
    public static readonly Color DefaultButtonFillColor = new Color32(46, 101, 138, 255);
    public static readonly Color DefaultButtonTextColor = Color.white;
    public static readonly Color DefaultLeaderboardButtonPressedFillColor = new Color32(24, 61, 92, 255);
    public static readonly Color DefaultLeaderboardButtonPressedTextColor = Color.white;
    public static readonly Color DefaultBackgroundColor = new Color32(240, 231, 231, 255);
    public static readonly Color DefaultCellBackgroundColor = Color.white;
    public static readonly Color DefaultDividerColor = new Color32(200, 200, 200, 255);
    public static readonly Color DefaultCommunityDisabledTextColor = new Color32(128, 128, 128, 255);
    public static readonly Color DefaultRewardBlockColor = new Color32(46, 101, 138, 255);
    public static readonly Color DefaultRewardBlockTextColor = Color.white;
    public static readonly Color DefaultSectionHeaderTextColor = Color.white;
    public static readonly Color DefaultEventLobbyFillColor = new Color32(46, 101, 138, 255);
    public static readonly Color DefaultEventLobbyStrokeColor = Color.white;

    /// <summary>
    /// The caller's dictionary is kept by reference, not copied, so entries it gains before
    /// SetEventColors runs are still applied.
    /// </summary>
    private readonly Dictionary<string, string> _eventColors;
    /// <summary>
    /// Parsed colours by property name, using the default comparer, so keys match case-sensitively
    /// and "barColor" never reaches BarColor.
    /// </summary>
    private readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();

    public CommunityEventColors(Dictionary<string, string> eventColors)
    {
        // A null map becomes empty so SetEventColors can loop without a check.
        _eventColors = eventColors ?? new Dictionary<string, string>();
    }

    public void SetDefaultColors()
    {
        // Clears only the parsed cache; _eventColors stays, so a later SetEventColors brings the
        // event colours back.
        _colors.Clear();
    }

    /// <summary>
    /// A value that is not an HTML colour is skipped.
    /// </summary>
    public void SetEventColors()
    {
        foreach (var pair in _eventColors)
        {
            Color color;
            // An invalid value leaves any colour already cached under that key in place.
            if (ColorUtility.TryParseHtmlString(pair.Value, out color))
            {
                // Indexer assignment overwrites, so repeated calls replace earlier entries instead
                // of throwing on duplicate keys.
                _colors[pair.Key] = color;
            }
        }
    }

    /// <summary>
    /// CallerMemberName fills name with the calling property's name, so BarColor looks up
    /// "BarColor", and renaming a property changes the key that event content must use. Example:
    /// with {"BarColor": "#FF0000"} applied, BarColor is red while TextColor returns
    /// DefaultTextColor.
    /// </summary>
    private Color Get(Color defaultColor, [CallerMemberName] string name = null)
    {
        Color color;
        return _colors.TryGetValue(name, out color) ? color : defaultColor;
    }

    /// <summary>
    /// Each property calls Get with no name argument; passing one would break the match between
    /// property name and key.
    /// </summary>
    public Color HeaderTextColor => Get(DefaultHeaderTextColor);
    public Color TimerBackgroundColor => Get(DefaultTimerBackgroundColor);
    public Color TimerTextColor => Get(DefaultTimerTextColor);
    public Color TopBannerBackgroundColor => Get(DefaultTopBannerBackgroundColor);
    public Color BarColor => Get(DefaultBarColor);
    public Color BarFillColor => Get(DefaultBarFillColor);
    public Color ProgressEnabledColor => Get(DefaultProgressEnabledColor);
    public Color ProgressDisabledColor => Get(DefaultProgressDisabledColor);
    public Color TextColor => Get(DefaultTextColor);
    public Color CommodityInlineColor => Get(DefaultCommodityInlineColor);
    public Color CommunityBubbleTextColor => Get(DefaultCommunityBubbleTextColor);
    public Color CommunityBubbleSubtextColor => Get(DefaultCommunityBubbleSubtextColor);
    public Color BubbleFillColor => Get(DefaultBubbleFillColor);
    public Color BubbleOutlineColor => Get(DefaultBubbleOutlineColor);
    public Color LeaderboardButtonStrokeColor => Get(DefaultLeaderboardButtonStrokeColor);
    public Color LeaderboardButtonPressedStrokeColor => Get(DefaultLeaderboardButtonPressedStrokeColor);
    public Color ButtonFillColor => Get(DefaultButtonFillColor);
    public Color ButtonTextColor => Get(DefaultButtonTextColor);
    public Color LeaderboardButtonPressedFillColor => Get(DefaultLeaderboardButtonPressedFillColor);
    public Color LeaderboardButtonPressedTextColor => Get(DefaultLeaderboardButtonPressedTextColor);
    public Color BackgroundColor => Get(DefaultBackgroundColor);
    public Color CellBackgroundColor => Get(DefaultCellBackgroundColor);
    public Color DividerColor => Get(DefaultDividerColor);
    public Color CommunityDisabledTextColor => Get(DefaultCommunityDisabledTextColor);
    public Color RewardBlockColor => Get(DefaultRewardBlockColor);
    public Color RewardBlockTextColor => Get(DefaultRewardBlockTextColor);
    public Color SectionHeaderTextColor => Get(DefaultSectionHeaderTextColor);
    public Color EventLobbyFillColor => Get(DefaultEventLobbyFillColor);
    public Color EventLobbyStrokeColor => Get(DefaultEventLobbyStrokeColor);
}
