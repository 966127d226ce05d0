namespace Dice.Client
{
    /// <summary>
    /// Type of a push message, sent by the server as a number.
    /// </summary>
    public enum PushMessageType
    {
        Turn,
        Nudge,
        Invite,
        Forfeit,
        MessageNew,
        TournamentInvite,
        SitAndGoResults,
        GiftGameChallengeForRecipient
    }
}
