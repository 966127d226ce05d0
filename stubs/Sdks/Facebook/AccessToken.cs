// Stands in for the Facebook SDK for Unity's AccessToken; as nobody signs in, CurrentAccessToken stays null.
namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; }

        public string TokenString { get; }

        public string UserId { get; }
    }
}
