/*
 * Keeps the client's current season. Once startup services and sign-in are ready, it forces a
 * fetch. After that, UpdateSeasons fetches again when no season is held, when forced, or when the
 * last fetch started more than UpdateTimer minutes ago. A successful response stores the first
 * active season, then loads the textures for that season's tracked commodity and registers one as
 * a sprite. Every completed request raises a change notification on SeasonProperty.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client;
using Dice.Client.Modules.Economy;
using Dice.Client.Modules.Networking;
using TorneVik.Dice.Common;
using System;

[RegisteredSingleton]
public class DMSSeasonManager : PropertyNotifyingMonoBehaviour
{
    public bool HasOpenedSeasonLeaderboardMenu { get; set; }
    public bool HasOpenedRankedPlayLeaderboardMenu { get; set; }

    private const long UpdateTimer = 30L;

    public static readonly string SeasonProperty = "Seasons";

    private bool _isUpdating = false;

    private DateTime _lastUpdated;

    private DmsSeasonDto _activeSeason;
    /// <summary>
    /// Can be null because there are no DMS rules yet
    /// </summary>
    public DmsSeasonDto ActiveSeason { get { return _activeSeason; } }

    public bool isUpdating { get { return _isUpdating; } }

    private bool _finishedRetrievingSeasons = false;
    public bool FinishedRetrievingSeasons { get { return _finishedRetrievingSeasons; } }

    private IEnumerator Start()
    {
        CommonServiceFactory.Register(this);
        var authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // Resumes only once services are initialized and the player is ready to play; Unity
        // rechecks the condition each frame.
        yield return new WaitWhile(()=>!AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);

        UpdateSeasons(true);

        yield return null;
    }

    public void UpdateSeasons(bool force)
    {
        // Example: the last fetch started at 10:00 server time and this call comes at 10:31,
        // giving 31 minutes, which is above 30, so a request is sent.
        if (ActiveSeason == null || force || (NetworkService.ApproximateServerTime - _lastUpdated).TotalMinutes > UpdateTimer && !_isUpdating)
        {
            // The time is stamped before sending, so a failed fetch still resets the interval.
            _lastUpdated = NetworkService.ApproximateServerTime;
            _isUpdating = true;
            var networkRequest = CommonServiceFactory
                .GetService<DiceNetworkRequestFactory>()
                .GetDMSSeasons((response) =>
                {
                    if (response.Error == null && response.Data != null && !response.Data.ActiveSeasons.IsNullOrEmpty())
                    {
                        _activeSeason = response.Data.ActiveSeasons.First();
                        StartCoroutine(CommonServiceFactory.GetService<CommodityAssetManager>().GetCommunityEventCurrency(_activeSeason.Season.TrackedCommodityKey, textures =>
                        {
                            if (textures == null || textures.Length <= 0)
                            {
                                return;
                            }

                            // Registers the last texture in the array under the commodity key.
                            CommonServiceFactory.GetService<CommoditySpritesheetBuilder>().AddSprite(textures[textures.Length - 1], _activeSeason.Season.TrackedCommodityKey);
                        }));
                    }
                    // Also raised on errors, while the previous season stays in place, so
                    // listeners should read ActiveSeason again instead of assuming new data.
                    RaisePropertyChanged(SeasonProperty);
                    _isUpdating = false;
                });
            NetworkService.QueueNetworkRequest(networkRequest);
        }
    }
}
