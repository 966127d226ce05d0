using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// Turns errors, with codes from 5001.
    /// </summary>
    public static class Turns
    {
        public static readonly Error GameExpired = new Error(5001, "The game has expired.", HttpStatusCode.Gone);
    }
}
