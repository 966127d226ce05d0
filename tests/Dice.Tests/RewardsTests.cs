using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using TorneVik.Common;
using Xunit;

namespace Dice.Tests
{
    // One server with DiceUXV5 and five guests: first, alone, the one for the inbox (it restarts, and the suggested
    // players it saved are none, as for the first account on a server), then, side by side, one for the events,
    // community event and help, one for the goals and onboarding, and two that stay on game boards.
    public sealed class RewardsPlayers : IDisposable
    {
        public readonly Harness Harness = new Harness("DiceUXV5");
        public readonly Player Inbox;
        public readonly Player Events;
        public readonly Player Goals;
        public readonly Player Board;
        public readonly Player Rival;

        public RewardsPlayers()
        {
            var players = Enumerable.Range(0, 5).Select(i => Harness.Start()).ToArray();
            Action<Player> login = player =>
            {
                player.SkipTutorial();
                player.Tap("LoginViewModel", "LoginAsGuest");
                // Keeping the suggested name works once the guest account is made.
                RewardsTests.Reach(player, "LoginViewModel", "UpdateUsername", "ApplicationRootViewModel");
            };
            login(players[0]);
            players[0].Until(() => Harness.ServerLog.Contains("GET /suggested-users -> ok"), "the suggested players");
            Task.WaitAll(players.Skip(1).Select(player => Task.Run(() => login(player))).ToArray());
            Inbox = players[0];
            Events = players[1];
            Goals = players[2];
            Board = players[3];
            Rival = players[4];
        }

        public void Dispose()
        {
            Harness.Dispose();
        }
    }

    public class RewardsTests : IClassFixture<RewardsPlayers>
    {
        private readonly RewardsPlayers _players;

        public RewardsTests(RewardsPlayers players)
        {
            _players = players;
        }

        // What the display shows of the top screen or the view named, or nothing while it isn't shown.
        private static string See(Player player, string view = null)
        {
            var from = player.Log.Length;
            player.Send("look" + (view == null ? "" : " " + view));
            string seen = null;
            player.Until(() => (seen = player.Log.Substring(from)).Contains("== ") || seen.Contains("Nothing shown"), "look");
            Thread.Sleep(300);
            seen = player.Log.Substring(from);
            var at = seen.IndexOf("== ", StringComparison.Ordinal);
            var none = seen.IndexOf("Nothing shown", StringComparison.Ordinal);
            return at < 0 || (none >= 0 && none < at) ? "" : seen.Substring(at);
        }

        // Taps the view's button until the screen on top is the one named (a tap during a segue does nothing), and
        // gives what it shows.
        internal static string Reach(Player player, string view, string command, string top)
        {
            string shown = null;
            player.Until(() =>
            {
                if ((shown = See(player)).StartsWith("== " + top))
                {
                    return true;
                }
                if (view != null)
                {
                    player.Send("tap " + view + " " + command);
                    Thread.Sleep(1000);
                }
                return false;
            }, top, 60);
            return shown;
        }

        // Waits until the view named shows the text, and gives what it shows.
        private static string Shows(Player player, string view, string text)
        {
            string shown = null;
            player.Until(() => (shown = See(player, view)).Contains(text), view + " showing " + text, 60);
            return shown;
        }

        // The application root's page, opened again while a slide in progress keeps it from opening.
        private static void Page(Player player, string page)
        {
            Shows(player, "ApplicationRootViewModel", "ActivePage");
            player.Until(() =>
            {
                if (See(player, "ApplicationRootViewModel").Contains("ActivePage = " + page))
                {
                    return true;
                }
                player.Send("tap ApplicationRootViewModel Open" + page);
                return false;
            }, "the " + page + " page", 60);
        }

        // The events lobby, the arenas page (which onboarding keeps shut), past the lesson that comes up over it on the
        // first visit once its slide is over.
        private static string Lobby(Player player)
        {
            string shown = null;
            player.Send("completeOnboarding");
            player.Until(() =>
            {
                if ((shown = See(player)).StartsWith("== ApplicationRootViewModel\n  ActivePage = Arenas"))
                {
                    Thread.Sleep(2000);
                    return See(player).StartsWith("== ApplicationRootViewModel") && (shown = See(player, "EventsRewardsViewmodel")) != "";
                }
                if (!shown.StartsWith("== FtueMenuViewModel"))
                {
                    player.Send("tap ApplicationRootViewModel OpenArenas");
                }
                else if (shown.Contains("TransitionComplete = True"))
                {
                    // A lesson closed while it is still coming in stays open.
                    player.Send("tap FtueMenuViewModel CloseFtue");
                }
                Thread.Sleep(1000);
                return false;
            }, "the events lobby", 60);
            return shown;
        }

