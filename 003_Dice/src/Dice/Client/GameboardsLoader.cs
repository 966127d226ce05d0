/*
 * Loads the game board scenes for PVP, DMS, lucky dice, tournament and tutorial play through the
 * SceneLoader service, and caches the view models those loads return. On Start it preloads the
 * four cacheable boards one per frame, passing null handlers so the results only fill the cache.
 * Each cached getter either hands back its stored view model at once or starts a scene load and
 * calls the handler when the loader's callback delivers the view model. The tutorial board is
 * never cached. CurrentStyle is fixed at SingleScreen, so only the single-screen view model types
 * are ever loaded.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using System.Collections;
using System;

namespace Dice.Client
{
    [RegisteredSingleton]
    public class GameboardsLoader : MonoBehaviour
    {
        /// <summary>
        /// Each field stays null until its scene load callback runs, and it holds the single-screen
        /// subtype when that style is used. A getter called while a load is still pending sees null
        /// and starts another load.
        /// </summary>
        private PVPGameBoardViewModel _PVPGameboardViewModel;
        private DMSGameBoardViewModel _DMSGameboardViewModel;
        private TournamentGameBoardViewModel _TournamentGameBoardViewModel;
        private LuckyDiceGameBoardViewModel _LuckyDiceGameBoardViewModel;

        /// <summary>
        /// CurrentStyle only ever returns SingleScreen. In the getters, any other value, Random
        /// included, falls through to the non-single-screen view model types.
        /// </summary>
        public enum GameboardStyle
        {
            Random,
            SingleScreen,
            Classic
        }

        void Awake()
        {
            // Registration happens in Awake, so the service can be looked up before Start begins
            // preloading.
            CommonServiceFactory.Register<GameboardsLoader>(this);
        }

        private void Start()
        {
            // The style argument is passed to the coroutine, but the coroutine does not read it.
            StartCoroutine(LoadGameBoardsAsync(CurrentStyle));
        }

        /// <summary>
        /// Starts one scene load per frame in a fixed order: PVP, DMS, lucky dice, then tournament.
        /// The null handlers mean each result is only stored in its cache field.
        /// </summary>
        private IEnumerator LoadGameBoardsAsync(GameboardStyle style)
        {
            GetPVPGameboardViewModel(null);
            yield return null;

            GetDMSGameboardViewModel(null);
            yield return null;

            GetLuckyDiceGameboardViewModel(null);
            yield return null;

            GetTournamentGameboardViewModel(null);
        }

        public GameboardStyle CurrentStyle
        {
            // Always use the single screen style.
            get { return GameboardStyle.SingleScreen; }
        }

        /// <summary>
        /// On a cache hit the handler runs synchronously, before this method returns. On a miss it
        /// runs whenever SceneLoader invokes the callback. A null handler is allowed in both cases.
        /// </summary>
        public void GetPVPGameboardViewModel(Action<PVPGameBoardViewModel> handler)
        {
            if (_PVPGameboardViewModel == null)
            {
                if (CurrentStyle == GameboardStyle.SingleScreen)
                {
                    CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<PVPGameboardSingleScreenViewModel>(vm =>
                    {
                        _PVPGameboardViewModel = vm;

                        if (handler != null)
                            handler(_PVPGameboardViewModel);
                    });
                    // Returning here keeps the method from also starting a load of the
                    // non-single-screen type below.
                    return;
                }

                CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<PVPGameBoardViewModel>(vm =>
                {
                    _PVPGameboardViewModel = vm;

                    if (handler != null)
                        handler(_PVPGameboardViewModel);
                });
            }
            else
            {
                // Cached path: the handler gets the stored instance, and no scene load is started.
                if (handler != null)
                    handler(_PVPGameboardViewModel);
            }
        }

        /// <summary>
        /// Same cache-or-load pattern as the PVP getter, applied to the DMS board and its own cache
        /// field.
        /// </summary>
        public void GetDMSGameboardViewModel(Action<DMSGameBoardViewModel> handler)
        {
            if (_DMSGameboardViewModel == null)
            {
                if (CurrentStyle == GameboardStyle.SingleScreen)
                {
                    CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<DMSGameBoardSingleScreenViewModel>(vm =>
                    {
                        _DMSGameboardViewModel = vm;

                        if (handler != null)
                            handler(_DMSGameboardViewModel);
                    });
                    return;
                }

                CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<DMSGameBoardViewModel>(vm =>
                {
                    _DMSGameboardViewModel = vm;

                    if (handler != null)
                        handler(_DMSGameboardViewModel);
                });
            }
            else
            {
                if (handler != null)
                    handler(_DMSGameboardViewModel);
            }
        }


        /// <summary>
        /// Same cache-or-load pattern as the PVP getter, applied to the tournament board.
        /// </summary>
        public void GetTournamentGameboardViewModel(Action<TournamentGameBoardViewModel> handler)
        {
            if (_TournamentGameBoardViewModel == null)
            {
                if (CurrentStyle == GameboardStyle.SingleScreen)
                {
                    CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<TournamentGameBoardSingleScreenViewModel>(vm =>
                    {
                        _TournamentGameBoardViewModel = vm;

                        if (handler != null)
                            handler(_TournamentGameBoardViewModel);
                    });
                    return;
                }

                CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<TournamentGameBoardViewModel>(vm =>
                {
                    _TournamentGameBoardViewModel = vm;

                    if (handler != null)
                        handler(_TournamentGameBoardViewModel);
                });
            }
            else
            {
                if (handler != null)
                    handler(_TournamentGameBoardViewModel);
            }
        }

        /// <summary>
        /// Same cache-or-load pattern as the PVP getter, applied to the lucky dice board.
        /// </summary>
        public void GetLuckyDiceGameboardViewModel(Action<LuckyDiceGameBoardViewModel> handler)
        {
            if (_LuckyDiceGameBoardViewModel == null)
            {
                if (CurrentStyle == GameboardStyle.SingleScreen)
                {
                    CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<LuckyDiceGameBoardSingleScreenViewModel>(vm =>
                    {
                        _LuckyDiceGameBoardViewModel = vm;

                        if (handler != null)
                            handler(_LuckyDiceGameBoardViewModel);
                    });
                    return;
                }

                CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<LuckyDiceGameBoardViewModel>(vm =>
                {
                    _LuckyDiceGameBoardViewModel = vm;

                    if (handler != null)
                        handler(_LuckyDiceGameBoardViewModel);
                });
            }
            else
            {
                if (handler != null)
                    handler(_LuckyDiceGameBoardViewModel);
            }
        }

        /// <summary>
        /// Unlike the other getters, nothing is cached here, so each call loads the tutorial scene
        /// again and hands the handler a fresh view model.
        /// </summary>
        public void GetTutorialGameboardViewModel(Action<TutorialGameboardViewModel> handler)
        {
            if (CurrentStyle == GameboardStyle.SingleScreen)
            {
                CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<TutorialGameboardSingleScreenViewModel>(vm =>
                {
                    if (handler != null)
                        handler(vm);
                });
                return;
            }

            CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<TutorialGameboardViewModel>(vm =>
            {
                if (handler != null)
                    handler(vm);
            });
        }
    }
}
