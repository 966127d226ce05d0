using Xunit;

namespace Dice.Tests
{
    public class StartTests
    {
        // A new guest keeps the suggested name and reaches the main menu with nothing thrown; DiceUXV5, named on the
        // server's command line, is on in the game: the application root is in the main menu, and the Lucky Dice
        // manager that it gates is made and asks for its challenges. Google sign-in is offered and comes back
        // cancelled; Settings shows the user's name; an unknown command is reported and the player goes on.
        [Fact]
        public void NewGuestReachesTheMainMenuWithTheServersFeaturesOn()
        {
            using (var harness = new Harness("DiceUXV5"))
            {
                var player = harness.Guest();
                var menu = player.Look();
                Assert.Contains("== ApplicationRootViewModel", menu);
                Assert.Contains("/boss-challenges", harness.ServerLog);
                Assert.Contains("GoogleAuthManager: Cancelled", player.Log);

                player.Tap("HeaderViewModel", "ShowSettings");
                player.Until(() => player.Look().StartsWith("== SettingsViewModel"), "Settings");
                Assert.Contains("UsernameInputField = Player1", player.Look());

                player.Until("Unknown command: nosuchcommand", "nosuchcommand 1");
                Assert.DoesNotContain("Exception", player.Log);
            }
        }
    }
}