        // Back to the main menu, each screen closed the way it closes.
        private static void Home(Player player)
        {
            var backs = new[]
            {
                System.Tuple.Create("DiceEventDetailsViewModel", "OnPressBack"), System.Tuple.Create("CommunityEventViewModel", "ClickBackButton"),
                System.Tuple.Create("CommunityEventHelpScreenViewModel", "HidePopup"), System.Tuple.Create("FtueMenuViewModel", "CloseFtue"),
                System.Tuple.Create("LevelUpOverlayViewModel", "Continue")
            };
            player.Until(() =>
            {
                var shown = See(player);
                if (shown.StartsWith("== ApplicationRootViewModel"))
                {
                    return true;
                }
                var back = backs.FirstOrDefault(b => shown.StartsWith("== " + b.Item1 + "\n"));
                player.Send(back == null ? "tap SubMenuHeaderViewModel NavigateBack" : "tap " + back.Item1 + " " + back.Item2);
                Thread.Sleep(1000);
                return false;
            }, "the main menu", 60);
        }

        // Job 55: a completed daily goal puts its reward in the inbox; the inbox claims it once into the inventory. After a
        // restart the header counts the waiting reward, the inbox's deep link opens it (deep links wait for the suggested
        // players, which the restart asks for as it saved none), and the events lobby's reward list, read when it is
        // first shown, still holds it after the inbox has claimed it: claiming it there again is refused and credits
        // nothing.
        [Fact]
        public void ARewardInTheInboxIsClaimedIntoTheInventoryOnce()
        {
            var player = _players.Inbox;
            player.Send("completeOnboarding");
            Page(player, "Goals");
            Shows(player, "GoalsViewModel", "Title=Log in today");
            player.Tap("DailyGoalCellViewModel:Log", "ClaimAward");
            Shows(player, "GoalsViewModel", "Status=Rewarded, ValidTo");
            player.Dispose();

            player = _players.Harness.Start(player.DataPath);
            Shows(player, null, "UnclaimedRewardsCount = 1");
            player.Send("deeplink dice://game/inbox");
            Reach(player, null, null, "InboxViewModel");
            Home(player);
            Assert.Contains("Title=Log in today, ItemType=Currency", Lobby(player));
            Home(player);
            Assert.Contains("HeaderTitle = Inbox (1)", Reach(player, "HeaderViewModel", "ShowInbox", "InboxViewModel"));
            player.Tap("RewardCellViewModel", "OnClickReward");
            Shows(player, null, "Rewards = [0]");
            Assert.Contains("Stars: 5", player.Until("Stars:", "inventory"));

            Home(player);
            Lobby(player);
            player.Tap("RewardCellViewModel", "OnClickReward");
            player.Until(() => Regex.IsMatch(_players.Harness.ServerLog, @"/reward-inbox/r\d+/claim -> Error 0 \(404\): There is no reward"), "the second claim refused");
            Assert.Contains("Stars: 5", player.Until("Stars:", "inventory"));
            Assert.Single(Regex.Matches(_players.Harness.ServerLog, @"/reward-inbox/r\d+/claim -> ok"));
            Home(player);
        }

