// Stands in for the Unity player's scenes: the screens of the lobby, starting and playing PvP games.
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Themes;
using Opencoding.CommandHandlerSystem;
using RentaFen;
using TMPro;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        // The main menu, assigned on Views, which RootViewStack takes as the bottom of its stack: with DiceUXV5 on, the
        // application root; without it, the old main menu with its header, its lists of games and its cells for a
        // suggested match, the match of the day and suggested opponents. The features come with the log-in, after the
        // stack has taken its bottom, so the scene goes by those that the client kept from its last session; a new
        // install, which has none, takes the application root, the main menu of this version of the client. The
        // new-game screens, the rematch lists, the invite list, the stats screen and the compliment popup, docked; the
        // end-of-turn overlay and the game's result over the gameboard; the alert of the gameboard's prompts (it hides
        // itself). The colours that the lobby's cells look up.
        private static void GamesScreens()
        {
            var views = CommonServiceFactory.GetService<Views>();
            views.MainMenu = Singleton<FeatureService>.Instance.HasFeature("DiceUXV5") || !DiskBasedCache.Exists(CacheKeys.FeatureManifestResponseKey) ? ApplicationRoot() : Screen<MainMenuViewModel>(true, menu =>
            {
                Header(menu);
                GamesList(menu, false, "YourTurnGames", "TheirTurnGames", "PendingCompletedGames", "FinishedGames");
                Child<SuggestedMatchViewModel>(menu);
                Child<MatchOfDayViewModel>(menu);
                Child<SuggestedUsersViewModel>(menu, suggested =>
                {
                    Serialize(suggested, "_friendsStack", Deck<SuggestedUserViewModel>(suggested, "PromotedUsers", "_fadeOutAnimator"));
                    Serialize(suggested, "_animator", suggested.gameObject.AddComponent<Animator>());
                    Serialize(suggested, "_playButton", Area(suggested, "PlayButton"));
                    Serialize(suggested, "_passButton", Area(suggested, "PassButton"));
                });
            });
            Screen<CreateGameViewModel>(false, Slides);
            // The new-game overlay starts shown and hides itself once it has started.
            Screen<NewGameOverlayViewModel>(true, overlay => Dialogs(overlay, "_onboardingNewGameOverlayView"));
            views.RematchBuddyView = Screen<RematchBuddyViewModel>(false, rematch =>
            {
                Slides(rematch);
                Serialize(rematch, "_headerViewModelPrefab", Template(typeof(RematchBuddyHeaderViewModel).Name, typeof(RematchBuddyHeaderViewModel)).GetComponent<RematchBuddyHeaderViewModel>());
                MixedCells(rematch, "RematchBuddiesList", typeof(RematchBuddyListCellViewModel), typeof(RematchBuddyHeaderViewModel));
            });
            Screen<BuddiesViewModel>(false, buddies =>
            {
                Slides(buddies);
                Serialize(buddies, "_isIsolated", true);
                Cells<BuddyCellViewModel>(buddies, "BuddiesList");
            });
            Screen<InviteBuddiesViewModel>(false, invite =>
            {
                Slides(invite);
                Serialize(invite, "_isIsolated", true);
                Cells<InviteCellViewModel>(invite, "RecommendedBuddies");
            });
            views.StatsView = Screen<StatsHeaderViewModel>(false, stats =>
            {
                Slides(stats);
                Child<SubMenuHeaderViewModel>(stats);
                Cells<StatsHeaderCellViewModel>(stats, "StatsHeaders");
                Child<PlayerStatsViewModel>(stats);
                Child<PVPStatsViewModel>(stats);
            });
            Screen<ComplimentPopupViewModel>(false, compliment =>
            {
                Slides(compliment);
                Dialogs(compliment, "_detailedCell");
            });
            Screen<EndOfTurnOverlayPvpViewModel>(false, overlay => Cells<NextGameCellViewModel>(overlay, "YourTurnGames"));
            Screen<PVPGameConsequenceViewModel>(true);
            Screen<ContextualPromptAlertViewModel>(true);
            SceneOf<SearchBuddyUsernameViewModel>(search =>
            {
                Slides(search);
                Input(search, "UsernameToSearchFor");
            });
            SceneOf<ChatViewModel>(chat =>
            {
                Slides(chat);
                Cells<ChatContentViewModel>(chat, "Messages");
                var input = Child<TMP_InputField>(chat, "UserMessage", false);
                input.gameObject.AddComponent<InputFieldBinding>().propertyName = "UserMessage";
                input.gameObject.SetActive(true);
            });
            foreach (var color in new[] { "UXV5ThemeColorNextGameMainText", "UXV5ThemeColorListItemTitle", "WBThemeColorLightTextOnLightBackgroundContrast" })
            {
                ActiveColorDatabase.Instance.ColorDatabase.AddEntry(new ColorDatabaseEntry { entryKey = color, colorValue = Color.white });
            }
        }

        // The PvP gameboard, which GameboardsLoader loads by name as it starts.
        private static void GamesScenes()
        {
            SceneOf<PVPGameboardSingleScreenViewModel>(Gameboard, "_onboardingPvpGameboardView", "_onboardingPvpBehindRollGameboardView");
        }

        // The lobby page of the application root: the turns module with its lists of games, and the deck of recommended
        // games.
        private static void MainLobbyPage(ApplicationRootContentViewModel page)
        {
            Child<MainLobbyViewModel>(page, lobby =>
            {
                Dialogs(lobby, "_onboardingTurnsModuleView", "_onboardingRecommendedGamesView");
                Child<TurnsModuleViewModel>(lobby, turns => GamesList(turns, true, "UnacceptedGames", "YourTurnGames", "TheirTurnGames", "FinishedGames"));
                Child<RecommendedGamesModuleViewModel>(lobby, deck =>
                {
                    Serialize(deck, "_recommendedGamesStack", Deck<RecommendedGamesCardViewModel>(deck, "RecommendedGames", "_recommendedGamesCardAnimator"));
                    Serialize(deck, "_animator", deck.gameObject.AddComponent<Animator>());
                    Serialize(deck, "_playButtonTransform", Area(deck, "PlayButton"));
                    Serialize(deck, "_passButtonTransform", Area(deck, "PassButton"));
                });
            });
        }

        // A main menu's header, with the user's avatar, to which a claimed award flies (AwardsCellViewModel).
        private static void Header(Component menu)
        {
            Child<HeaderViewModel>(menu, header =>
            {
                header._isOnMainMenu = true;
                Child<AvatarViewModel>(Area(Area(header, "Grid"), "AvatarContainer"), "Avatar");
            });
        }

        // The lists of games in a scroll view that is pulled to refresh (RefreshGames, which the scene wires to the
        // scroll's value changes; see Pull), a game cell for each game; the finished games' cells are set as such.
        private static void GamesList(ViewModel view, bool horizontal, params string[] lists)
        {
            var refresh = view.gameObject.AddComponent<RefreshGames>();
            Serialize(refresh, "_isHorizontal", horizontal);
            refresh._loadingCell = new GameObject("LoadingCell", typeof(RectTransform), typeof(LayoutElement), typeof(CanvasGroup));
            refresh._loadingCell.transform.SetParent(view.transform, false);
            refresh._loadingCellImage = refresh._loadingCell.AddComponent<Image>();
            var scroll = Child<ScrollRect>(view, "Games");
            scroll.content = Area(scroll, "Content");
            foreach (var list in lists)
            {
                var cell = Cells<GameCellViewModel>(scroll.content, list);
                Serialize(cell.GetComponent<GameCellViewModel>(), "_isFinishedGame", list == "FinishedGames");
            }
        }

        // A plain area of a view, as a button or a list's content is.
        private static RectTransform Area(Component parent, string name)
        {
            var area = new GameObject(name, typeof(RectTransform));
            area.transform.SetParent(parent.transform, false);
            return (RectTransform)area.transform;
        }

        // A deck of cards (a FadeStack) bound to the view's list, three cards deep; each card, with the animator that
        // fades it out.
        private static FadeStack Deck<TCard>(Component parent, string property, string animator) where TCard : ViewModel
        {
            var deck = Child<FadeStack>(parent, property, false);
            deck.propertyName = property;
            var card = Template(typeof(TCard).Name, typeof(TCard), typeof(Animator));
            Serialize(card.GetComponent<TCard>(), animator, card.GetComponent<Animator>());
            Serialize(deck, "_newElementPrefab", card);
            Serialize(deck, "_elementOffset", 10f);
            Serialize(deck, "_stackSize", 3);
            deck.gameObject.SetActive(true);
            return deck;
        }

        // A list whose items are of several kinds, each with the cell that takes it (a MixedCollectionBinding).
        private static void MixedCells(Component parent, string property, params Type[] cells)
        {
            var binding = Child<MixedCollectionBinding>(parent, property, false);
            binding.propertyName = property;
            binding.allowableItems = cells.Select(cell => Template(cell.Name, cell)).ToArray();
            binding.gameObject.SetActive(true);
        }

        // A finger pulls the view's list of games down past where it refreshes, holds, and lets go: the list springs
        // back. The scroll's value change reaches RefreshGames.RefreshGame, as the scene wires it.
        [CommandHandler(Name = "pull", Description = "Pull a list down to refresh it: pull <view>, e.g. pull TurnsModuleViewModel")]
        private static void Pull(string view)
        {
            var found = Find(view);
            var refresh = found == null ? null : found.GetComponentInParent<RefreshGames>();
            var scroll = refresh == null ? null : refresh.GetComponentInChildren<ScrollRect>();
            if (scroll == null)
            {
                Debug.Log("Nothing to pull: no list to refresh on " + view + " shown");
                return;
            }
            Debug.Log("Pulled " + view);
            var rest = scroll.content.localPosition;
            UnityEngine.Input.touches = new Touch[1];
            scroll.OnDrag(new PointerEventData { delta = new Vector2(150, -150) });
            refresh.RefreshGame();
            UnityEngine.Input.touches = new Touch[0];
            scroll.content.localPosition = rest;
        }

        // The single-screen PvP gameboard: a cell for each category in their order, named by it, the device player's
        // dice and the opponent's.
        private static void Gameboard(PVPGameboardSingleScreenViewModel board)
        {
            Slides(board);
            board.useSegueOnlyWhenActive = new ActiveBinding[0];
            BoardCells(board);
            Child<PlayerRollsViewModel>(board, "OpponentDice");
        }

        // A board's die skin, a cell for each category in their order, named by it, and the device player's dice.
        private static void BoardCells(ViewModel board)
        {
            Serialize(board, "_dieSkin", new DieSkinHolder());
            var categories = new[] { "Ones", "Twos", "Threes", "Fours", "Fives", "Sixes", "ThreeOfAKind", "FourOfAKind", "FullHouse", "SmallStraight", "LargeStraight", "FiveOfAKind", "Chance" };
            for (var i = 0; i < categories.Length; i++)
            {
                var category = (RollCategory)i;
                Child<GameBoardCellViewModel>(board, cell =>
                {
                    Serialize(cell, "_rollCategory", category);
                    Serialize(cell, "_inputScoreTargetTransform", Area(cell, "ScoreTarget"));
                }, categories[i]);
            }
            Child<PlayerRollsViewModel>(board, dice => Serialize(dice, "_isDevicePlayer", true), "PlayerDice");
        }
    }
}
