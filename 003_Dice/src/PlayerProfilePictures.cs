using UnityEngine;

/// <summary>
/// Stores the profile pictures for a player
/// Used through PlayerInfoManager
/// </summary>
public class PlayerProfilePictures
{
    /// <summary>
    /// If any size is left null, PlayerInfoManager returns a default picture for it.
    /// </summary>
    public Sprite SmallProfilePicture { get; set; }
    public Sprite MediumProfilePicture { get; set; }
    public Sprite LargeProfilePicture { get; set; }
}
