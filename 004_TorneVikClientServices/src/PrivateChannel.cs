namespace TorneVik.Client.Services
{
    /// <summary>
    /// Channel that the socket joins with a signature from the server.
    /// </summary>
    class PrivateChannel : Channel
    {
        public PrivateChannel(string channelName, Pusher pusher) : base(channelName, pusher)
        {
        }

        public override ChannelType ChannelType { get { return ChannelType.Private; } }
    }
}
