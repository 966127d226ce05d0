using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// Facebook errors, with codes from 7001.
    /// </summary>
    public static class Facebook
    {
        public static readonly Error DoesNotHaveAccessToken = new Error(7001, "No Facebook access token was given.", HttpStatusCode.BadRequest);
        public static readonly Error InvalidAccessToken = new Error(7002, "The Facebook access token is not valid.", HttpStatusCode.Unauthorized);
    }
}
