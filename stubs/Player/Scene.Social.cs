// Stands in for the Unity player's scenes: the screens of buddies, blocking, gifts and leaderboards (jobs 35-39).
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
        // Docked: the buddy list that the turns module and the new-game overlay push (Views.RematchBuddies); Settings'
        // block list with its add screen, the block and unblock dialogs, the gifts screen and the XP leaderboard. The XP
        // level panel, with the Google Play achievements cell, is on the stats screen.
        private static void SocialScreens()
        {
            Screen<BuddiesViewModel>(false, buddies =>
            {
                Serialize(buddies, "_isIsolated", true);
                BuddyList(buddies);
            });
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
            var stats = _canvas.GetComponentsInChildren<StatsHeaderViewModel>(true).FirstOrDefault() ?? Screen<StatsHeaderViewModel>(false, header =>
            {
                Child<SubMenuHeaderViewModel>(header);
                Child<PlayerStatsViewModel>(header);
                Child<PVPStatsViewModel>(header);
            });
            Child<StatsXPLevelViewModel>(stats);
            Child<GoogleAchievementsCellViewModel>(stats);
        }

        // The buddies page of the application root.
        private static void BuddiesPage(ApplicationRootContentViewModel page)
        {
            Child<BuddiesViewModel>(page, buddies =>
            {
                Dialogs(buddies, "_onboardingBuddiesListView");
                BuddyList(buddies);
            });
        }

        // The search field and the buddies' cells of a buddy list.
        private static void BuddyList(BuddiesViewModel buddies)
        {
            Input(buddies, "SearchTerm");
            Cells<BuddyCellViewModel>(buddies, "BuddiesList");
        }

        // A list of several kinds of item: a MixedCollectionBinding whose cells are picked by the item's type, among the
        // types that each cell's view model takes.
        private static void MixedCells(Component parent, string property, params Type[] cells)
        {
            var binding = Child<MixedCollectionBinding>(parent, property, false);
            binding.propertyName = property;
            binding.allowableItems = cells.Select(cell => Template(cell.Name, cell)).ToArray();
            binding.gameObject.SetActive(true);
        }
    }
}
