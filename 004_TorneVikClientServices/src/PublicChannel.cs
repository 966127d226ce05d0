/*
 * A Channel subtype whose only shown difference is that it reports ChannelType.Public.
 */
namespace TorneVik.Client.Services
{
    class PublicChannel : Channel
    {
        public PublicChannel(string channelName, Pusher pusher) : base(channelName, pusher)
        {
        }

        public override ChannelType ChannelType { get { return ChannelType.Public; } }
    }
}
