using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// Holds the status of a SitAndGo Match.
    /// </summary>
    [ProtoContract]
    public enum SitAndGoStatus
    {
        /// <summary>
        /// SitandGo has only one game per user, so one win/lose will end the matchup.
        /// </summary>
        [ProtoEnum]
        Playing,

        /// <summary>
        /// User hasn't reached the max number of people on the playing list.
        /// </summary>
        [ProtoEnum]
        WaitingForPlayers,

        /// <summary>
        /// User won or lost.  Once finished, SitAndGo can't without intervention.
        /// </summary>
        [ProtoEnum]
        Completed,

        /// <summary>
        /// This is a special case for matches that are no long shown to the user.
        /// </summary>
        [ProtoEnum]
        Hidden,
        Active,
        InProgress,
        Results,
        Complete = Completed
    }
}
