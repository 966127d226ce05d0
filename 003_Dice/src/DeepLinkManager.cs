/*
 * Holds incoming deep-link URIs until both the games manager and the suggested-users manager have
 * raised a property change, then publishes each one as a DeepLinkRequestedEvent domain event.
 * Start registers this object with the service factory and subscribes to both managers to set the
 * two readiness flags. It then hooks the platform's deep-link callback and adds a handler that
 * opens Play Store links externally. Only after that does it tell the platform it is ready.
 * Neither flag is ever reset, so after the first change from each manager every later link is
 * raised at once.
 */
using System;
using System.Collections;
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules.Game;
using RentaFen;
using Opencoding.CommandHandlerSystem;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

[RegisteredSingleton]
public class DeepLinkManager : MonoBehaviour
{
    bool _didReceiveGames;
    bool _didReceiveSuggestedUsers;

    void Start()
    {
        // Registering makes this instance reachable through CommonServiceFactory by other code.
        CommonServiceFactory.Register(this);

        var gamesManager = CommonServiceFactory.GetService<GamesManager>();
        // Any property change, whatever its name, counts as having received games.
        gamesManager.OnPropertyChanged += (propertyName) =>
        {
            _didReceiveGames = true;
        };
        var suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();
        suggestedUsersManager.OnPropertyChanged += (propertyName) =>
        {
            _didReceiveSuggestedUsers = true;
        };

        // Platform links go through the same waiting coroutine, so a link that arrives before data
        // has loaded is held rather than lost.
        Cymetec.CymetecPlatform.Instance.OnDeepLinkRequested += (uri) => {
            MojoApplication.StartApplicationCoroutine(RaiseDeepLinkWhenReady(uri));
        };

        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>((evt) =>
        {
            // The host must match exactly; links to any other host are ignored by this handler.
            if (evt.Uri.Host == "play.google.com")
            {
                Application.OpenURL(evt.Uri.AbsoluteUri);
            }
        });

        // This call comes after the callback above is attached.
        Cymetec.CymetecPlatform.Instance.SetReadyForDeepLinks();
    }

    IEnumerator RaiseDeepLinkWhenReady(Uri uri)
    {
        // Fast path: the event is raised on the coroutine's first step, with no delay.
        if (DeepLinkIsReady)
        {
            DomainEvents.Raise(new DeepLinkRequestedEvent { Uri = uri });
            yield break;
        }

        yield return new WaitUntil(() => DeepLinkIsReady);

        // The half-second pause applies only to links that had to wait.
        yield return new WaitForSeconds(0.5f);
        Debug.Log("RaiseDeepLinkAfterLoggedIn: Raising DeepLink request for [" + uri + "]");
        DomainEvents.Raise(new DeepLinkRequestedEvent { Uri = uri });
    }

    public void RaiseDeepLink(string link)
    {
        Uri uri;
        // Relative or unparsable strings are dropped without any log.
        if (Uri.TryCreate(link, UriKind.Absolute, out uri))
        {
            MojoApplication.StartApplicationCoroutine(RaiseDeepLinkWhenReady(uri));
        }
    }

    bool DeepLinkIsReady
    {
        get { return _didReceiveGames && _didReceiveSuggestedUsers; }
    }

    /// <summary>
    /// Exposed as the "deeplink" console command, which feeds the same path as a real link.
    /// </summary>
    [CommandHandler(Name = "deeplink", Description = "Raise the deep link url as if a user had visited the link externally or internally")]
    public void RaiseDeepLinkDebug(string url)
    {
        RaiseDeepLink(url);
    }
}
