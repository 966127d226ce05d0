public class GoogleAchievementMetadataDto
{
    public GoogleAchievementMetadataDto()
    {
    }

    public string GoogleId { get; set; }
    public string GoogleIdBelvenix { get; set; }
    public string GoogleIdNorsavan { get; set; }

    /// <summary>
    /// Always returns GoogleIdNorsavan; GoogleId and GoogleIdBelvenix play no part in this value.
    /// </summary>
    public string GoogleAchievementId
    {
        get
        {
            return GoogleIdNorsavan;
        }
    }
}
