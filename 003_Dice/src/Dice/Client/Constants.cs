/*
 * Holds the fixed addresses of the privacy policy and terms of service pages.
 */
namespace Dice.Client
{
    public static class Constants
    {
        public const string privacyPolicyURL = "https://game.example/privacy";
        public const string termsOfServiceURL = "https://game.example/terms";
    }
}
