using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A community event's downloaded images, by their CommunityEventContentStrings name, and its
/// colours.
/// </summary>
public class CommunityEventContent
{
    public CommunityEventContent(Sprite[] images, Dictionary<string, string> colors)
    {
        EventColors = new CommunityEventColors(colors);
        Content = new Dictionary<string, Sprite>();
        for (int i = 0; i < images.Length && i < CommunityEventContentStrings.ImageStrings.Length; i++)
        {
            Content[CommunityEventContentStrings.ImageStrings[i]] = images[i];
        }
    }

    public Dictionary<string, Sprite> Content { get; private set; }

    public CommunityEventColors EventColors { get; private set; }
}
