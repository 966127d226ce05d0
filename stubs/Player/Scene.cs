// Stands in for the Unity player's scenes: the objects that the boot scene and the main scenes hold, built in code,
// with their serialized fields set as the scenes set them; the scenes that the game loads by name when it asks for a
// screen (SceneManager.Scenes); the assets that it loads by path (Resources.Assets); and the device's part: touch
// ("tap"), the keyboard ("type"), the display ("look") and the OS sending the app to the background and back
// ("pause", "resume"). The screens of each area of the game are in their own file (Scene.Account.cs, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dice.Client;
using Opencoding.CommandHandlerSystem;
using RentaFen;
using TMPro;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scene
    {
        private static GameObject _canvas;
        // Where the prefabs are kept: out of the scene, so that only their copies wake.
        private static GameObject _assets;

        public static void Load()
        {
            // The boot scene: the camera, the event system and the root canvas; the preloader screen; Bootstrap with
            // BackgroundWork, which it looks up beside it; the audio and Google sign-in services that screens look up.
            new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
            new GameObject("EventSystem", typeof(EventSystem));
            _assets = new GameObject("Assets");
            _assets.SetActive(false);
            _canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(RootCanvasInfoService));
            // Where the achievements' toasts show, copies of the CustomToast prefab.
            new GameObject("Toasts", typeof(RectTransform)) { tag = "Toasts" }.transform.SetParent(_canvas.transform, false);
            Assets();
            Screen<PreloaderViewModel>(true);
            var boot = new GameObject("Bootstrap");
            boot.SetActive(false);
            foreach (var component in new[] { typeof(BackgroundWork), typeof(Bootstrap), typeof(AudioManager), typeof(GoogleAuthManager) })
            {
                boot.AddComponent(component);
            }
            var audio = boot.GetComponent<AudioManager>();
            Serialize(audio, "_clips", new AudioClip[0]);
            Serialize(audio, "_clipInfos", new GameAudioClip[0]);
            var bootstrap = boot.GetComponent<Bootstrap>();
            Serialize(bootstrap, "_serverConfig", Bootstrap.ServerConfig.LocalDevServer);
            Serialize(bootstrap, "_language", Bootstrap.Language.English);
            // The scenes that singletons load by name as they start (the gameboards), held before they do.
            GamesScenes();
            ArenasScenes();
            boot.SetActive(true);
            // The application object, on which screens run their coroutines, made as the first screen asks for it.
            _ = MojoApplication.Instance;

            // The main scene, which the SceneLoader loads once the singletons have started: the screens of each area
            // shown or docked up front, and the scenes that it loads by name.
            Serialize(CommonServiceFactory.GetService<SceneLoader>(), "_mainScenes", new[] { "Main" });
            SceneManager.Scenes["Main"] = () =>
            {
                StaticImages();
                GamesScreens();
                AccountScreens();
                SocialScreens();
                ArenasScreens();
                ChallengesScreens();
                WeeklyScreens();
                RewardsScreens();
                StoreScreens();
                SystemScreens();
            };
            CommandHandlers.RegisterCommandHandlers(typeof(Scene));
        }

        // The Resources folder: the animation curves that segues read, the achievements' toast, and the databases that
        // screens look colours and themes up in, blank; each area adds the prefabs that its screens load.
        private static void Assets()
        {
            foreach (var curve in new[] { "ArriveCurveNormalized", "ScreechCurveNormalized", "PulseCurveNormalized", "SlideCurveNormalized", "ShakeCurveNormalized", "SpringCurveNormalized" })
            {
                Prefab(curve, typeof(CurveHost)).GetComponent<CurveHost>().curve = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
            }
            Prefab("CustomToast", typeof(AchievementToastViewModel));
            var colors = ScriptableObject.CreateInstance<ActiveColorDatabase>();
            colors.ColorDatabase = ScriptableObject.CreateInstance<ColorDatabase>();
            Serialize(colors.ColorDatabase, "colorLibrary", new List<ColorDatabaseEntry>());
            Resources.Assets["ActiveColorDatabase"] = colors;
            var themes = ScriptableObject.CreateInstance<ThemesDatabase>();
            themes.themes = new List<Theme>();
            Resources.Assets["ThemesDatabase"] = themes;
            // The string tables of the game's languages: the texts are the English that the code gives; each holds the
            // texts that the code formats or shows and gives no English for (Strings).
            var strings = System.Text.Json.JsonSerializer.Serialize(Strings().ToDictionary(text => text.Key, text => new { LocalizedValue = text.Value }));
            foreach (var language in new[] { "en", "fr", "de", "it", "es" })
            {
                Resources.Assets["Localization/" + language + "/strings"] = new TextAsset(strings);
            }
        }

        // The texts that the code formats (with string.Format's {0}, or LeanFormat's ~) or shows and gives no English
        // for, in the plainest English that takes what the code passes (the English that another call of the key gives,
        // where one does): the lobby's, the tournaments', the Dice Masters', the weekly challenge's and gifting game's.
        private static Dictionary<string, string> Strings()
        {
            return new Dictionary<string, string>
            {
                { "StartNewGame", "Currently Playing {0} Games" },
                { "FBConnectedNewGameSubtext", "~ friends to play" },
                { "RematchNewGameCellSubtext", "Rematch ~" },
                { "GetMore", "Get more {0}" },
                { "TournamentLobbyPendingSubtitle", "Score {0} to reach {1}" },
                { "DailyDiceCellTimer", "~ hours left to enter for free!" },
                { "SeasonsTournamentFastPlayName", "{0}" },
                { "MasterLevel", "{0} -{1}" },
                { "DMSStartsAt", "Starts at {0}" },
                { "DMSChallengeEndsIn", "Ends in {0}" },
                { "DMSMainMenuCellExpires", "Expires in {0}" },
                { "EvemtMasterSinglePrize", "Win: {0}{1}" },
                { "EventMasterTwoPrizes", "Win: {0}{1} + {2}{3}" },
                { "CellEndTimerV2", "Ends in: ~" },
                { "NUXDMSTowerDialogMessage", "Challenge {0} to climb the tower!" },
                { "ChallengeWithTime", "Challenge" },
                { "ComeBackSoonWithTime", "Come back soon" },
                { "WinStreak", "{0} Streak" },
                { "WeeklyChallengeTitle", "Weekly Challenge" },
                { "WeeklyChallengeTimeLeft", "{0}d {1}h {2}m {3}s" },
                { "WeeklyChallengeTimeLeftNoDays", "{0}h {1}m {2}s" },
                { "WeeklyChallengeScoreProgress", "{0}/{1} pts" },
                { "WeeklyChallengeKeepPlayingPrize", "Keep playing for the next prize!" },
                { "WeeklyChallengeKeepRolling", "Keep rolling to stay on top!" },
                { "ScratcherWinTitle", "CONGRATULATIONS!" },
                { "OpenGameErrorTitle", "Sorry!" },
                { "OpenGameErrorMessage", "The game could not be opened." }
            };
        }

        // With DiceUXV5 on, the main menu: the application root, with the header over its pages; the arenas page is the
        // events lobby too.
        private static ApplicationRootViewModel ApplicationRoot()
        {
            return Screen<ApplicationRootViewModel>(true, root =>
            {
                Header(root);
                Page<ApplicationRootContentViewModel>(root, ApplicationRootViewModel.RootScreens.MainLobby, MainLobbyPage);
                Page<ApplicationRootContentViewModel>(root, ApplicationRootViewModel.RootScreens.Goals, GoalsPage);
                Page<EventsRewardsViewmodel>(root, ApplicationRootViewModel.RootScreens.Arenas, page =>
                {
                    ArenasPage(page);
                    EventsLobby(page.GetComponent<EventsRewardsViewmodel>());
                });
                Page<ApplicationRootContentViewModel>(root, ApplicationRootViewModel.RootScreens.Buddies, BuddiesPage);
                Page<ApplicationRootContentViewModel>(root, ApplicationRootViewModel.RootScreens.Store, StorePage);
            });
        }

        // A page of the application root: shown while it is the active page, sliding in and out; its area fills it. A
        // page that is a screen too has the screen's view model first, which its coming and going reach, and comes and
        // goes at once, as that screen does, so that what it shows is read when it first comes in.
        private static void Page<TView>(ApplicationRootViewModel root, ApplicationRootViewModel.RootScreens screen, Action<ApplicationRootContentViewModel> fill) where TView : ViewModel
        {
            var page = Child<TView>(root, view =>
            {
                var content = view as ApplicationRootContentViewModel;
                if (content == null)
                {
                    content = view.gameObject.AddComponent<ApplicationRootContentViewModel>();
                    view.gameObject.AddComponent<EmptySegue>();
                }
                content.gameObject.AddComponent<SlideSegue>();
                var shown = content.gameObject.AddComponent<IntEqualActiveBinding>();
                shown.propertyName = "ActivePage";
                Serialize(shown, "_targetInt", (int)screen);
                fill(content);
            }, screen + "Page");
        }

        // The art that the screens are given in the scene, blank: each sprite, and each list of sprites (board icons,
        // profile pictures, ranks) long enough for every index that the code looks up; the dice faces are named by
        // the number they show ("3", or "3 held").
        private static void StaticImages()
        {
            var images = new GameObject("StaticImages");
            images.SetActive(false);
            var component = images.AddComponent<StaticImages>();
            foreach (var field in typeof(StaticImages).GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (field.FieldType == typeof(Sprite))
                {
                    field.SetValue(component, Sprite(""));
                }
                else if (field.FieldType == typeof(Sprite[]))
                {
                    field.SetValue(component, Enumerable.Range(0, 13).Select(i => Sprite("")).ToArray());
                }
            }
            Serialize(component, "_defaultDiceSkinSprite", Enumerable.Range(0, 12).Select(i => Sprite(((i % 6) + 1) + (i < 6 ? "" : " held"))).ToArray());
            images.SetActive(true);
        }

        private static Sprite Sprite(string name)
        {
            var sprite = UnityEngine.Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), Vector2.zero, 100, 0, SpriteMeshType.FullRect, Vector4.zero);
            sprite.name = name;
            return sprite;
        }

        // A prefab in the Resources folder: a GameObject with the components that its loaders get from it.
        private static GameObject Prefab(string path, params Type[] components)
        {
            var prefab = Template(path, components);
            Resources.Assets[path] = prefab;
            return prefab;
        }

        // A prefab, kept out of the scene.
        private static GameObject Template(string name, params Type[] components)
        {
            var template = new GameObject(name, typeof(RectTransform));
            template.transform.SetParent(_assets.transform, false);
            foreach (var component in components)
            {
                template.AddComponent(component);
            }
            return template;
        }

        // A screen on the canvas: its view model and the LoadSource that docks it, with a hidden dialog for each named
        // field; what the scene holds under it is built before it wakes.
        private static T Screen<T>(bool shown, params string[] dialogs) where T : ViewModel
        {
            return Screen<T>(shown, false, null, dialogs);
        }

        private static T Screen<T>(bool shown, Action<T> build, params string[] dialogs) where T : ViewModel
        {
            return Screen<T>(shown, false, build, dialogs);
        }

        // A screen that wakes and starts before it is hidden and handed on, as a LoadSource that prewarms it does.
        private static T Prewarmed<T>(Action<T> build = null) where T : ViewModel
        {
            return Screen<T>(false, true, build, new string[0]);
        }

        private static T Screen<T>(bool shown, bool prewarm, Action<T> build, string[] dialogs) where T : ViewModel
        {
            var root = new GameObject(typeof(T).Name, typeof(RectTransform));
            root.SetActive(false);
            root.transform.SetParent(_canvas.transform, false);
            var screen = root.AddComponent<T>();
            Dialogs(screen, dialogs);
            if (build != null)
            {
                build(screen);
            }
            var source = root.AddComponent<LoadSource>();
            Serialize(source, "_stayVisibleOnLoad", shown);
            Serialize(source, "_prewarm", prewarm);
            root.SetActive(true);
            return screen;
        }

        // A scene that holds one screen, loaded when the game asks for it by its view model's name.
        private static void SceneOf<T>(params string[] dialogs) where T : ViewModel
        {
            SceneOf<T>(null, dialogs);
        }

        private static void SceneOf<T>(Action<T> build, params string[] dialogs) where T : ViewModel
        {
            SceneManager.Scenes[typeof(T).Name] = () => Screen<T>(false, build, dialogs);
        }

        // A child object of a screen or cell, with its component, set up before it wakes.
        private static T Child<T>(Component parent, string name = null, bool active = true) where T : Component
        {
            return Child<T>(parent, null, name, active);
        }

        private static T Child<T>(Component parent, Action<T> build, string name = null, bool active = true) where T : Component
        {
            var child = new GameObject(name ?? typeof(T).Name, typeof(RectTransform));
            child.SetActive(false);
            child.transform.SetParent(parent.transform, false);
            var component = child.AddComponent<T>();
            if (build != null)
            {
                build(component);
            }
            child.SetActive(active);
            return component;
        }

        // A list on a screen: a CollectionBinding of the view model's property, whose cells copy the prefab that holds
        // the cell's view model.
        private static GameObject Cells<TCell>(Component parent, string property) where TCell : ViewModel
        {
            var binding = Child<CollectionBinding>(parent, property, false);
            binding.propertyName = property;
            binding.itemPrefab = Template(typeof(TCell).Name, typeof(TCell));
            binding.gameObject.SetActive(true);
            return binding.itemPrefab;
        }

        // An input field bound to the view model's property, as typing reaches it.
        private static InputField Input(Component parent, string property)
        {
            var input = Child<InputField>(parent, property, false);
            input.gameObject.AddComponent<InputFieldBinding>().propertyName = property;
            input.gameObject.SetActive(true);
            return input;
        }

        // A hidden child for each named field of the view: a dialog with a component of the field's type, or a plain
        // object or area.
        private static void Dialogs(Component view, params string[] fields)
        {
            foreach (var field in fields)
            {
                var child = new GameObject(field, typeof(RectTransform));
                child.SetActive(false);
                child.transform.SetParent(view.transform, false);
                var type = FieldOf(view.GetType(), field).FieldType;
                Serialize(view, field, type == typeof(GameObject) ? child : typeof(Transform).IsAssignableFrom(type) ? child.transform : (object)child.AddComponent(type));
            }
        }

        private static FieldInfo FieldOf(Type owner, string field)
        {
            for (var type = owner; type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    return info;
                }
            }
            throw new MissingFieldException(owner.Name, field);
        }

        private static void Serialize(object component, string field, object value)
        {
            FieldOf(component.GetType(), field).SetValue(component, value);
        }

        // The shown view models of that type, in the order they were made: active, and in no hidden view.
        private static List<ViewModel> Shown(string type)
        {
            return UnityEngine.Object.FindObjectsOfType<ViewModel>()
                .Where(vm => vm.GetType().Name == type && vm.GetComponentsInParent<ViewModel>(true).All(parent => parent.IsVisible))
                .ToList();
        }

        // "GameCellViewModel" is the first shown; "GameCellViewModel:2" the second; "GameCellViewModel:Player2" the
        // first that shows that text.
        private static ViewModel Find(string view)
        {
            var parts = view.Split(new[] { ':' }, 2);
            var shown = Shown(parts[0]);
            int index;
            if (parts.Length == 1)
            {
                return shown.FirstOrDefault();
            }
            if (int.TryParse(parts[1], out index))
            {
                return shown.ElementAtOrDefault(index - 1);
            }
            return shown.FirstOrDefault(vm => Describe(vm, "").Contains(parts[1]));
        }

        // Like a CommandBinding on a button of the view: the command is looked for on the view and the views it sits
        // in. An argument goes to a command that takes one, as a binding's tag does.
        [CommandHandler(Name = "tap", Description = "Press a button: tap <view>[:<n>|:<text>] <command> [argument], e.g. tap LoginViewModel LoginAsGuest")]
        private static void Tap(string view, string command, string argument = null)
        {
            var found = Find(view);
            var target = found == null ? null : found.GetComponentsInParent<ViewModel>(true).FirstOrDefault(vm => Command(vm, command, argument) != null);
            if (target == null)
            {
                Debug.Log("Nothing to tap: no " + command + " on " + view + " shown");
                return;
            }
            var method = Command(target, command, argument);
            var parameters = method.GetParameters();
            var arguments = argument == null ? new string[0] : argument.Split(new[] { ' ' }, parameters.Length);
            Debug.Log("Tapped " + command + " on " + view);
            method.Invoke(target, parameters.Select((p, i) => i < arguments.Length ? Convert(arguments[i], p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : null).ToArray());
        }

        private static MethodInfo Command(ViewModel viewModel, string command, string argument)
        {
            var count = argument == null ? 0 : argument.Split(' ').Length;
            return viewModel.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.Name == command && m.GetParameters().Count(p => !p.HasDefaultValue) <= count && (count == 0 || m.GetParameters().Length > 0))
                .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
        }

        private static object Convert(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.Parse(type, text, true) : System.Convert.ChangeType(text, type);
        }

        // Typing into an input field of the view, named by the property it is bound to or by its own name: its text
        // changes, and editing ends.
        [CommandHandler(Name = "type", Description = "Type into an input field: type <view> <field> <text>, e.g. type LoginViewModel EmailAddress me@example.com")]
        private static void Type(string view, string field, string text = "")
        {
            var found = Find(view);
            var input = found == null ? null : found.GetComponentsInChildren<InputField>(true)
                .FirstOrDefault(i => i.name == field || i.GetComponents<PropertyBinding>().Any(b => b.propertyName == field));
            var tmpInput = found == null || input != null ? null : found.GetComponentsInChildren<TMP_InputField>(true)
                .FirstOrDefault(i => i.name == field || i.GetComponents<PropertyBinding>().Any(b => b.propertyName == field));
            if (input == null && tmpInput == null)
            {
                Debug.Log("Nothing to type in: no " + field + " on " + view + " shown");
                return;
            }
            Debug.Log("Typed " + text + " in " + field + " on " + view);
            if (input != null)
            {
                input.text = text;
                input.onEndEdit.Invoke(text);
            }
            else
            {
                tmpInput.text = text;
                tmpInput.onEndEdit.Invoke(text);
            }
        }

        // What the display shows: the screen on top (or the view named), an alert or popup over it, and the cells in
        // it, each with its view model's properties and the texts on it.
        [CommandHandler(Name = "look", Description = "Print what a screen shows: look [view]")]
        private static void Look(string view = null)
        {
            var top = view == null ? CommonServiceFactory.GetService<RootViewStack>().Current : Find(view);
            if (top == null)
            {
                Debug.Log("Nothing shown" + (view == null ? "" : ": no " + view));
                return;
            }
            var alerts = CommonServiceFactory.GetService<AlertManager>();
            var alert = view == null && alerts.AlertVisible && alerts.CurrentAlert != null ? "\n" + Describe(alerts.CurrentAlert, "") : "";
            Debug.Log(Describe(top, "") + alert);
        }

        private static string Describe(ViewModel viewModel, string indent)
        {
            var lines = new List<string> { indent + "== " + viewModel.GetType().Name + (viewModel.name == viewModel.GetType().Name ? "" : " (" + viewModel.name + ")") };
            for (var type = viewModel.GetType(); type != typeof(ViewModel) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                {
                    object value;
                    try
                    {
                        value = property.GetValue(viewModel);
                    }
                    catch (Exception e)
                    {
                        value = "(" + (e.InnerException ?? e).GetType().Name + ")";
                    }
                    lines.Add(indent + "  " + property.Name + " = " + Value(value, indent + "    "));
                }
            }
            foreach (var text in viewModel.GetComponentsInChildren<Text>().Where(t => Owner(t) == viewModel))
            {
                lines.Add(indent + "  text " + text.name + ": " + text.text);
            }
            foreach (var text in viewModel.GetComponentsInChildren<TMP_Text>().Where(t => Owner(t) == viewModel))
            {
                lines.Add(indent + "  text " + text.name + ": " + text.text);
            }
            foreach (var cell in viewModel.GetComponentsInChildren<ViewModel>().Where(vm => vm != viewModel && Owner(vm.transform.parent) == viewModel && vm.IsVisible))
            {
                lines.Add(Describe(cell, indent + "  "));
            }
            return string.Join("\n", lines);
        }

        private static ViewModel Owner(Component component)
        {
            return component == null ? null : component.GetComponentInParent<ViewModel>();
        }

        private static string Value(object value, string indent)
        {
            if (value == null)
            {
                return "null";
            }
            if (value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is DateTime || value is TimeSpan || value is decimal)
            {
                return value.ToString();
            }
            if (value is UnityEngine.Object)
            {
                var name = ((UnityEngine.Object)value).name;
                return value.GetType().Name + (string.IsNullOrEmpty(name) ? "" : " " + name);
            }
            if (value is IEnumerable)
            {
                List<object> items;
                try
                {
                    items = ((IEnumerable)value).Cast<object>().Take(50).ToList();
                }
                catch (Exception e)
                {
                    return "(" + e.GetType().Name + ")";
                }
                return "[" + items.Count + "]" + string.Concat(items.Select(i => "\n" + indent + "- " + Value(i, indent + "  ")));
            }
            var fields = value.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.GetIndexParameters().Length == 0)
                .Select(p => { try { return System.Tuple.Create(p.Name, p.GetValue(value)); } catch { return null; } })
                .Where(f => f != null && f.Item2 != null && (f.Item2 is string || f.Item2.GetType().IsPrimitive || f.Item2.GetType().IsEnum || f.Item2 is DateTime))
                .Select(f => f.Item1 + "=" + f.Item2);
            return "{" + string.Join(", ", fields) + "}";
        }

        // The OS sends the app to the background, and brings it back.
        [CommandHandler(Name = "pause", Description = "Send the app to the background")]
        private static void Pause()
        {
            Debug.Log("App paused");
            Engine.SendToAll("OnApplicationPause", true);
        }

        [CommandHandler(Name = "resume", Description = "Bring the app back from the background")]
        private static void Resume()
        {
            Debug.Log("App resumed");
            Engine.SendToAll("OnApplicationPause", false);
        }
    }
}
