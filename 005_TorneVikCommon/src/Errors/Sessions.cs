using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// Sessions errors, with codes from 2001.
    /// </summary>
    public static class Sessions
    {
        public static readonly Error InvalidLogin = new Error(2001, "The email or password is not valid.", HttpStatusCode.Unauthorized);
        public static readonly Error SsoTokenHasNoAccount = new Error(2002, "No account is linked to this sign-in.", HttpStatusCode.NotFound);
        public static readonly Error GameCenterPlayerIdHasNoAccount = new Error(2003, "No account is linked to this Game Center player.", HttpStatusCode.NotFound);
    }
}
