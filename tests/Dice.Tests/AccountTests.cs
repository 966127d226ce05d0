using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Dice.Tests
{
    // One server, with DiceUXV5 and presence on; a guest on the main menu; a guest sent to the background at the start,
    // brought back in the session test, which runs last, once its pause is long enough to reopen the session.
    public sealed class AccountPlayers : IDisposable
    {
        public readonly Harness Harness = new Harness("DiceUXV5", "presence");
        public readonly Player Guest;
        public readonly Player Paused;
        public readonly DateTime PausedAt;
        // A new player on the login screen.
        public readonly Lazy<Player> LoginScreen;

        public AccountPlayers()
        {
            Paused = Harness.Guest();
            Paused.Send("pause");
            Paused.Until("App paused");
            PausedAt = DateTime.UtcNow;
            Guest = Harness.Guest();
            LoginScreen = new Lazy<Player>(() =>
            {
                var player = Harness.Start();
                player.SkipTutorial();
                player.Until(() => player.Look("LoginViewModel").Contains("IsInteractable = True"), "the login screen");
                return player;
            });
        }

        public void Dispose()
        {
            Harness.Dispose();
        }
    }

    // Runs a class's tests in the order they are written.
    public sealed class WrittenOrder : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(test => test.TestMethod.Method.ToRuntimeMethod().MetadataToken);
        }
    }

    // Account, session and settings (jobs 1-13), as the README runs them.
    [TestCaseOrderer("Dice.Tests.WrittenOrder", "Dice.Tests")]
    public class AccountTests : IClassFixture<AccountPlayers>
    {
        private const string Board = "TutorialGameboardSingleScreenViewModel";

        private readonly AccountPlayers _players;
        private readonly Harness _harness;

        public AccountTests(AccountPlayers players)
        {
            _players = players;
            _harness = players.Harness;
        }

        // Job 2: the landing page plays the tutorial's scripted board to the end without the server: rolling before
        // holding the dice that the script asks for gets its hint; the end-of-game screen shows both scores, and leaving
        // it shows the login screen. The board's roll state is printed while it is up. The landing screen is tapped once
        // it is the screen on top: before it has pushed itself onto the view stack, it would push itself over the board,
        // and the end-of-game screen shows only over a board on top. The board is read once it is shown.
        [Fact]
        public void TutorialPlaysToItsEndAndShowsLogin()
        {
            var player = _harness.Start();
            player.OnTop("TutorialViewModel");
            player.Tap("TutorialViewModel", "StartTutorial");
            player.OnTop(Board);
            Shows(player, "In Dice, the goal is to score more");
            Do(player, "ProgressTutorial");
            Shows(player, "Score points by rolling combinations");
            Do(player, "ProgressTutorial");
            Shows(player, "TutorialPopupActive = True");
            Do(player, "DismissTutorialPopup", "Roll");
            Shows(player, "Tap on the blue square!");
            Play(player, "Sixes", "winning 24-0");
            Do(player, "ProgressTutorial");
            Shows(player, "Only 18! You're winning 24-18!", "DisableNext = False");
            Do(player, "ProgressTutorial");
            Shows(player, "Roll up to 3 times", "CanRoll = True");
            Rolls(player, "Tap the Fives now!");
            player.Until("RollState = RollPlay", "logrollstate");
            Do(player, "Roll");
            Shows(player, "Tap the dice to hold them between rolls.", "RollsRemaining = 2");
            Rolls(player, "RollsRemaining = 1", 0, 1);
            Rolls(player, "Play your combo on Fives", 4);
            Play(player, "Fives", "TotalOpponentScore = 48", "DisableNext = False");
            Do(player, "ProgressTutorial");
            Shows(player, "LOWER SECTION", "CanRoll = True");
            Rolls(player, "RollsRemaining = 2");
            Rolls(player, "RollsRemaining = 1", 0, 3);
            Rolls(player, "3 or 4 of a Kind scores ALL your dice!", 1);
            Play(player, "FourOfAKind", "TotalOpponentScore = 88", "RollsRemaining = 3", "CanRoll = True");
            Rolls(player, "Not far from a Large Straight");
            Rolls(player, "You rolled a 4!", 0, 1, 2);
            Rolls(player, "A Large Straight is worth 40 points!", 3);
            Play(player, "LargeStraight", "I score 50 Points", "CanRoll = True");
            Rolls(player, "RollsRemaining = 2");
            Rolls(player, "RollsRemaining = 1", 0, 1, 4);
            Rolls(player, "A 5 of a Kind is the best combo!", 3);
            Play(player, "FiveOfAKind", "TotalPlayerScore = 160", "CanRoll = True");
            // Free play: the player picks the boxes, the tutor rolls for itself.
            foreach (var box in new[] { "Chance", "Ones", "Twos", "Threes", "Fours", "ThreeOfAKind", "FullHouse" })
            {
                Rolls(player, "DevicePlayerHasRolled = True");
                Play(player, box, "CanSubmit = False", "CanRoll = True");
            }
            Shows(player, "in the last box");
            Rolls(player, "RollsRemaining = 2");
            Rolls(player, "RollsRemaining = 1", 0, 1, 2);
            Rolls(player, "You need a BONUS ROLL!", 4);
            Do(player, "Roll");
            Shows(player, "Playing an additional 5 of Kind");
            Do(player, "PlayDice SmallStraight");
            Shows(player, "CanSubmit = True");
            Do(player, "SubmitTurn");

            player.Until("== PVPGameConsequenceViewModel", "look PVPGameConsequenceViewModel");
            var end = player.Look("PVPGameConsequenceViewModel");
            Assert.Matches(@"TotalPlayerScore = [1-9]\d\d", end);
            Assert.Matches(@"TotalOpponentScore = [1-9]\d\d", end);
            player.Tap("PVPGameConsequenceViewModel", "TutorialEnd");
            player.OnTop("LoginViewModel");
        }

        // Job 3: a second start with the same persistent data is the same user, back on the main menu without logging
        // in; a start with new data is nobody, and the server knows no account for that install (GET me/sessions).
        [Fact]
        public void SecondStartWithTheSameDataLogsTheSameUserIn()
        {
            var first = _harness.Guest();
            var name = Setting(first, "UsernameInputField");
            first.Dispose();
            var accounts = Count("POST /users -> ok");

            var again = _harness.Start(first.DataPath);
            again.OnTop("ApplicationRootViewModel");
            Assert.Equal(name, Setting(again, "UsernameInputField"));
            Assert.Equal(accounts, Count("POST /users -> ok"));

            var other = _players.LoginScreen.Value;
            Assert.Contains("IsNavigationLocked = True", other.Look("LoginViewModel"));
            Assert.Contains("GET /me/sessions -> Error 2001", _harness.ServerLog);
        }

        // Job 4: a new guest gets a generated name and stays a guest.
        [Fact]
        public void GuestPlaysUnderAGeneratedName()
        {
            var settings = Settings(_players.Guest);
            Assert.Matches(@"UsernameInputField = Player\d+", settings);
            Assert.Contains("IsGuest = True", settings);
            _players.Guest.Tap("SettingsViewModel", "ExitSettings");
        }

        // Job 6: Facebook never signs anybody in here: the login screen stays as it was, logged out and usable.
        [Fact]
        public void FacebookLoginComesBackCancelled()
        {
            var player = _players.LoginScreen.Value;
            player.Tap("LoginViewModel", "LoginFacebook");
            player.Until("Facebook login cancelled");
            var login = player.Look("LoginViewModel");
            Assert.Contains("IsNavigationLocked = True", login);
            Assert.Contains("IsInteractable = True", login);
        }

        // Job 7: Google sign-in answers cancelled, from the login screen as from the headers of a logged-in guest.
        [Fact]
        public void GoogleLoginComesBackCancelled()
        {
            var player = _players.LoginScreen.Value;
            player.Tap("LoginViewModel", "ClickLoginGooglePlay");
            player.Until("GoogleAuthManager: Cancelled");
            Assert.Contains("IsInteractable = True", player.Look("LoginViewModel"));

            var guest = _players.Guest;
            guest.Tap("HeaderViewModel", "LoginGooglePlay");
            guest.Until("GoogleAuthManager: Cancelled");
            Assert.Contains("IsGuest = True", Settings(guest));
            guest.Tap("SubMenuHeaderViewModel", "LoginGooglePlay");
            guest.Until("Got no token or email from Google");
            guest.Tap("SettingsViewModel", "ExitSettings");
        }

        // Job 5: a malformed e-mail is refused on the device; with allowemailcreate an unknown e-mail signs up (POST
        // users). Another install (the one on the login screen) logs in with it: a wrong password is refused by the server, Forgot Password opens its
        // page for that e-mail, and the right password logs the same account in.
        [Fact]
        public void EmailSignsUpAndLogsIn()
        {
            var player = EmailDialog(_harness.Start());
            player.Type("LoginViewModel", "EmailAddress", "carol.example.com");
            player.Type("LoginViewModel", "Password", "secret1");
            player.Tap("LoginViewModel", "SubmitLogin");
            Alert(player, "Please enter a valid email address.");
            player.Send("allowemailcreate");
            player.Type("LoginViewModel", "EmailAddress", "carol@example.com");
            player.Tap("LoginViewModel", "SubmitLogin");
            player.OnTop("ViewModel (_usernameViewModel)");
            player.Type("LoginViewModel", "Username", "Carol");
            player.Tap("LoginViewModel", "UpdateUsername");
            player.OnTop("ApplicationRootViewModel");

            var other = EmailDialog(_players.LoginScreen.Value, false);
            other.Type("LoginViewModel", "EmailAddress", "carol@example.com");
            other.Type("LoginViewModel", "Password", "secret2");
            other.Tap("LoginViewModel", "SubmitLogin");
            Alert(other, "Please enter a valid email address and password.");
            other.Tap("LoginViewModel", "ForgotPassword");
            other.Until("Opening URL http://www.gamesite.example/forgotpassword?email=carol%40example.com");
            other.Type("LoginViewModel", "Password", "secret1");
            other.Tap("LoginViewModel", "SubmitLogin");
            other.OnTop("ApplicationRootViewModel");
            var settings = Settings(other);
            Assert.Contains("UsernameInputField = Carol", settings);
            Assert.Contains("EmailInputField = carol@example.com", settings);
        }

        // Job 8: a name too short is refused on the device, a name in use by the server; closing the dialog logs the new
        // account out, and a free name is the next new guest's.
        [Fact]
        public void NewAccountPicksAUsername()
        {
            var taken = Setting(_players.Guest, "UsernameInputField");
            _players.Guest.Tap("SettingsViewModel", "ExitSettings");
            var player = _harness.Start();
            player.SkipTutorial();
            player.Tap("LoginViewModel", "LoginAsGuest");
            player.OnTop("ViewModel (_usernameViewModel)");
            player.Type("LoginViewModel", "Username", "Dee");
            player.Tap("LoginViewModel", "UpdateUsername");
            Alert(player, "Username must be between 4 and 20 characters.");
            player.Type("LoginViewModel", "Username", taken);
            player.Tap("LoginViewModel", "UpdateUsername");
            Alert(player, "This username is already in use.");
            Assert.Contains("PUT /me/profile -> Error 3003", _harness.ServerLog);
            player.Send("tap AlertViewModel Accept");
            player.Tap("LoginViewModel", "CloseUsernameDialog");
            player.OnTop("LoginViewModel");
            Assert.Contains("IsNavigationLocked = True", player.Look("LoginViewModel"));

            player.Tap("LoginViewModel", "LoginAsGuest");
            player.OnTop("ViewModel (_usernameViewModel)");
            player.Type("LoginViewModel", "Username", "Dora");
            player.Tap("LoginViewModel", "UpdateUsername");
            player.OnTop("ApplicationRootViewModel");
            Assert.Contains("UsernameInputField = Dora", Settings(player));
        }

        // Job 9: a guest signs up by e-mail from Settings; a malformed e-mail is refused first. The account is the
        // same one (same name, what it owns), no guest any more.
        [Fact]
        public void GuestSignsUpByEmailAndKeepsItsAccount()
        {
            var guest = _harness.Guest();
            guest.Send("credit Stars 5");
            guest.Until("Inventory adjusted");
            var name = Setting(guest, "UsernameInputField");
            var accounts = Count("POST /users -> ok");
            guest.Tap("SettingsViewModel", "LoginFromGuest");
            EmailDialog(guest, false);
            guest.Type("LoginViewModel", "EmailAddress", "erin@example");
            guest.Type("LoginViewModel", "Password", "secret1");
            guest.Tap("LoginViewModel", "SubmitLogin");
            Alert(guest, "Please enter a valid email address.");
            guest.Type("LoginViewModel", "EmailAddress", "erin@example.com");
            guest.Tap("LoginViewModel", "SubmitLogin");
            guest.OnTop("ApplicationRootViewModel");
            guest.Until("Stars: 5", "inventory");
            var settings = Settings(guest);
            Assert.Contains("UsernameInputField = " + name, settings);
            Assert.Contains("EmailInputField = erin@example.com", settings);
            Assert.Contains("IsGuest = False", settings);
            Assert.Equal(accounts, Count("POST /users -> ok"));
        }

        // Job 11: a profile photo comes from Facebook, and Facebook never signs in here: the picker isn't opened.
        [Fact]
        public void ProfilePhotoNeedsFacebook()
        {
            var guest = _players.Guest;
            Settings(guest);
            guest.Tap("SettingsViewModel", "SetProfileImage");
            guest.Until("Facebook login cancelled");
            Assert.StartsWith("== SettingsViewModel", guest.Look());
            guest.Tap("SettingsViewModel", "ExitSettings");
        }

        // Job 12: connecting Facebook from the buddies page or by deep link comes back cancelled; logging out of it asks
        // first.
        [Fact]
        public void FacebookConnectAndDisconnect()
        {
            var guest = _players.Guest;
            guest.Send("completeOnboarding");
            guest.Tap("ApplicationRootViewModel", "OpenBuddies");
            guest.Tap("BuddiesViewModel", "LoginFacebook");
            guest.Until("Facebook login cancelled");
            guest.Tap("ApplicationRootViewModel", "OpenMainLobby");
            guest.Send("deeplink dice://app/settings/facebookconnect");
            guest.Until("Facebook login cancelled");
            Settings(guest);
            guest.Tap("SettingsViewModel", "LogoutFacebook");
            Alert(guest, "Are you sure you want to log out of Facebook?");
            guest.Send("tap AlertViewModel Accept");
            Alert(guest, "You are now logged out of Facebook.");
            guest.Send("tap AlertViewModel Accept");
            guest.Tap("SettingsViewModel", "ExitSettings");
        }

        // Job 10 (the guest's last: it is renamed): a guest can't save account settings; a name too short is refused; a
        // new name, presence and promoted buddies are saved to the server and read back from it.
        [Fact]
        public void ProfileAndSettingsAreSavedAndReadBack()
        {
            var player = _players.Guest;
            Settings(player);
            player.Tap("SettingsViewModel", "SaveSettings");
            Alert(player, "You must login to change account settings.");
            player.Type("SettingsViewModel", "UsernameInputField", "Fra");
            player.Tap("SettingsViewModel", "SaveUserName");
            Alert(player, "Username must be between 4 and 20 characters.");
            player.Type("SettingsViewModel", "UsernameInputField", "Frank");
            player.Tap("SettingsViewModel", "SaveUserName");
            Alert(player, "Settings saved");
            player.Tap("SettingsViewModel", "SetTogglePresence", "false");
            player.Tap("SettingsViewModel", "SetTogglePromotedBuddies", "false");
            player.Until(() => Count("PUT /me/profile -> ok") >= 4, "the toggles saved");
            player.Tap("SettingsViewModel", "ExitSettings");
            var settings = Settings(player);
            Assert.Contains("UsernameInputField = Frank", settings);
            Assert.Contains("TogglePromotedBuddies = False", settings);
            Assert.Contains("TogglePresence = False", settings);
            player.Tap("SettingsViewModel", "ExitSettings");
        }

        // Job 13: the languages switch the string tables LocalizationManager reads; the legal pages open their URLs; a
        // switch to the staging server logs out, and the next start runs against it, logged out.
        [Fact]
        public void LanguageLegalPagesAndServerSwitch()
        {
            var player = _harness.Guest();
            Settings(player);
            player.Tap("SettingsViewModel", "SetFrenchLocale");
            player.Until("Read _overrideLanguage = [fr]");
            player.Tap("SettingsViewModel", "SetGermanLocale");
            player.Until("Read _overrideLanguage = [de]");
            player.Tap("SettingsViewModel", "SetAutoLocale");
            player.Tap("SettingsViewModel", "PrivacyPolicy");
            player.Until("Opening URL https://game.example/privacy");
            player.Tap("SettingsViewModel", "TermsOfService");
            player.Until("Opening URL https://game.example/terms");
            player.Tap("SettingsViewModel", "LegalPopup");
            Alert(player, "All Rights Reserved.");
            player.Send("tap AlertViewModel Accept");
            Assert.DoesNotContain("Failed to find localized string", player.Log);

            player.Tap("SettingsViewModel", "SwitchToStagingServices");
            player.Until(() => player.Look("SettingsViewModel").Contains("IsGuest = False"), "the guest logged out");
            player.Dispose();
            var again = _harness.Start(player.DataPath);
            again.Until("Running against service [Staging]");
            again.SkipTutorial();
            again.OnTop("LoginViewModel");
        }

        // Job 1: the session opens after log-in; the app back from a pause of 90 seconds or more opens it again
        // (POST device/open) and sends the heartbeat. The console commands act and say so, and refuse what they can't
        // take.
        [Fact]
        public void SessionIsKeptAliveAndConsoleCommandsAct()
        {
            var player = _players.Paused;
            player.Until("Setting new version to 4.24.0", "setversion 4.24.0");
            player.Until("Resetting version to 5.0.0", "resetversion");
            player.Until("Logging now set to Debug", "log debug");
            player.Until("Invalid log level - ignoring", "log loud");
            player.Until("Running at 30 frames a second", "targetframerate 30");

            var wait = _players.PausedAt.AddSeconds(92) - DateTime.UtcNow;
            if (wait > TimeSpan.Zero)
            {
                Thread.Sleep(wait);
            }
            var opens = Count("POST /device/open -> ok");
            var heartbeats = Count("/heartbeat/object -> ok");
            player.Send("resume");
            player.Until("Opening session with push token");
            player.Until(() => Count("POST /device/open -> ok") > opens && Count("/heartbeat/object -> ok") > heartbeats, "the session reopened");
        }

        // Taps the board's buttons, each once.
        private static void Do(Player player, params string[] commands)
        {
            foreach (var command in commands)
            {
                var target = command.StartsWith("PlayDice ") ? "GameBoardCellViewModel:(" + command.Substring(9) + ") PlayDice" : Board + " " + command;
                player.Send("tap " + target);
                player.Until("Tapped ");
            }
        }

        // Waits for the board to show all the texts.
        private static void Shows(Player player, params string[] texts)
        {
            player.Until(() => { var board = player.Look(Board); return texts.All(board.Contains); }, string.Join(", ", texts));
        }

        // Holds the dice named, rolls, and waits for the text, and for the board to be able to roll again.
        private static void Rolls(Player player, string text, params int[] held)
        {
            Do(player, held.Select(die => "ToggleDieHeld " + die).Concat(new[] { "Roll" }).ToArray());
            Shows(player, text, "CanRoll = True");
        }

        // Plays the box, submits the turn once it can, and waits for the texts.
        private static void Play(Player player, string box, params string[] texts)
        {
            Do(player, "PlayDice " + box);
            Shows(player, "CanSubmit = True");
            Do(player, "SubmitTurn");
            Shows(player, texts);
        }

        // Opens the e-mail dialog of the login screen, after skipping the landing screen of a new player.
        private static Player EmailDialog(Player player, bool skip = true)
        {
            if (skip)
            {
                player.SkipTutorial();
            }
            player.Tap("LoginViewModel", "LoginWithEmail");
            player.OnTop("ViewModel (_emailSignInViewModel)");
            return player;
        }

        // Opens Settings from the main menu and gives what it shows once loaded.
        // The header opens Settings only for a logged-in user, which a restored session is once it starts opening.
        private static string Settings(Player player)
        {
            player.Until(() => player.Log.Contains("Opening session"), "the session");
            player.Tap("HeaderViewModel", "ShowSettings");
            string settings = null;
            player.Until(() => (settings = player.Look("SettingsViewModel")).Contains("IsLoading = False"), "Settings");
            return settings;
        }

        private static string Setting(Player player, string property)
        {
            return Regex.Match(Settings(player), "  " + property + " = (.*)").Groups[1].Value;
        }

        // Accepts the alerts over the screen until one shows the text.
        private static string Alert(Player player, string text)
        {
            string shown = null;
            player.Until(() =>
            {
                shown = player.Look();
                var alert = shown.IndexOf("== AlertViewModel", StringComparison.Ordinal);
                if (alert >= 0 && shown.IndexOf(text, alert, StringComparison.Ordinal) >= 0)
                {
                    return true;
                }
                if (alert >= 0)
                {
                    player.Send("tap AlertViewModel Accept");
                }
                return false;
            }, text);
            return shown;
        }

        private int Count(string text)
        {
            return Regex.Matches(_harness.ServerLog, Regex.Escape(text)).Count;
        }
    }
}
