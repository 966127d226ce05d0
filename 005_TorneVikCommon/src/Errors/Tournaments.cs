using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// Tournaments errors, with codes from 8001.
    /// </summary>
    public static class Tournaments
    {
        public static readonly Error TournamentGameNotPlayable = new Error(8001, "The tournament game can no longer be played.", HttpStatusCode.Gone);
    }
}
