using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// Users errors, with codes from 3001.
    /// </summary>
    public static class Users
    {
        public static readonly Error EmailInUse = new Error(3001, "The email address is already in use.", HttpStatusCode.Conflict);
        public static readonly Error InvalidEmailAddress = new Error(3002, "The email address is not valid.", HttpStatusCode.BadRequest);
        public static readonly Error UsernameInUse = new Error(3003, "The username is already in use.", HttpStatusCode.Conflict);
        public static readonly Error InvalidUsername = new Error(3004, "The username is not valid.", HttpStatusCode.BadRequest);
    }
}
