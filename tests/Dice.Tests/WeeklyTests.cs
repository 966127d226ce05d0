using System;
using System.Text.RegularExpressions;
using TorneVik.Common;
using TorneVik.Common.RecurringChallenges;
using Xunit;

namespace Dice.Tests
{
    // One server with the weekly challenge, gifting game and wagering rolled out, and two guests past onboarding: Alice
    // (the server's Player1) and Bob (Player2).
    public sealed class WeeklyFixture : IDisposable
    {
        public readonly Harness Harness = new Harness("DiceUXV5", "RecurringChallenges", "PvPWagering");
        public readonly Player Alice;
        public readonly Player Bob;

        public WeeklyFixture()
        {
            Alice = Harness.Guest();
            Bob = Harness.Guest();
            Alice.Send("completeOnboarding");
            Bob.Send("completeOnboarding");
        }

        public void Dispose()
        {
            Harness.Dispose();
        }
    }

    // Jobs 52-54 as the README runs them: each ends on the main menu.
    public class WeeklyTests : IClassFixture<WeeklyFixture>
    {
        private const string Board = "PVPGameboardSingleScreenViewModel";
        private readonly Harness _harness;
        private readonly Player _alice;
        private readonly Player _bob;

        public WeeklyTests(WeeklyFixture fixture)
        {
            _harness = fixture.Harness;
            _alice = fixture.Alice;
            _bob = fixture.Bob;
        }

        // The deep link opens the lobby with the catalog's milestones and goal under the player's score, and its
        // information, in French as in English; the score commands move the player up, a negative score is refused, the
        // reward events show the reward dialog. A finished game's points reach the goal, which gives its dice.
        [Fact]
        public void WeeklyChallengeShowsMilestonesGoalAndPointsOfFinishedGames()
        {
            // A new player's first visit brings the lesson over the lobby; closing it, once it is in, leaves the lobby.
            foreach (var player in new[] { _alice, _bob })
            {
                player.Send("deeplink dice://game/weeklychallenge");
                Assert.Contains("== FtueMenuViewModel", See(player, null, "TransitionComplete = True"));
                player.Tap("FtueMenuViewModel", "CloseFtue");
                See(player, null, "== WeeklyChallengeLobbyViewModel");
                SocialTests.Home(player);
            }
            Language(_alice, "SetFrenchLocale");
            _alice.Send("deeplink dice://game/weeklychallenge");
            Assert.Contains("EndGoalScore = 300 pts", See(_alice, null, "IsMegaBox = True"));
            _alice.Tap("WeeklyChallengeLobbyViewModel", "ShowWeeklyChallengeInfos");
            Assert.Matches(@"WeeklyScoreProgressFormatted = \d+/300 pts", See(_alice, null, "Dicename = Ocean Dice"));
            _alice.Until(() => _harness.ServerLog.Contains("GET /content-packages/VanityDice.Ocean -> ok"), "the Ocean dice's package");
            _alice.Tap("WeeklyChallengeInfosViewModel", "HidePopup");
            _alice.Send("wcOpenLobbyAtScore 350");
            Assert.Contains("GoalMet = True", See(_alice, "WeeklyChallengeLobbyViewModel", "PlayerScore = 350 pts"));
            _alice.Send("wcSetScore -5");
            _alice.Send("wcMegaRewardReceivedEvent");
            See(_alice, null, "PrizeTitle = YOU'VE UNLOCKED A MEGA BOX!");
            Assert.Contains("PlayerScore = 350 pts", See(_alice, "WeeklyChallengeLobbyViewModel", "== WeeklyChallengeLobbyViewModel"));
            _alice.Tap("WeeklyChallengeProgressRewardViewModel", "HidePopup");
            _alice.Tap("WeeklyChallengeLobbyViewModel", "NavigateBack");
            Language(_alice, "SetEnglishLocale");
            Assert.DoesNotContain("WeeklyChallengeManager.cs", _alice.Errors);

            _bob.Send("deeplink dice://game/random/start");
            Autoplay(_bob, "AutoplayPvp 310 320 10 20");
            _bob.Tap(Board, "NavigateBack");
            SocialTests.MainMenu(_bob);
            _bob.Send("deeplink dice://game/weeklychallenge");
            See(_bob, "WeeklyChallengeLobbyViewModel", "GoalMet = True");
            Holds(_bob, "VanityDice.Ocean", n => n == 1, "the goal's Ocean dice");
            _bob.Tap("WeeklyChallengeLobbyViewModel", "NavigateBack");

            // A Dice Masters game's points count too, as the game counts its turns (Anna is named so that the buddy
            // lists, sorted by name from the end, keep Player1 first).
            var key = _harness.Call<UserLoginResponse>("POST", "users", new UserCreateRequest { Name = "Anna" }, null).Data.SecretKey;
            _harness.Call<object>("GET", "me/towers/101", null, key);
            _harness.Call<object>("POST", "me/towers/101/autoplay?win=true", null, key);
            Assert.True(_harness.Call<RecurringChallengesResponse>("GET", "me/challenges", null, key).Data.Challenges[0].CurrentScore > 0);
        }

