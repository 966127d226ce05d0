/// <summary>
/// Holds a Level parsed from an achievement's Metadata JSON and cached by Id.
/// </summary>
public class LevelAchievementMetadataDto
{
    public LevelAchievementMetadataDto()
    {
    }

    public int Level { get; set; }
}