        // Job 56: the lobby lists the events and marquees that are on; an event's details follow its link (the goals
        // page, in the lobby's place under them); a marquee's link opens the inbox; DeepLinkManager opens a Google Play
        // link outside the game and drops links that nothing handles.
        [Fact]
        public void EventsAndMarqueesShowWhatIsOnAndFollowTheirLinks()
        {
            var player = _players.Events;
            player.Send("completeOnboarding");
            Shows(player, "ApplicationRootViewModel", "IsGoalsNavDisabled = False");
            var lobby = Lobby(player);
            Assert.Contains("Title = Weekend Roll-Off", lobby);
            Assert.Contains("Title = Goal Rush", lobby);
            Assert.DoesNotContain("Last Week's Cup", lobby);
            Assert.Contains("Title = Your rewards are waiting", lobby);
            Assert.DoesNotContain("Coming soon", lobby);

            var details = Reach(player, "EventCellViewModel:Goal", "ClickCell", "DiceEventDetailsViewModel");
            Assert.Contains("LongDescription = Complete achievements this week for extra rewards.", details);
            Thread.Sleep(1000);
            player.Tap("DiceEventDetailsViewModel", "GoToEvent");
            Reach(player, "DiceEventDetailsViewModel", "OnPressBack", "ApplicationRootViewModel");
            Shows(player, "ApplicationRootViewModel", "ActivePage = Goals");
            Lobby(player);
            Reach(player, "MarqueeViewModel:inbox", "OnClickMarquee", "InboxViewModel");

            player.Until("Opening URL https://play.google.com/store/apps/details?id=dice", "deeplink https://play.google.com/store/apps/details?id=dice");
            player.Send("deeplink dice://game/nowhere");
            player.Send("deeplink nowhere");
            Reach(player, null, null, "InboxViewModel");
            Home(player);
        }

        // Job 57: the community event's details, its help on the first visit, and its leaderboard of every player by
        // the event's score, with the user among them: a PvP game forfeited by another player scores 10 for him and 20
        // for his opponent; the buddies' list, and the next page, past the last player, ends the list. A player started
        // again on his saved session has the event too.
        [Fact]
        public void TheCommunityEventShowsItsGoalsAndLeaderboard()
        {
            var rival = _players.Rival;
            rival.Send("nonux");
            Reach(rival, "HeaderViewModel", "ShowNewGame", "NewGameOverlayViewModel");
            Reach(rival, "NewGameOverlayViewModel", "CreateSmartMatch", "PVPGameboardSingleScreenViewModel");
            rival.Tap("PVPGameboardSingleScreenViewModel", "ForfeitButton");
            rival.Until(() =>
            {
                if (_players.Harness.ServerLog.Contains("POST /games/turn -> ok"))
                {
                    return true;
                }
                if (See(rival).Contains("== AlertViewModel"))
                {
                    rival.Send("tap AlertViewModel Accept");
                }
                return false;
            }, "the forfeit confirmed");

            var player = _players.Events;
            Lobby(player);
            Reach(player, "CommunityEventCellViewModel", "ClickCell", "CommunityEvent");
            var shown = Reach(player, "CommunityEventHelpScreenViewModel", "HidePopup", "CommunityEventViewModel");
            Assert.Contains("Name = Spring Roll", shown);
            Assert.Contains("CommunityTierTwoCurrency = 100", shown);

            Reach(player, "CommunityEventViewModel", "EnterLeaderboards", "CommunityEventLeaderboardViewModel");
            shown = Shows(player, null, "DeviceUser = {");
            Assert.Contains("Rank=1, Score=20}", shown);
            Assert.Contains(", Score=10}", shown);
            Assert.Contains("Rank=5, Score=0}", shown);
            Assert.Contains("/community-events/spring-roll/leaderboard", _players.Harness.ServerLog);
            player.Tap("CommunityEventLeaderboardViewModel", "ToggleBuddyList");
            Assert.Contains("IsGlobalList = False", See(player));
            player.Tap("CommunityEventLeaderboardViewModel", "ToggleGlobalList");
            player.Tap("CommunityEventLeaderboardViewModel", "LoadMoreGlobal");
            Assert.Contains("IsGlobalList = True", Shows(player, null, "HasMoreGlobal = False"));
            Home(player);

            var mark = _players.Harness.ServerLog.Length;
            rival.Dispose();
            rival = _players.Harness.Start(rival.DataPath);
            rival.Until(() => _players.Harness.ServerLog.Substring(mark).Contains("GET /community-events -> ok"), "the community events");
            Lobby(rival);
            Reach(rival, "CommunityEventCellViewModel", "ClickCell", "CommunityEvent");
        }

