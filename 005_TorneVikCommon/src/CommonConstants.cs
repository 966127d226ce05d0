namespace TorneVik.Common
{
    public static class CommonConstants
    {
        public static class Api
        {
            /// <summary>
            /// Header that marks a request or response body as obfuscated.
            /// </summary>
            public const string EncryptedHeaderKey = "X-Encrypted";
        }
    }
}
