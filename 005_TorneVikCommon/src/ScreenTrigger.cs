/*
 * Enumerates screen and UI event identifiers as a protobuf contract. Values are positional,
 * counting from MainMenu at 0, so inserting a member anywhere renumbers every later one and
 * changes the meaning of values already stored or sent.
 */
namespace TorneVik.Common
{
    [ProtoBuf.ProtoContract]
    public enum ScreenTrigger
    {

        [ProtoBuf.ProtoEnum]
        MainMenu,

        [ProtoBuf.ProtoEnum]
        EventsHub,

        [ProtoBuf.ProtoEnum]
        Achievements,

        [ProtoBuf.ProtoEnum]
        DMSHub,

        [ProtoBuf.ProtoEnum]
        Store,

        [ProtoBuf.ProtoEnum]
        PvPGameboard,

        [ProtoBuf.ProtoEnum]
        TournamentGameboard,

        [ProtoBuf.ProtoEnum]
        SitNGoGameboard,

        [ProtoBuf.ProtoEnum]
        RankedPlayGameboard,

        [ProtoBuf.ProtoEnum]
        DMSGameboard,

        [ProtoBuf.ProtoEnum]
        CommunityEvent,

        [ProtoBuf.ProtoEnum]
        Scratchers,

        [ProtoBuf.ProtoEnum]
        VanityFrames,

        [ProtoBuf.ProtoEnum]
        VanityDice,

        [ProtoBuf.ProtoEnum]
        NewGameScreen,

        [ProtoBuf.ProtoEnum]
        RankedPlayHub,

        [ProtoBuf.ProtoEnum]
        DoOver,

        [ProtoBuf.ProtoEnum]
        Stats,

        [ProtoBuf.ProtoEnum]
        TournamentLobby,

        [ProtoBuf.ProtoEnum]
        DMSLobby,

        [ProtoBuf.ProtoEnum]
        WeeklyChallengeLobby,

        [ProtoBuf.ProtoEnum]
        WeeklyChallengeMenuButton,

        [ProtoBuf.ProtoEnum]
        TreeClimbLobby,

        [ProtoBuf.ProtoEnum]
        PvpWagering,

        [ProtoBuf.ProtoEnum]
        TreeClimbLobbyV2,

        [ProtoBuf.ProtoEnum]
        Maze,

        [ProtoBuf.ProtoEnum]
        ScratchersV2MainMenu,

        [ProtoBuf.ProtoEnum]
        ScratchersV2,

        [ProtoBuf.ProtoEnum]
        MazeShards,
        /// <summary>
        /// From here on no member carries ProtoEnum, but the count simply continues. MazeShards is
        /// 28, so DMSMenu is 29 and WeeklyChallengeVisited ends the run at 44.
        /// </summary>
        DMSMenu,
        DMSTower,
        DiceDuelsDisplayed,
        EnteredFastPlayGameBoard,
        EnteredTournamentGameBoard,
        /// <summary>
        /// GameBoard takes 34, and the alias at the end of the enum reuses that number.
        /// </summary>
        GameBoard,
        OpenAwardsMenu,
        OpenDiceCollection,
        OpenFramesCollection,
        RevampMainMenu,
        ShowMainMenu,
        ShowingArenas,
        Tournament,
        ViewWeeklyChallenge,
        WeeklyChallenge,
        WeeklyChallengeVisited,
        /// <summary>
        /// Gameboard differs from GameBoard only by case and shares its value 34. Converting 34
        /// back to a name may yield either spelling.
        /// </summary>
        Gameboard = GameBoard
    }
}
