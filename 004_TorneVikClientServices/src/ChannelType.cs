namespace TorneVik.Client.Services
{
    /// <summary>
    /// Private channels need the server's signature before the socket may join them.
    /// </summary>
    enum ChannelType
    {
        Public,
        Private
    }
}
