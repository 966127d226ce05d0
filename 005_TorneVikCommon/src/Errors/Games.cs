using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// Games errors, with codes from 4001.
    /// </summary>
    public static class Games
    {
        public static readonly Error CannotPlaySelf = new Error(4001, "You cannot play against yourself.", HttpStatusCode.BadRequest);
        public static readonly Error DoesntHaveGame = new Error(4002, "The game was not found.", HttpStatusCode.NotFound);
        public static readonly Error OpponentNameNotFound = new Error(4003, "No player has that name.", HttpStatusCode.NotFound);
        public static readonly Error UserHasBlockedYou = new Error(4004, "The player has blocked you.", HttpStatusCode.Forbidden);
    }
}