        // Job 63: a daily goal is claimed once, from its award in the awards menu, whose reward flies to the header's
        // avatar (a second claim from a fresh card is refused); the goals page's tabs and its info dialog; the awards
        // menu with its sections and the player's level; a level-up overlay, and a level that doesn't exist.
        [Fact]
        public void DailyGoalsAreClaimedOnceAndAwardsAndLevelsShow()
        {
            var player = _players.Goals;
            player.Send("completeOnboarding");
            Page(player, "Goals");
            Shows(player, "GoalsViewModel", "Title=Log in today");
            player.Tap("DailyGoalsModuleViewModel", "ShowDailyGoalsInfoDialog");
            Shows(player, "DailyGoalsDialogViewModel", "ShouldShowInfoDialog = True");
            player.Send("toggleinfodialog");
            Shows(player, "DailyGoalsDialogViewModel", "ShouldShowInfoDialog = False");
            player.Tap("GoalsViewModel", "ShowAchievements");
            Assert.Contains("ActiveTab = Achievements", See(player, "GoalsViewModel"));

            var awards = Reach(player, "HeaderViewModel", "ShowAwards", "AwardsMenuViewModel");
            Assert.Contains("MenuState = 2", awards);
            Assert.Contains("GroupName = Basic Mastery", awards);
            Assert.Contains("AchievementTitle = Collector", awards);
            player.Tap("AwardsCellViewModel:Log", "ClaimAward");
            Home(player);
            Page(player, "MainLobby");
            Page(player, "Goals");
            Shows(player, "GoalsViewModel", "Status=Rewarded, ValidTo");
            Shows(player, "DailyGoalCellViewModel:Log", "HasClaimed = False");
            player.Tap("DailyGoalCellViewModel:Log", "ClaimAward");
            player.Until(() => _players.Harness.ServerLog.Contains("POST /me/achievements/complete -> Error 0 (409)"), "the second claim refused");

            player.Send("levelUp 3");
            Assert.Contains("PlayerLevel = You reached <b>Level 3</b>", Reach(player, null, null, "LevelUpOverlayViewModel"));
            Home(player);
            player.Until("Couldn't find the level", "levelUp 9");
        }

        // Job 64: help from the header meets the device's refusal of the storage permission; the
        // community event's and the Dice Masters' help screens open and close; on a game board the info button opens the
        // help drop-down, whose guide and score combos reach the support chat stand-in, which opens nothing.
        [Fact]
        public void HelpMeetsTheRefusedPermissionAndHelpScreensOpenAndClose()
        {
            var player = _players.Events;
            player.Tap("HeaderViewModel", "ShowHelp");
            player.Until("WRITE_EXTERNAL_STORAGE permission denied");
            var refused = false;
            player.Until(() =>
            {
                var shown = See(player);
                refused |= shown.Contains("This feature is only available if you grant us required permissions!");
                if (!shown.Contains("== AlertViewModel"))
                {
                    return true;
                }
                player.Send("tap AlertViewModel Accept");
                return false;
            }, "the alerts dismissed");
            Assert.True(refused, "the permission alert");

            Lobby(player);
            Reach(player, "CommunityEventCellViewModel", "ClickCell", "CommunityEvent");
            Reach(player, "CommunityEventHelpScreenViewModel", "HidePopup", "CommunityEventViewModel");
            Reach(player, "CommunityEventViewModel", "ShowHelp", "CommunityEventHelpScreenViewModel");
            Reach(player, "CommunityEventHelpScreenViewModel", "HidePopup", "CommunityEventViewModel");
            Home(player);

            player = _players.Board;
            player.Send("deeplink dice://game/diceMaster/open?towerid=101");
            Reach(player, null, null, "DMSTowerViewModel");
            Reach(player, "DMSTowerViewModel", "ShowHelp", "DMSHelpScreenViewModel");
            Reach(player, "DMSHelpScreenViewModel", "HidePopup", "DMSTowerViewModel");
            Reach(player, "DMSTowerViewModel", "IssueChallenge", "DMSPrePostViewModel");
            Reach(player, "DMSPrePostViewModel", "PreContinue", "DMSGameBoardSingleScreenViewModel");
            player.Tap("DMSGameBoardSingleScreenViewModel", "InfoButton");
            player.Tap("HelpDropDownViewModel", "ViewHelpGuide");
            player.Until("Support chat: there is none here, so the FAQs open nothing");
            player.Tap("DMSGameBoardSingleScreenViewModel", "InfoButton");
            player.Tap("HelpDropDownViewModel", "ViewScoreCombos");
            player.Until("Support chat: there is none here, so FAQ 2074 opens nothing");
            player.Tap("DMSGameBoardSingleScreenViewModel", "InfoButton");
            player.Tap("HelpDropDownViewModel", "HideHelp");
            player.Until(() => See(player, "HelpDropDownViewModel") == "", "the drop-down closed");
        }

