namespace TorneVik.Client.Services
{
    /// <summary>
    /// Keys of the user info a presence channel sends for each member.
    /// </summary>
    public static class ProfileConstants
    {
        public const string Name = "name";
        public const string DisplayName = "display_name";
        public const string PictureSmall = "picture_small";
        public const string PictureMedium = "picture_medium";
        public const string PictureLarge = "picture_large";
        public const string PictureXLarge = "picture_xlarge";
        public const string PictureXXLarge = "picture_xxlarge";
        public const string PlayerType = "player_type";
    }
}
