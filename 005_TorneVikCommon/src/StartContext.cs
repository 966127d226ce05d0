/*
 * Enumerates the contexts from which a game can be started, and numbers them for serialization.
 * Most members are one more than the one before, so order fixes their values. Explicit values
 * appear only at LobalPlay (-1), Unknown (0), SinglePlayer (30) and PhantomFacebookFriend (40).
 * Inserting a member between explicit anchors shifts every later number and changes what stored or
 * transmitted values mean. The run ends at suggestedUserMotd with 144.
 */
namespace TorneVik.Common
{
    /*
     * WARNING WARNING WARNING
     * 
     * If you add to or remove members from this enum, you MUST update the 
     * entries in TorneVik.Web.Resources.Localization like so:
     * 
     * "Analytics/StartContext/MyEntry" (where MyEntry is the enum member you've added)
     * 
     * WARNING WARNING WARNING
     */

    using System;
    using ProtoBuf;

    /// <summary>
    /// EnumPassthru has protobuf-net treat the enum as its raw integer, so numbers no member names,
    /// such as 32 through 39, pass through rather than being rejected.
    /// </summary>
    [JsonNumeric]
    [ProtoContract(EnumPassthru = true)]
    public enum StartContext
    {
        /// <summary>
        /// LobalPlay is the only negative member, placed below Unknown so it shifts nothing after
        /// it. Obsolete makes any code that names it produce a compiler warning.
        /// </summary>
        [Obsolete("Used client side only")]
        LobalPlay = -1,

        /// <summary>
        /// Unknown is 0, so a default StartContext is Unknown, not the separate None member (125).
        /// </summary>
        [ProtoEnum]
        Unknown = 0,
        
        [ProtoEnum]
        Random,

        [ProtoEnum]
        PostGameRematch,

        [ProtoEnum]
        Username,

        [ProtoEnum]
        Friend,

        [ProtoEnum]
        RematchList,

        [ProtoEnum]
        BotInitiatedRematch,

        [ProtoEnum]
        BotRetentionChallenge,

        [ProtoEnum]
        BotSlowRandom,

        [ProtoEnum]
        AfterTurnOverlayFacebook,

        [ProtoEnum]
        AfterTurnOverlayRematchList,

        [ProtoEnum]
        AfterTurnOverlayStranger,

        [ProtoEnum]
        BotPromo,

        [ProtoEnum]
        FriendJoinPush,

        [ProtoEnum]
        NotificationInbox,

        [ProtoEnum]
        DeepLink,

        [ProtoEnum]
        TournamentStandings,

        [ProtoEnum]
        TournamentLeaderboards,

        [ProtoEnum]
        TournamentNewGameMenu,

        [ProtoEnum]
        TournamentTakeover,

        [ProtoEnum]
        TournamentTakeoverMoreInfo,

        [ProtoEnum]
        TournamentPostGame,

        [ProtoEnum]
        TournamentDeepLink,

        [ProtoEnum]
        TournamentMainMenu,

        [ProtoEnum]
        TournamentAfterTurn,

        [ProtoEnum]
        TournamentPromo,

        [ProtoEnum]
        BotChallengeRequested,

        [ProtoEnum]
        TournamentIncentivizedEntry,

        [ProtoEnum]
        LeaderboardPlayerChallenged,

        [ProtoEnum]
        TournamentReentry,

        /// <summary>
        /// The explicit 30 equals the value the sequence already reached after TournamentReentry
        /// (29). It pins the number without moving anything, and FriendFinder follows as 31.
        /// </summary>
        [Obsolete("Used client side only")]
        SinglePlayer = 30,

        [ProtoEnum]
        FriendFinder,

        /// <summary>
        /// Jumps to 40, leaving 32 through 39 unnamed. Later members count on from here, so
        /// PhantomNUXGame is 41 and TournamentEventLobby is 49.
        /// </summary>
        [ProtoEnum]
        PhantomFacebookFriend = 40,

        [ProtoEnum]
        PhantomNUXGame,

        [ProtoEnum]
        TournamentConcurrentList,

        [ProtoEnum]
        EndOfGameRematch,

        [ProtoEnum]
        AchievementLeaderboards,

        [ProtoEnum]
        StatCompetitionLeaderboards,

        [ProtoEnum]
        DiceMasterShowdown,

        [ProtoEnum]
        SitAndGoEventLobby,

        [ProtoEnum]
        SitAndGoStandings,

        [ProtoEnum]
        TournamentEventLobby,

        [ProtoEnum]
        PromotedBuddy,

        [ProtoEnum]
        MatchOfTheDay,

        [ProtoEnum]
        StatsRivalryScreen,

        [ProtoEnum]
        StatsProfileScreen,

        [ProtoEnum]
        RankedPlayEndOfTurnPromoCard,

