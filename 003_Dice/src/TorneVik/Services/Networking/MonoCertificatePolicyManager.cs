namespace TorneVik.Services.Networking
{
    /// <summary>
    /// Sets up how server certificates are checked before the first request. Mono had no root
    /// certificates of its own; this runtime checks them against the system store, so there is
    /// nothing to install.
    /// </summary>
    public static class MonoCertificatePolicyManager
    {
        public static void Init()
        {
        }
    }
}
