/// <summary>
/// Group and sort order parsed from an achievement's Metadata JSON string.
/// </summary>
public class AchievementGroupMetadata
{
    public AchievementGroupMetadata()
    {
    }

    public AchievementGroup AchievementGroup { get; set; }

    public int GroupSortOrder { get; set; }
}