        /// <summary>
        /// RankedPlayHub here is 55. It shares only its name with ScreenTrigger.RankedPlayHub (15),
        /// and the numbers are not interchangeable.
        /// </summary>
        [ProtoEnum]
        RankedPlayHub,

        [ProtoEnum]
        RankedPlayHubBanner,

        [ProtoEnum]
        RankedPlayMainMenuSuggestion,

        [ProtoEnum]
        RankedPlayNewGame,

        [ProtoEnum]
        TournamentLobby,

        [ProtoEnum]
        ContextualAwards,

        [ProtoEnum]
        NorsavanToDiceChat,

        [ProtoEnum]
        TreeClimbLobby,

        [ProtoEnum]
        EotoNewGameMatchMe,

        [ProtoEnum]
        EotoNewGameUsername,

        [ProtoEnum]
        EotoNewGameRematch,

        [ProtoEnum]
        EotoNewGamePhantomFacebook,

        [ProtoEnum]
        OverflowMenuNewGameMatchMe,

        [ProtoEnum]
        OverflowMenuNewGameUsername,

        [ProtoEnum]
        OverflowMenuNewGameRematch,

        [ProtoEnum]
        OverflowMenuNewGamePhantomFacebook,

        [ProtoEnum]
        MainLobbyNewGameMatchMe,

        [ProtoEnum]
        MainLobbyNewGameUsername,

        [ProtoEnum]
        MainLobbyNewGameRematch,

        [ProtoEnum]
        MainLobbyNewGamePhantomFacebook,

        [ProtoEnum]
        MainLobbyTurnsListRematch,

        [ProtoEnum]
        MainLobbyStartGamesMotd,

        [ProtoEnum]
        MainLobbyStartGamesPhantomFacebook,

        [ProtoEnum]
        MainLobbyStartGamesPromotedBuddy,

        [ProtoEnum]
        MainLobbyStartGamesBuddy,

        [ProtoEnum]
        MainLobbyStartGamesRegularTournament,

        [ProtoEnum]
        MainLobbyStartGamesFastPlayTournament,

        [ProtoEnum]
        FriendsNewGameRematch,

        [ProtoEnum]
        FriendsNewGamePhantomFacebook,

        [ProtoEnum]
        EotoMotd,

        /// <summary>
        /// TournamentEventLobbyDetails is 85, the last member carrying ProtoEnum. AppNotification
        /// continues at 86 without the attribute.
        /// </summary>
        [ProtoEnum]
        TournamentEventLobbyDetails,
        AppNotification,
        Buddies,
        BuddyChallenge,
        BuddyRematchView,
        Button,
        CasualDefaultRanked,
        Challenge,
        CreateGameView,
        DICE_DUELS_BUTTON,
        DailyTournamentDeepLink,
        DeepLinkHandler,
        DiceDuelsLeaderboardHub,
        EnterTournament,
        EnteredTourneyCell,
        EotoNewGame,
        FacebookFriend,
        FastPlayEnterTournament,
        FastPlayStandings,
        FreshGamesList,
        FriendScreen,
        GameOverRematch,
        GamePlaySuggestions,
        HeaderAutomatchButton,
        HeaderBuddyContactsHubNewGameOverlayButton,
        HeaderSearchFriendUsernameNewGameOverlayButton,
        InGameChallengePage,
        Invite,
        LEADERBOARD_PLAYER,
        LaunchEvent,
        LeaderboardCell,
        LeaderboardSearch,
        Lobby,
        /// <summary>
        /// MainMenu is 118 here, unrelated by value to ScreenTrigger.MainMenu, which is 0.
        /// </summary>
        MainMenu,
        MainMenuCell,
        MenuRankedCell,
        ModalMatchOfTheDay,
        NextGameCardBuddyContactsHubNewGameOverlayButton,
        NextGameCardNewGameOverlayButton,
        NextGameCardSearchFriendUsernameNewGameOverlayButton,
        /// <summary>
        /// None is 125, a value of its own and not the same as Unknown (0).
        /// </summary>
        None,
        POST_GAME_SCREEN,
        PhantomInvite,
        Rematch,
        Rivals,
        Shuffled,
        StartGamesCardBuddyContactsHubNewGameOverlayButton,
        StartGamesCardNewGameOverlayButton,
        StartGamesCardSearchFriendUsernameNewGameOverlayButton,
        Suggestion,
        Tournament,
        TournamentOpponentSelect,
        VictoryScreen,
        newGameOverlay,
        /// <summary>
        /// rematch (139) differs from Rematch (128) only by case and is a separate value, not an
        /// alias. Name lookups must keep the exact case to get the intended number.
        /// </summary>
        rematch,
        rgFastPlayCard,
        rgPromotedUserCard,
        rgTournamentCard,
        rgpUserCard,
        suggestedUserMotd,
    }
}
