namespace TorneVik.Client.Services
{
    /// <summary>
    /// Code of a pusher:error message, as the server sends it. Backed by long because JSON numbers
    /// arrive boxed as long.
    /// </summary>
    enum ErrorCode : long
    {
        Unkown = 0
    }
}
