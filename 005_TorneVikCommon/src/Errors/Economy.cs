using System.Net;

namespace TorneVik.Common.Errors
{
    /// <summary>
    /// Economy errors, with codes from 6001.
    /// </summary>
    public static class Economy
    {
        public static readonly Error InsufficientFunds = new Error(6001, "You do not have enough to pay for this.", HttpStatusCode.PaymentRequired);
    }
}