        // Bob gives his second Flame die to Alice: he picks her, starts the gifting game and plays the first turn;
        // she accepts it, plays it out and gets the mystery die, he the bonus box. Bob, who no longer holds two, can't
        // give it again. Closing the panel and forfeiting a gifting game each raise the forfeit alert, and the one who
        // forfeits loses his own prize.
        [Fact]
        public void GiftingGameMovesTheDuplicateDieToTheChosenBuddy()
        {
            _bob.Send("credit VanityDice.Flame 2");
            _bob.Send("loadgiftduplicatepanel VanityDice.Flame");
            _bob.Tap("RecurringChallengeGiftDuplicateViewModel", "CallSelectFriend");
            See(_bob, "SelectBuddyGiftDuplicateViewModel", "BuddyName = Player1");
            _bob.Tap("SelectGiftDuplicateBuddyCellChallengeViewModel", "SelectBuddy");
            See(_bob, null, "SelectedFriendDisplayName = PLAYER1");
            _bob.Until(() => _harness.ServerLog.Contains("GET /content-packages/VanityDice.Flame -> ok"), "the Flame dice's package");
            Assert.DoesNotContain("at GiftDuplicateManager", _bob.Errors);
            _bob.Tap("RecurringChallengeGiftDuplicateViewModel", "StartGiftGame");
            FirstGiftTurn();

            _alice.Send("pause");
            _alice.Send("resume");
            _alice.Tap("GameCellViewModel:Sent", "OpenGame");
            See(_alice, "RecurringChallengeGiftingGameChallengeRequestViewModel", "SubTitle = Player2 sent you Mistery Dice!");
            _alice.Tap("RecurringChallengeGiftingGameChallengeRequestViewModel", "Accept");
            Autoplay(_alice, "AutoplayGG 100 120 50 60");
            See(_alice, "RecurringChallengeMysteryDiceSequenceViewModel", "== RecurringChallengeMysteryDiceSequenceViewModel");
            Holds(_alice, "VanityDice.Flame", n => n == 1, "the Flame die given");

            _bob.Send("downloadgame");
            See(_bob, "RecurringChallengeGiftCompleteViewModel", "Subtitle = You've received a Bonus Box for your generosity!");
            Holds(_bob, "VanityDice.Flame", n => n == 1, "one Flame die left");
            _bob.Tap("RecurringChallengeGiftCompleteViewModel", "Close");
            _bob.Tap(Board, "NavigateBack");
            _alice.Tap(Board, "NavigateBack");

            StartGift();
            Alert(_bob, "Message = The game could not be opened.");
            // The console's own command outlives the panel's command of the same name.
            _bob.Send("startgiftgame 1 Flame");
            Alert(_bob, "Message = The game could not be opened.");

            _bob.Send("credit VanityDice.Flame 1");
            _bob.Send("loadgiftduplicatepanel VanityDice.Flame");
            _bob.Tap("RecurringChallengeGiftDuplicateViewModel", "Close");
            _bob.Tap("RecurringChallengeGiftForfeitAlertViewModel", "Accept");
            See(_bob, "RecurringChallengeGiftDuplicateViewModel", "Nothing shown");
            StartGift();
            var stars = Owned(_bob, "Stars");
            _bob.Tap(Board, "ForfeitButton");
            _bob.Tap("RecurringChallengeGiftForfeitAlertViewModel", "Accept");
            See(_bob, Board, "Status=Resigned");
            _bob.Tap(Board, "NavigateBack");
            // The one who forfeits gets no prize of his own: Bob no bonus box, Alice no die; the other's prize stands.
            Holds(_bob, "VanityDice.Flame", n => n == 1, "the Flame die given on Bob's forfeit");
            Assert.Equal(stars, Owned(_bob, "Stars"));

            _bob.Send("credit VanityDice.Flame 1");
            StartGift();
            FirstGiftTurn();
            _alice.Send("pause");
            _alice.Send("resume");
            See(_alice, "GameCellViewModel", "IsRecipientGiftGameNotStarted = True");
            _alice.Tap("GameCellViewModel", "OpenGame");
            _alice.Tap("RecurringChallengeGiftingGameChallengeRequestViewModel", "Accept");
            _alice.Tap(Board, "ForfeitButton");
            _alice.Tap("RecurringChallengeGiftForfeitAlertViewModel", "Accept");
            See(_alice, Board, "Status=Resigned");
            _bob.Send("downloadgame");
            Holds(_bob, "Stars", n => n >= stars + 20, "the bonus box on Alice's forfeit");
            Assert.Equal(2, Owned(_bob, "VanityDice.Flame"));
            _bob.Tap(Board, "NavigateBack");
            _alice.Tap(Board, "NavigateBack");
        }

