/// <summary>
/// Names of a community event's downloaded images: the files in its content item, and the keys
/// of CommunityEventContent.Content.
/// </summary>
public static class CommunityEventContentStrings
{
    public const string TopBannerTextImage = "TopBannerTextImage";
    public const string TopBannerBackgroundImage = "TopBannerBackgroundImage";
    public const string CommunityEnabledImage = "CommunityEnabledImage";
    public const string CommunityDisabledImage = "CommunityDisabledImage";
    public const string HeaderBackgroundTitleImage = "HeaderBackgroundTitleImage";
    public const string SectionHeaderBackgroundImage = "SectionHeaderBackgroundImage";
    public const string EventLobbyIcon = "EventLobbyIcon";
    public const string CommunityEventBubble = "CommunityEventBubble";
    public const string CommunityEventHollowBubble = "CommunityEventHollowBubble";
    public const string FtueImage1 = "FtueImage1";
    public const string FtueImage2 = "FtueImage2";
    public const string FtueImage3 = "FtueImage3";

    /// <summary>
    /// The event's colours: a JSON object of colour name to HTML colour.
    /// </summary>
    public const string ColorSettings = "ColorSettings.json";

    /// <summary>
    /// The twelve event images, in the order CommodityAssetManager.GetCommunityImages returns them.
    /// </summary>
    public static readonly string[] ImageStrings =
    {
        TopBannerTextImage, TopBannerBackgroundImage, CommunityEnabledImage, CommunityDisabledImage,
        HeaderBackgroundTitleImage, SectionHeaderBackgroundImage, EventLobbyIcon, CommunityEventBubble,
        CommunityEventHollowBubble, FtueImage1, FtueImage2, FtueImage3
    };

    /// <summary>
    /// The five inline icons of an event currency, smallest first.
    /// </summary>
    public static readonly string[] CurrencyImageStrings = { "CurrencyIcon1", "CurrencyIcon2", "CurrencyIcon3", "CurrencyIcon4", "CurrencyIcon5" };
}
