/*
 * Keeps the preloader on screen through startup. The Display coroutine waits for the main scenes
 * to load, then waits for remote configuration unless the user is logged out or ten seconds pass.
 * It keeps the screen up for at least one second in total, then transitions out and reports that
 * startup is complete.
 */
using RentaFen;
using Cymetec;
using System.Collections;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
    public class PreloaderViewModel : ViewModel
    {
        private bool _areAllScenesLoaded = false;

        protected override void Start()
        {
            base.Start();
            StartCoroutine(Display());
        }

        IEnumerator Display()
        {
            var startTime = Time.unscaledTime;

            SceneLoader.OnMainScenesLoaded += HandleAllScenesLoaded;
            // The handler is subscribed just before the wait so that the flag it sets ends the
            // wait, and it is removed as soon as the scenes are in.
            yield return new WaitWhile(() => !_areAllScenesLoaded);
            SceneLoader.OnMainScenesLoaded -= HandleAllScenesLoaded;

            var startConfigTime = Time.unscaledTime;
            // Because && binds tighter than ||, the wait ends on whichever comes first: all three
            // configuration checks true, no logged-in user, or more than 10 seconds since
            // startConfigTime.
            yield return new WaitUntil(() => CymetecPlatform.Instance.experimentsService.AreVariablesLoaded &&
                                             Singleton<FeatureService>.Instance.HasRefreshed &&
                                             CommonServiceFactory.ServiceExists<RecommendedGamesModuleViewModel>() && CommonServiceFactory.GetService<RecommendedGamesModuleViewModel>().AreRecommendedGamesReady ||
                                             !Singleton<UserService>.Instance.IsLoggedIn ||
                                             Time.unscaledTime - startConfigTime > 10);
            Debug.LogFormat("Preloader waited {0:n1} seconds for the app to be configured", Time.unscaledTime - startConfigTime);

            yield return null;

            var elapsed = Time.unscaledTime - startTime;
            // This pads the preloader to a one-second minimum measured from startTime; for
            // example, 0.4 s elapsed waits another 0.6 s, while 2.3 s elapsed waits nothing.
            if (elapsed < 1.0f)
                yield return new WaitForSeconds(1.0f - elapsed);

            TransitionOut(false);

            var startupTime = Time.realtimeSinceStartup;
            Debug.LogFormat("Started up in {0:n1} seconds", startupTime);

            CymetecPlatform.Instance.TrackCustomEvent("startup_complete", "framecount", Time.frameCount, "timesincestartup", startupTime);
            DomainEvents.Raise(new StartupCompleteEvent());
        }


        void HandleAllScenesLoaded()
        {
            _areAllScenesLoaded = true;
        }
    }
}