        // Job 65: onboarding keeps the nav bar shut until completed; its next button does nothing at the first step;
        // the goals and arenas pages' first-visit prompts are dismissed; the lesson of the arenas page (the events
        // lobby) pages back and forth and, finished, follows its link to the goals page's achievements, which show when
        // the page is next opened.
        [Fact]
        public void OnboardingAndLessonsGuideANewPlayer()
        {
            var player = _players.Goals;
            Page(player, "MainLobby");
            player.Send("startOnboarding");
            Shows(player, "MainLobbyViewModel", "OnboardingPromotionsActive = True");
            player.Tap("MainLobbyViewModel", "TapOnboardingNext");
            player.Tap("ApplicationRootViewModel", "OpenGoals");
            Assert.Contains("ActivePage = MainLobby", See(player, "ApplicationRootViewModel"));
            Assert.Contains("ShowNewGameInactiveIndicator = True", See(player, "MainLobbyViewModel"));

            player.Send("completeOnboarding");
            Shows(player, "MainLobbyViewModel", "OnboardingPromotionsActive = False");
            Page(player, "Goals");
            Assert.Contains("DialogText = Here you’ll find goals and achievements", Shows(player, "GoalsViewModel", "OnboardingOverlayActive = True"));
            player.Tap("OnboardingDialogViewModel", "TapNext");
            player.Tap("GoalsViewModel", "DismissOnboardingGoals");
            player.Tap("GoalsViewModel", "ShowGeneral");
            Assert.Contains("OnboardingOverlayActive = False", See(player, "GoalsViewModel"));

            Assert.Contains("Name = Events", Reach(player, "ApplicationRootViewModel", "OpenArenas", "FtueMenuViewModel"));
            Shows(player, null, "TransitionComplete = True");
            player.Tap("FtueMenuViewModel", "NextSlide");
            Assert.Contains("IsFinalSlide = True", See(player));
            player.Tap("FtueMenuViewModel", "PreviousSlide");
            player.Tap("FtueMenuViewModel", "PreviousSlide");
            Assert.Contains("IsFirstSlide = True", See(player));
            player.Tap("FtueMenuViewModel", "FinishFtue");
            Shows(player, "ArenasViewModel", "OnboardingOverlayActive = True");
            player.Tap("ArenasViewModel", "DismissOnboardingArenas");
            Assert.Contains("OnboardingOverlayActive = False", See(player, "ArenasViewModel"));
            Page(player, "Goals");
            Shows(player, "GoalsViewModel", "ActiveTab = Achievements");
            Assert.Contains("/ftue-lessons -> ok", _players.Harness.ServerLog);
        }
    }
    public class RewardsRulesTests
    {
        // The achievements' statuses that the game reads (reached, claimed, not yet) come through the type model as
        // they were written, inside the response that the goals and awards are built from.
        [Theory]
        [InlineData(AchievementStatus.Available)]
        [InlineData(AchievementStatus.Rewarded)]
        [InlineData(AchievementStatus.Unavailable)]
        [InlineData(AchievementStatus.Complete)]
        public void AchievementStatusesComeThroughTheTypeModel(AchievementStatus status)
        {
            var model = (ProtoBuf.Meta.TypeModel)Activator.CreateInstance("Dice.Client.Serializers", "Dice.Client.Serializers").Unwrap();
            var sent = new AchievementGetResponse();
            sent.Achievements[AchievementScope.Daily] = new Dictionary<AchievementType, List<AchievementWithProgress>>
            {
                [AchievementType.Meta] = new List<AchievementWithProgress> { new AchievementWithProgress { Id = 201, Status = status } }
            };
            var stream = new MemoryStream();
            model.Serialize(stream, Response.Success(sent));
            stream.Position = 0;

            var read = (Response<AchievementGetResponse>)model.Deserialize(stream, null, typeof(Response<AchievementGetResponse>));

            Assert.Equal(status, read.Data.Achievements[AchievementScope.Daily][AchievementType.Meta][0].Status);
        }
    }
}
