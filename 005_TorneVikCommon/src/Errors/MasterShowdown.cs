using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// MasterShowdown errors, with codes from 9001.
    /// </summary>
    public static class MasterShowdown
    {
        public static readonly Error ChallengeExpired = new Error(9001, "The challenge has expired.", HttpStatusCode.Gone);
        public static readonly Error TowerExpired = new Error(9002, "The tower has expired.", HttpStatusCode.Gone);
    }
}
