using System;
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

    // Jobs 52-54 as the README runs them.
    public class WeeklyTests : IClassFixture<WeeklyFixture>
    {
        private readonly Harness _harness;
        private readonly Player _alice;
        private readonly Player _bob;

        public WeeklyTests(WeeklyFixture fixture)
        {
            _harness = fixture.Harness;
            _alice = fixture.Alice;
            _bob = fixture.Bob;
        }

        // The deep link opens the lobby with the catalog's milestones and goal under the player's score; the score
        // commands move the player up, a negative score is refused, and the reward events show the reward dialog.
        [Fact]
        public void WeeklyChallengeLobbyShowsMilestonesGoalAndScore()
        {
            _alice.Send("deeplink dice://game/weeklychallenge");
            var lobby = See(_alice, null, "IsMegaBox = True");
            Assert.Contains("EndGoalScore = 300 pts", lobby);
            Assert.Contains("Type=Milestone, IsRainbow=False, CellRank=0, Index=0, Score=450", lobby);
            _alice.Send("wcOpenLobbyAtScore 350");
            lobby = See(_alice, "WeeklyChallengeLobbyViewModel", "PlayerScore = 350 pts");
            Assert.Contains("GoalMet = True", lobby);
            _alice.Send("wcSetScore -5");
            Assert.Contains("PlayerScore = 350 pts", See(_alice, "WeeklyChallengeLobbyViewModel", "== WeeklyChallengeLobbyViewModel"));
            _alice.Send("wcMegaRewardReceivedEvent");
            See(_alice, null, "PrizeTitle = YOU'VE UNLOCKED A MEGA BOX!");
            _alice.Tap("WeeklyChallengeProgressRewardViewModel", "HidePopup");
            _alice.Tap("WeeklyChallengeLobbyViewModel", "NavigateBack");
        }

        // The wagering lobby lists the catalog's tiers; a tier's buddy list holds the other player, whose game the
        // dialog offers; accepting it asks the server for the game.
        [Fact]
        public void WageringOffersTheTierAgainstTheChosenBuddy()
        {
            _bob.Tap("PVPWageringMenuButtonViewModel", "OnPVPWageringButtonClick");
            Assert.Contains("TierName = Gold", See(_bob, "WageringLobbyViewModel", "Wager = 20"));
            _bob.Tap("TierCardViewModel:Silver", "OnSelectOpponentButtonClick");
            var alice = "Player1";
            See(_bob, "SelectBuddyPVPWageringViewModel", "BuddyName = " + alice);
            _bob.Tap("SelectBuddyPVPWageringCellViewModel", "SelectBuddy");
            See(_bob, null, "ChallengeDetails = Do you want to start a Game with " + alice);
            _bob.Tap("PVPWageringDialogViewModel", "OnOK");
            _bob.Until(() => _harness.ServerLog.Contains("POST /games/pvp-wagering"), "the wagering game asked for");
        }

        // The gifting panel of a duplicate die lists the suggested players; choosing one names them on the panel, and
        // starting the game asks the server for it.
        [Fact]
        public void GiftingGameOffersTheDuplicateToTheChosenBuddy()
        {
            _bob.Send("loadgiftduplicatepanel VanityDice.Flame");
            See(_bob, null, "GiftDuplicateCommodityKey = VanityDice.Flame");
            _bob.Tap("RecurringChallengeGiftDuplicateViewModel", "CallSelectFriend");
            var alice = "Player1";
            See(_bob, "SelectBuddyGiftDuplicateViewModel", "BuddyName = " + alice);
            _bob.Tap("SelectGiftDuplicateBuddyCellChallengeViewModel", "SelectBuddy");
            See(_bob, null, "SelectedFriendDisplayName = " + alice.ToUpper());
            _bob.Tap("RecurringChallengeGiftDuplicateViewModel", "StartGiftGame");
            _bob.Until(() => _harness.ServerLog.Contains("POST /games/gifting-game"), "the gifting game asked for");
        }

        // What the view shows once it shows the text.
        private static string See(Player player, string view, string text)
        {
            string seen = null;
            player.Until(() => (seen = player.Look(view)).Contains(text), text);
            return seen;
        }
    }
}
