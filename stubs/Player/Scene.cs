// Stands in for the Unity player's scenes: the objects that the boot scene and the main scenes hold, built in code,
// with their serialized fields set as the scenes set them; and for touch input, the "tap" console command.
using System;
using System.Linq;
using System.Reflection;
using Dice.Client;
using Opencoding.CommandHandlerSystem;
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Scene
    {
        private static GameObject _canvas;

        public static void Load()
        {
            // The boot scene: the camera, the event system and the root canvas; the preloader screen; Bootstrap with
            // BackgroundWork, which it looks up beside it; the audio and Google sign-in services that screens look up.
            new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
            new GameObject("EventSystem", typeof(EventSystem));
            _canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler), typeof(RootCanvasInfoService));
            Screen<PreloaderViewModel>(true);
            var boot = new GameObject("Bootstrap");
            boot.SetActive(false);
            foreach (var component in new[] { typeof(BackgroundWork), typeof(Bootstrap), typeof(AudioManager), typeof(GoogleAuthManager) })
            {
                boot.AddComponent(component);
            }
            var bootstrap = boot.GetComponent<Bootstrap>();
            Serialize(bootstrap, "_serverConfig", Bootstrap.ServerConfig.LocalDevServer);
            Serialize(bootstrap, "_language", Bootstrap.Language.English);
            boot.SetActive(true);

            // The main scenes: the main menu (assigned on Views) and the landing screen, shown; the login screen with
            // its dialogs and the new-user overlay, handed to the SceneLoader for when they are asked for.
            CommonServiceFactory.GetService<Views>().MainMenu = Screen<MainMenuViewModel>(true);
            Screen<TutorialViewModel>(true);
            Screen<LoginViewModel>(false, "_usernameViewModel", "_emailSignInViewModel", "_overlayBackgroundViewModel");
            Screen<NewUserExperienceOverlayViewModel>(false);
            CommandHandlers.RegisterCommandHandlers(typeof(Scene));
        }

        // A screen on the canvas: its view model and the LoadSource that docks it, with a hidden dialog for each named field.
        private static T Screen<T>(bool shown, params string[] dialogs) where T : ViewModel
        {
            var root = new GameObject(typeof(T).Name, typeof(RectTransform));
            root.SetActive(false);
            root.transform.SetParent(_canvas.transform, false);
            var screen = root.AddComponent<T>();
            Serialize(root.AddComponent<LoadSource>(), "_stayVisibleOnLoad", shown);
            foreach (var field in dialogs)
            {
                var dialog = new GameObject(field, typeof(RectTransform));
                dialog.SetActive(false);
                dialog.transform.SetParent(root.transform, false);
                Serialize(screen, field, dialog.AddComponent<ViewModel>());
            }
            root.SetActive(true);
            return screen;
        }

        private static void Serialize(object component, string field, object value)
        {
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
        }

        // Like a CommandBinding on a button of the screen on top: the command is looked for on that screen and the
        // screens it sits in.
        [CommandHandler(Name = "tap", Description = "Press the button bound to a command of the screen on top, e.g. tap LoginViewModel LoginAsGuest")]
        private static void Tap(string screen, string command)
        {
            var top = CommonServiceFactory.GetService<RootViewStack>().Current;
            var viewModel = top == null ? null : top.GetComponentsInParent<ViewModel>(true).FirstOrDefault(vm => vm.GetType().Name == screen);
            var method = viewModel == null ? null : viewModel.GetType().GetMethod(command, BindingFlags.Instance | BindingFlags.Public, null, Type.EmptyTypes, null);
            if (method == null)
            {
                Debug.Log("Nothing to tap: no " + command + " on " + screen + " on top");
                return;
            }
            Debug.Log("Tapped " + command + " on " + screen);
            method.Invoke(viewModel, null);
        }
    }
}