        // Bob bets the Silver tier's 20 bonus rolls on a game with Alice, who holds as many: his stake is taken, and he
        // loses the game, which pays him nothing; the wagering button shows the game completed. A tier above what he
        // holds is refused.
        [Fact]
        public void WageringTakesTheStakeOfTheTierChosen()
        {
            var rolls = Owned(_bob, "BonusRoll") + 30;
            _alice.Send("credit BonusRoll 30");
            _bob.Send("credit BonusRoll 30");
            Holds(_bob, "BonusRoll", n => n == rolls, "the bonus rolls credited");
            _bob.Tap("PVPWageringMenuButtonViewModel", "OnPVPWageringButtonClick");
            Assert.Contains("TierName = Gold", See(_bob, "WageringLobbyViewModel", "Wager = 20"));
            _bob.Tap("TierCardViewModel:Silver", "OnSelectOpponentButtonClick");
            See(_bob, "SelectBuddyPVPWageringViewModel", "BuddyName = Player1");
            _bob.Tap("SelectBuddyPVPWageringCellViewModel", "SelectBuddy");
            See(_bob, null, "ChallengeDetails = Do you want to start a Game with Player1?.");
            _bob.Tap("PVPWageringDialogViewModel", "OnOK");
            Autoplay(_bob, "AutoplayPvp 10 20 100 120");
            Holds(_bob, "BonusRoll", n => n == rolls - 20, "the stake taken");
            _bob.Tap(Board, "NavigateBack");
            See(_bob, "PVPWageringMenuButtonViewModel", "PVPWageringChallengeCompleted = True");

            _bob.Tap("PVPWageringMenuButtonViewModel", "OnPVPWageringButtonClick");
            _bob.Tap("TierCardViewModel:Gold", "OnSelectOpponentButtonClick");
            _bob.Tap("SelectBuddyPVPWageringCellViewModel", "SelectBuddy");
            _bob.Tap("PVPWageringDialogViewModel", "OnOK");
            _bob.Until(() => _harness.ServerLog.Contains("POST /games/pvp-wagering -> Error 6001"), "the Gold tier refused");
        }

