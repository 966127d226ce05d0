/*
 * Holds one shared, read-only Error for each known failure, built from a numeric code, a
 * user-facing message and the HTTP status it maps to. Server and client name an error by area and
 * member, such as Errors.Users.EmailInUse, rather than repeating the number. The static fields are
 * created at the latest when their nested class is first used, and the same instances are then
 * handed to every caller.
 */
using System.Net;

namespace TorneVik.Common
{
    /// <summary>
    /// The errors the server and the client raise, by area; each area has its own range of
    /// codes. Compare by ErrorCode, since an error read from a response is a new instance.
    /// </summary>
    public static class Errors
    {
        /// <summary>
        /// Codes 1001 to 1007. Statuses repeat: NetworkingError and Maintenance both give 503, and
        /// the last three all give 400. Callers that must tell these errors apart have to switch on
        /// the code, not the status.
        /// </summary>
        public static class General
        {
            public static readonly Error NetworkingError = new Error(1001, "Could not reach the server.", HttpStatusCode.ServiceUnavailable);
            public static readonly Error NetworkRequestTimedOut = new Error(1002, "The request timed out.", HttpStatusCode.RequestTimeout);
            public static readonly Error Maintenance = new Error(1003, "The server is down for maintenance.", HttpStatusCode.ServiceUnavailable);
            public static readonly Error InternalServerError = new Error(1004, "The server failed to handle the request.", HttpStatusCode.InternalServerError);
            public static readonly Error ResponseSignatureValidationFailed = new Error(1005, "The response signature is not valid.", HttpStatusCode.BadRequest);
            public static readonly Error SerializationError = new Error(1006, "The data could not be read.", HttpStatusCode.BadRequest);
            public static readonly Error UserCancelledOperation = new Error(1007, "The operation was cancelled.", HttpStatusCode.BadRequest);
        }

        /// <summary>
        /// Codes 2001 to 2003. The two account-lookup errors are 404 NotFound, while a wrong email
        /// or password is 401 Unauthorized.
        /// </summary>
        public static class Sessions
        {
            public static readonly Error InvalidLogin = new Error(2001, "The email or password is not valid.", HttpStatusCode.Unauthorized);
            public static readonly Error SsoTokenHasNoAccount = new Error(2002, "No account is linked to this sign-in.", HttpStatusCode.NotFound);
            public static readonly Error GameCenterPlayerIdHasNoAccount = new Error(2003, "No account is linked to this Game Center player.", HttpStatusCode.NotFound);
        }

        /// <summary>
        /// Codes 3001 to 3004. A value that is already taken gives 409 Conflict, and a malformed
        /// one gives 400 BadRequest.
        /// </summary>
        public static class Users
        {
            public static readonly Error EmailInUse = new Error(3001, "The email address is already in use.", HttpStatusCode.Conflict);
            public static readonly Error InvalidEmailAddress = new Error(3002, "The email address is not valid.", HttpStatusCode.BadRequest);
            public static readonly Error UsernameInUse = new Error(3003, "The username is already in use.", HttpStatusCode.Conflict);
            public static readonly Error InvalidUsername = new Error(3004, "The username is not valid.", HttpStatusCode.BadRequest);
        }

        /// <summary>
        /// Codes 4001 to 4004. UserHasBlockedYou is the only 403 Forbidden in the table.
        /// </summary>
        public static class Games
        {
            public static readonly Error CannotPlaySelf = new Error(4001, "You cannot play against yourself.", HttpStatusCode.BadRequest);
            public static readonly Error DoesntHaveGame = new Error(4002, "The game was not found.", HttpStatusCode.NotFound);
            public static readonly Error OpponentNameNotFound = new Error(4003, "No player has that name.", HttpStatusCode.NotFound);
            public static readonly Error UserHasBlockedYou = new Error(4004, "The player has blocked you.", HttpStatusCode.Forbidden);
        }

        /// <summary>
        /// Code 5001. Everything that has run out, here and in Tournaments and MasterShowdown, uses
        /// 410 Gone.
        /// </summary>
        public static class Turns
        {
            public static readonly Error GameExpired = new Error(5001, "The game has expired.", HttpStatusCode.Gone);
        }

        /// <summary>
        /// Code 6001, the only use of 402 PaymentRequired.
        /// </summary>
        public static class Economy
        {
            public static readonly Error InsufficientFunds = new Error(6001, "You do not have enough to pay for this.", HttpStatusCode.PaymentRequired);
        }

        /// <summary>
        /// Codes 7001 and 7002. A missing token gives 400, and a token that is present but rejected
        /// gives 401.
        /// </summary>
        public static class Facebook
        {
            public static readonly Error DoesNotHaveAccessToken = new Error(7001, "No Facebook access token was given.", HttpStatusCode.BadRequest);
            public static readonly Error InvalidAccessToken = new Error(7002, "The Facebook access token is not valid.", HttpStatusCode.Unauthorized);
        }

        public static class Tournaments
        {
            public static readonly Error TournamentGameNotPlayable = new Error(8001, "The tournament game can no longer be played.", HttpStatusCode.Gone);
        }

        public static class MasterShowdown
        {
            public static readonly Error ChallengeExpired = new Error(9001, "The challenge has expired.", HttpStatusCode.Gone);
            public static readonly Error TowerExpired = new Error(9002, "The tower has expired.", HttpStatusCode.Gone);
        }

        /// <summary>
        /// Uses the 11000 block even though it is declared before Autologin, which holds 10001.
        /// Declaration order means nothing, so scan every block before choosing a new code; codes
        /// must stay unique for comparison by ErrorCode to work.
        /// </summary>
        public static class BossChallenge
        {
            public static readonly Error BossChallengeNotFound = new Error(11001, "The challenge was not found.", HttpStatusCode.NotFound);
            public static readonly Error BossChallengeGameAlreadyActive = new Error(11002, "The challenge already has a game in progress.", HttpStatusCode.Conflict);
        }

        public static class Autologin
        {
            public static readonly Error Aborted = new Error(10001, "The automatic login was aborted.", HttpStatusCode.BadRequest);
        }
    }
}
