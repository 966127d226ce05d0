/*
 * Suggestion sources with wire values 0 to 10; the last three names are aliases of earlier
 * members.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Why a player is suggested as an opponent.
    /// </summary>
    [ProtoContract]
    public enum SuggestedUserType
    {
        Friend = 0,
        InGameBuddies = 1,
        ImplicitAppInvite = 2,
        InviteFriend = 3,
        MatchOfTheDay = 4,
        SmartMatch = 5,
        Phantom = 6,
        PromotedUser = 7,
        AdvertisedPlayer = 8,
        Bot = 9,
        SuggestedUser = 10,

        /// <summary>
        /// Aliases share their target's number, so they serialize identically and Enum.ToString may
        /// return either name.
        /// </summary>
        FBFriends = Friend,
        Buddies = InGameBuddies,
        TaglineMatching = SmartMatch
    }
}