        // The language picked in Settings, from the main menu, and back there.
        private static void Language(Player player, string locale)
        {
            SocialTests.MainMenu(player);
            player.Tap("HeaderViewModel", "ShowSettings");
            player.Tap("SettingsViewModel", locale);
            SocialTests.Home(player);
        }

        // Plays the game shown on the board out, and shows its end on the board.
        private static void Autoplay(Player player, string command)
        {
            See(player, null, "== " + Board);
            player.Send(command);
            player.Until("Game completed!");
            player.Send("downloadgame");
            See(player, Board, "IsGameOver = True");
        }

        // What the view shows (the screen on top when none is named) once it shows the text.
        private static string See(Player player, string view, string text)
        {
            string seen = null;
            player.Until(() =>
            {
                seen = Printed(player, "look" + (view == null ? "" : " " + view));
                return seen.Contains(text);
            }, text);
            return seen;
        }

        // Waits for the alert, dismissing those shown before it (other areas' errors), and dismisses it.
        private static void Alert(Player player, string text)
        {
            player.Until(() =>
            {
                var alert = Printed(player, "look AlertViewModel");
                if (alert.Contains("== AlertViewModel") && !alert.Contains(text))
                {
                    player.Tap("AlertViewModel", "Dismiss");
                }
                return alert.Contains(text);
            }, text);
            player.Tap("AlertViewModel", "Dismiss");
        }

        // What the console line prints.
        private static string Printed(Player player, string line)
        {
            var start = player.Log.Length;
            player.Send(line);
            player.Send("look NothingMore");
            player.Until("Nothing shown: no NothingMore");
            return player.Log.Substring(start);
        }

        // Bob opens the panel of his duplicate Flame die and asks to start a gifting game with the buddy he picks.
        private void StartGift()
        {
            _bob.Send("loadgiftduplicatepanel VanityDice.Flame");
            _bob.Tap("RecurringChallengeGiftDuplicateViewModel", "CallSelectFriend");
            _bob.Tap("SelectGiftDuplicateBuddyCellChallengeViewModel", "SelectBuddy");
            _bob.Tap("RecurringChallengeGiftDuplicateViewModel", "StartGiftGame");
        }

        // Bob's gifting game has started: he plays its first turn, and the server takes it.
        private void FirstGiftTurn()
        {
            See(_bob, null, "IsGiftingGame=True");
            var turns = Regex.Matches(_harness.ServerLog, "POST /games/turn").Count;
            _bob.Tap(Board, "Roll");
            _bob.Tap("GameBoardCellViewModel:(Chance)", "PlayDice");
            See(_bob, Board, "CanSubmit = True");
            _bob.Tap(Board, "SubmitTurn");
            _bob.Until(() => Regex.Matches(_harness.ServerLog, "POST /games/turn").Count > turns, "the gift's first turn");
        }

        // How many of the commodity the player holds, as the server last told the game.
        private static int Owned(Player player, string key)
        {
            var match = Regex.Match(Printed(player, "inventory"), "^" + Regex.Escape(key) + ": (\\d+)", RegexOptions.Multiline);
            return match.Success ? int.Parse(match.Groups[1].Value) : 0;
        }

        // Waits until the player holds what is expected, the game refreshing its inventory as it comes back to the
        // foreground.
        private static void Holds(Player player, string key, Func<int, bool> expected, string what)
        {
            player.Until(() =>
            {
                player.Send("pause");
                player.Send("resume");
                return expected(Owned(player, key));
            }, what);
        }
    }
}
