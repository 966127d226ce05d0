using System;
using System.Collections;
using System.Collections.Generic;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Dice.Client
{
    /// <summary>
    /// Loads the main scenes at start-up, and the scene of a view model on first use. Each scene
    /// is named after the view model it holds; the view model is handed over once its scene
    /// reports it loaded.
    /// </summary>
    [RegisteredSingleton]
    public class SceneLoader : MonoBehaviour
    {
        public static event Action OnMainScenesLoaded;

        [SerializeField]
        private string[] _mainScenes = new string[0];

        private readonly Dictionary<Type, RentaFen.ViewModel> _loadedViewModels = new Dictionary<Type, RentaFen.ViewModel>();
        private readonly Dictionary<Type, List<Action<RentaFen.ViewModel>>> _pendingHandlers = new Dictionary<Type, List<Action<RentaFen.ViewModel>>>();

        private void Awake()
        {
            CommonServiceFactory.Register(this);
        }

        private IEnumerator Start()
        {
            foreach (var sceneName in _mainScenes)
            {
                var operation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
                while (!operation.isDone)
                {
                    yield return null;
                }
            }

            if (OnMainScenesLoaded != null)
            {
                OnMainScenesLoaded();
            }
        }

        /// <summary>
        /// Calls the handler with the view model of type T, loading its scene if it isn't loaded,
        /// or if its view model has since destroyed itself (as the login screen does once done).
        /// </summary>
        public void LoadSceneForViewModel<T>(Action<T> handler) where T : RentaFen.ViewModel
        {
            RentaFen.ViewModel loaded;
            if (_loadedViewModels.TryGetValue(typeof(T), out loaded) && loaded != null)
            {
                handler((T)loaded);
                return;
            }

            List<Action<RentaFen.ViewModel>> handlers;
            if (!_pendingHandlers.TryGetValue(typeof(T), out handlers))
            {
                handlers = new List<Action<RentaFen.ViewModel>>();
                _pendingHandlers[typeof(T)] = handlers;
                SceneManager.LoadSceneAsync(typeof(T).Name, LoadSceneMode.Additive);
            }
            handlers.Add(vm => handler((T)vm));
        }

        /// <summary>
        /// Called by a loaded scene for each of its view models.
        /// </summary>
        public void HandleViewModelLoaded(RentaFen.ViewModel viewModel)
        {
            var type = viewModel.GetType();
            _loadedViewModels[type] = viewModel;

            List<Action<RentaFen.ViewModel>> handlers;
            if (_pendingHandlers.TryGetValue(type, out handlers))
            {
                _pendingHandlers.Remove(type);
                foreach (var handler in handlers)
                {
                    handler(viewModel);
                }
            }
        }
    }
}
