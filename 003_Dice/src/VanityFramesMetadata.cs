/// <summary>
/// Plain holder that pairs a vanity frame's name with its level.
/// </summary>
public class VanityFramesMetadata
{
    public VanityFramesMetadata(string name, int level)
    {
        FrameName = name;
        FrameLevel = level;
    }

    public string FrameName { get; set; }
    public int FrameLevel { get; set; }
}
