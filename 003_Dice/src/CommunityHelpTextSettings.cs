/*
 * Loads a community event's help texts once, at construction, from localization keys built from
 * the event key, a dot and the field name, then counts the non-null titles.
 */
using Dice.Client.Modules.Localization;
using TorneVik.Common;

/// <summary>
/// The help pages of a community event, localized under the event's key (e.g.
/// "<key>.FtuePage1TitleText"). PagesInFtue counts the pages that have a title, as for towers.
/// </summary>
public class CommunityHelpTextSettings
{
    public CommunityHelpTextSettings(CommunityEventModel communityEvent)
    {
        // Strings are fetched only here, so a later language change is not reflected until a new
        // instance is built; a null event throws on communityEvent.Key.
        FtuePage1TitleText = Text(communityEvent, "FtuePage1TitleText");
        FtuePage1BodyText = Text(communityEvent, "FtuePage1BodyText");
        FtuePage2TitleText = Text(communityEvent, "FtuePage2TitleText");
        FtuePage2BodyText = Text(communityEvent, "FtuePage2BodyText");
        FtuePage3TitleText = Text(communityEvent, "FtuePage3TitleText");
        FtuePage3BodyText = Text(communityEvent, "FtuePage3BodyText");
        FtueBodyHeader2Text = Text(communityEvent, "FtueBodyHeader2Text");
        // Counts non-null titles regardless of position, so titles for pages 1 and 3 but not page
        // 2 give 2.
        PagesInFtue = (FtuePage1TitleText != null ? 1 : 0) + (FtuePage2TitleText != null ? 1 : 0) + (FtuePage3TitleText != null ? 1 : 0);
    }

    public string FtuePage1TitleText { get; private set; }
    public string FtuePage1BodyText { get; private set; }
    public string FtuePage2TitleText { get; private set; }
    public string FtuePage2BodyText { get; private set; }
    public string FtuePage3TitleText { get; private set; }
    public string FtuePage3BodyText { get; private set; }
    public string FtueBodyHeader2Text { get; private set; }
    public int PagesInFtue { get; private set; }

    private static string Text(CommunityEventModel communityEvent, string name)
    {
        return LocalizationManager.GetString(communityEvent.Key + "." + name);
    }
}
