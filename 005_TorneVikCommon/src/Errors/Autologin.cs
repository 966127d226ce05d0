using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// Autologin errors, with codes from 10001.
    /// </summary>
    public static class Autologin
    {
        public static readonly Error Aborted = new Error(10001, "The automatic login was aborted.", HttpStatusCode.BadRequest);
    }
}
