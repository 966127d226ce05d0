// Stands in for the Unity player's scenes: the screens of tournaments and Fast Play.
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Themes;
using RentaFen;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        // The tournament lobby (it registers itself when it loads) with its lists: the tournaments and Fast Play tiers to
        // enter, the player's pending and completed ones this season, and its prizes, where ClaimPrize scrolls to. The
        // tournament's details, standings, confirm dialog and leaderboard; Fast Play's details, confirm dialog and room
        // leaderboard, each on the Views field the code reads (the screens assign their own when they load). The
        // season leaderboard and Fast Play standings are scenes of their own, loaded by name. The stats screen holds
        // the season summary.
        private static void ArenasScreens()
        {
            var views = CommonServiceFactory.GetService<Views>();
            Screen<TournamentLobbyViewModel>(false, lobby =>
            {
                Slides(lobby);
                Child<SubMenuHeaderViewModel>(lobby);
                Cells<MarqueeViewModel>(lobby, "Marquees");
                Cells<TournamentCellViewModel>(lobby, "Tournaments");
                Cells<FastPlayCellViewModel>(lobby, "FastPlay");
                Cells<SeasonsTournamentPendingTournamentCellViewModel>(lobby, "EnteredTournaments");
                Cells<SeasonsTournamentPendingFastPlayCellViewModel>(lobby, "EnteredFastPlays");
                Serialize(lobby, "_rewardsSection", Child<ScrollToMeOnCall>(lobby, "RewardsSection"));
                Cells<RewardCellViewModel>(lobby, "Rewards");
                Cells<SeasonsTournamentCompletedViewModel>(lobby, "CompletedTournaments");
                Cells<SeasonsTournamentCompletedFastPlayViewModel>(lobby, "CompletedFastPlays");
            });
            Screen<TournamentViewModel>(false, details =>
            {
                Slides(details);
                Child<SubMenuHeaderViewModel>(details);
                Cells<TournamentDetailCellViewModel>(details, "TournamentCells");
            });
            Screen<StandingsViewModel>(false, Slides);
            Screen<TournamentConfirmViewModel>(false);
            views.TournamentLeaderboardView = Screen<TournamentLeaderboardViewModel>(false, board =>
            {
                Slides(board);
                Child<SubMenuHeaderViewModel>(board);
                Cells<TournamentLeaderboardCellViewModel>(board, "LeaderboardEntries");
                Cells<TournamentLeaderboardInviteCellViewModel>(board, "InviteEntries");
            });
            SceneOf<SeasonsLeaderboardViewModel>(board =>
            {
                Slides(board);
                Child<SubMenuHeaderViewModel>(board);
                Cells<SeasonsTournamentLeaderboardCellViewModel>(board, "LeaderboardEntries");
                Cells<SeasonsLeaderboardPrizesCellViewModel>(board, "Prizes");
            });
            Screen<FastPlayDetailsViewModel>(false, details =>
            {
                Slides(details);
                Child<SubMenuHeaderViewModel>(details);
                Cells<FastPlayDetailCellsViewModel>(details, "RewardCells");
            });
            Screen<FastPlayConfirmViewModel>(false);
            SceneOf<FastPlayStandingsViewModel>(standings =>
            {
                Slides(standings);
                Child<SubMenuHeaderViewModel>(standings);
            });
            Screen<FastPlayLeaderboardViewModel>(false, board =>
            {
                Slides(board);
                Child<SubMenuHeaderViewModel>(board);
                Cells<FastPlayLeaderboardCellViewModel>(board, "LeaderboardEntries");
                Cells<FastPlayLeaderboardCellViewModel>(board, "NearbyEntries");
            });
            var stats = _canvas.GetComponentsInChildren<StatsHeaderViewModel>(true).FirstOrDefault() ?? Screen<StatsHeaderViewModel>(false, header =>
            {
                Child<SubMenuHeaderViewModel>(header);
                Child<PlayerStatsViewModel>(header);
                Child<PVPStatsViewModel>(header);
            });
            Child<StatsSeasonsTournamentViewModel>(stats);
        }

        // The single-screen tournament gameboard, which GameboardsLoader loads by name as it starts: a cell for each
        // category in their order, named by it, and the device player's dice.
        private static void ArenasScenes()
        {
            SceneOf<TournamentGameBoardSingleScreenViewModel>(BoardCells);
        }

        // A screen that slides in and out.
        private static void Slides(ViewModel screen)
        {
            // Its time is the scene's, shorter than the second that a board waits before it opens its chat on top.
            screen.gameObject.AddComponent<SlideSegue>().segueTime = 0.3f;
        }

        // The arenas page of the application root.
        private static void ArenasPage(ApplicationRootContentViewModel page)
        {
            Child<ArenasViewModel>(page, arenas => Dialogs(arenas, "_onboardingArenasView"));
        }
    }
}
