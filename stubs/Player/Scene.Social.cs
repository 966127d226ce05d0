// Stands in for the Unity player's scenes: the screens of buddies, blocking, gifts and leaderboards.
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using RentaFen;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        // Docked: Settings' block list with its add screen, the block and unblock dialogs, the gifts screen and the XP
        // leaderboard. The stats screen holds the XP level panel and the Google Play achievements cell.
        private static void SocialScreens()
        {
            Screen<BlockListViewModel>(false, list => MixedCells(list, "BlockedUsers", typeof(BlockedUserViewModel), typeof(RematchBuddyHeaderViewModel)));
            Screen<AddBlockedBuddyViewModel>(false, add => Input(add, "BuddyName"));
            Screen<BlockUserDialogViewModel>(false);
            Screen<UnblockUserDialogViewModel>(false);
            // The gifts screen slides in and out, so that the Facebook prompt it raises once it is in comes after its
            // segue has ended.
            Screen<AidViewModel>(false, aid => aid.gameObject.AddComponent<SlideSegue>());
            Screen<StatsLeaderboardViewModel>(false, board =>
            {
                Child<SubMenuHeaderViewModel>(board);
                Cells<StatsLeaderboardCellViewModel>(board, "GlobalEntries");
                Cells<StatsLeaderboardCellViewModel>(board, "NearbyEntries");
                Cells<StatsLeaderboardCellViewModel>(board, "BuddiesEntries");
            });
            var stats = CommonServiceFactory.GetService<Views>().StatsView;
            Child<StatsXPLevelViewModel>(stats);
            Child<GoogleAchievementsCellViewModel>(stats);
        }

        // The buddies page of the application root.
        private static void BuddiesPage(ApplicationRootContentViewModel page)
        {
            Child<BuddiesViewModel>(page, buddies =>
            {
                Dialogs(buddies, "_onboardingBuddiesListView");
                Input(buddies, "SearchTerm");
                Cells<BuddyCellViewModel>(buddies, "BuddiesList");
            });
        }
    }
}
