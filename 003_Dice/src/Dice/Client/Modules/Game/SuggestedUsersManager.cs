/*
 * Keeps the list of suggested opponents and a separate match-of-the-day user. Once services and
 * sign-in are ready, it loads a cached copy from local storage. It asks the server for a list when
 * there is no cache, and for a refresh when the cache is older than 60 minutes or holds fewer than
 * 3 users. Both cached and server lists pass through ParseSuggestedUsers and then UpdateUsers,
 * which takes the match-of-the-day user out of the list, rewrites the cache and raises change
 * notifications. A played match of the day is hidden for one day through a tick stamp kept in
 * PlayerPrefs.
 */
using System;
using Dice.Client.LocalDtos;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using TorneVik.Client;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using System.Globalization;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.Localization;

namespace Dice.Client.Modules.Game
{
    [RegisteredSingleton]
    public class SuggestedUsersManager : PropertyNotifyingMonoBehaviour
    {
        private List<SuggestedUser> _suggestedUsers = new List<SuggestedUser>();

        private SuggestedUser _matchOfTheDayUser;
        /// <summary>
        /// Taken from the server's NextRefresh; it stays null until a server response arrives,
        /// since cache loads never set it.
        /// </summary>
        private DateTime? _nextTimeAvailable;

        /// <summary>
        /// Cursor for GetSuggestedUser; starting at -1 makes the first call return index 0.
        /// </summary>
        int currentSuggestedUser = -1;

        /// <summary>
        /// Cache thresholds checked in LoadSuggestedUsers: age in minutes of server time, and
        /// minimum list size.
        /// </summary>
        const int minRefreshMinutes = 60;
        const int minRefreshUsers = 3;

        /// <summary>
        /// PlayerPrefs key holding the server-time ticks of the last started match of the day,
        /// written as an invariant-culture string.
        /// </summary>
        private static readonly string _matchOfTheDayTimePrefsKey = "LastMatchOfTheDayTime";

        void Awake()
        {
            // Registered in Awake so other components can reach it through
            // CommonServiceFactory.GetService before any Start runs.
            CommonServiceFactory.Register(this);
        }

        // Use this for initialization
        IEnumerator Start()
        {
            var authManager = CommonServiceFactory.GetService<AuthenticationManager>();

            // Loading waits until services are initialized and the user is ready to play, because
            // a cache miss sends a network request.
            yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);

            LoadSuggestedUsers();
        }

        public bool AreSuggestedUsersAvailable
        {
            get
            {
                if (_suggestedUsers.NullSafeCount() == 0 || _suggestedUsers == null)
                {
                    return false;
                }

                return true;
            }
        }

        void LoadSuggestedUsers()
        {
            // A null cache leads to a plain fetch; a stale or short cache leads to a refresh
            // request instead of using the cached list.
            LocalStorage.GetObjectAsync<SuggestedUsersCache>(SuggestedUsersFilename, (SuggestedUsersCache cache) =>
            {
                if (cache == null)
                {
                    UpdateSuggestedUsers(false);
                }
                else
                {
                    _suggestedUsers = cache.SuggestedUsers;

                    // For example, a cache refreshed 61 minutes ago by approximate server time, or
                    // one holding only 2 users, triggers a refresh.
                    if (NetworkService.ApproximateServerTime.Subtract(cache.LastRefreshed).TotalMinutes > minRefreshMinutes ||
                         _suggestedUsers.Count < minRefreshUsers)
                    {
                        UpdateSuggestedUsers(true);
                    }
                    else
                    {
                        ParseSuggestedUsers();

                        // The cached match of the day is used only when parsing the list did not
                        // find one.
                        if (_matchOfTheDayUser == null && cache.MatchOfTheDay != null)
                        {
                            _matchOfTheDayUser = cache.MatchOfTheDay;
                        }

                        UpdateUsers();
                    }
                }
            });
        }

        void HandleReceivedSuggestedUsers(TorneVik.Common.Response<SuggestedUsersResponse> response, Action onComplete)
        {
			// On error it returns without updating, notifying or calling onComplete.
			if (response.Error != null)
			{
				return;
			}

            _nextTimeAvailable = response.Data.NextRefresh;
            _suggestedUsers = response.Data.SuggestedUsers;

            ParseSuggestedUsers();
            UpdateUsers();

            RaisePropertyChanged("SuggestedUsersUpdated");

            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>
        /// Both request kinds send their result to HandleReceivedSuggestedUsers; the request is
        /// only queued, so the update happens later.
        /// </summary>
        public void UpdateSuggestedUsers(bool refresh, Action onComplete = null)
        {
            NetworkRequest networkRequest = null;

            if (refresh)
            {
                networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().RefreshSuggestedUsers((response) =>
                {
                    HandleReceivedSuggestedUsers(response, onComplete);
                });
            }
            else
            {
                networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetSuggestedUsers((response) =>
                {
                    HandleReceivedSuggestedUsers(response, onComplete);
                });
            }

            NetworkService.QueueNetworkRequest(networkRequest);
        }

        /// <summary>
        /// The challenged user is removed and the cache rewritten. The saved match of the day comes
        /// from the MatchOfTheDayUser property, so it is saved as null while within a day of being
        /// played.
        /// </summary>
        public void ChallengedUser(SuggestedUser user)
        {
            _suggestedUsers.Remove(user);
            RaisePropertyChanged("SuggestedUsers");

            LocalStorage.SaveObjectAsync(SuggestedUsersFilename, new SuggestedUsersCache
            {
                SuggestedUsers = new List<SuggestedUser>(_suggestedUsers),
                MatchOfTheDay = MatchOfTheDayUser
            });
        }

        /// <summary>
        /// Changes nothing; it only prompts listeners to read the list again.
        /// </summary>
        public void SuggestNewUser()
        {
            RaisePropertyChanged("SuggestedUsers");
        }

        /// <summary>
        /// If several advertised players or matches of the day are present, the last one wins. An
        /// empty or null list leaves the previous match-of-the-day user in place.
        /// </summary>
        void ParseSuggestedUsers()
        {
            if (_suggestedUsers != null && _suggestedUsers.Count > 0)
            {
                foreach (var user in _suggestedUsers)
                {
                    if (user.Type == SuggestedUserType.AdvertisedPlayer || user.Type == SuggestedUserType.MatchOfTheDay)
                    {
                        _matchOfTheDayUser = user;
                    }
                }
            }
        }

        /// <summary>
        /// The match-of-the-day user is taken out of the list so it is not offered twice; a copy of
        /// the list is saved so later removals don't alter what is written.
        /// </summary>
        private void UpdateUsers()
        {
            if (_matchOfTheDayUser != null && _suggestedUsers.Contains(_matchOfTheDayUser))
            {
                _suggestedUsers.Remove(_matchOfTheDayUser);
            }

            LocalStorage.SaveObjectAsync(SuggestedUsersFilename, new SuggestedUsersCache
            {
                SuggestedUsers = new List<SuggestedUser>(_suggestedUsers),
                MatchOfTheDay = MatchOfTheDayUser
            });

            RaisePropertyChanged("SuggestedUsers");
            RaisePropertyChanged("MatchOfTheDayUser");
        }

        private string SuggestedUsersFilename
        {
            // Cache file in the app's persistent data folder; both load and save use this path.
            get { return Path.Combine(IOUtility.PersistentDataPath, "SuggestedUsers-v4.dat"); }
        }

        public IEnumerable<SuggestedUser> SuggestedUsers
        {
            get { return _suggestedUsers.AsEnumerable(); }
        }

        public List<SuggestedUser> NonPromotedUsers
        {
            // Builds a new list on each call, excluding both AdvertisedPlayer and SuggestedUser
            // entries.
            get { return _suggestedUsers.Where(x => x.Type != SuggestedUserType.AdvertisedPlayer && x.Type != SuggestedUserType.SuggestedUser).ToList(); }
        }

        /// <summary>
        /// Steps through the list in a cycle; with 3 users, calls return indexes 0, 1, 2, 0 and so
        /// on.
        /// </summary>
        public SuggestedUser GetSuggestedUser()
        {
            currentSuggestedUser++;

            if (currentSuggestedUser > _suggestedUsers.NullSafeCount() - 1)
            {
                currentSuggestedUser = 0;
            }

            var user = _suggestedUsers[currentSuggestedUser];

            return user;
        }

        /// <summary>
        /// Returns null when the stored stamp parses and less than one day of server time has
        /// passed since it. For example, a match played 23 hours ago gives null and one played 25
        /// hours ago gives the user.
        /// </summary>
        public SuggestedUser MatchOfTheDayUser
        {
            get
            {
                var motd = _matchOfTheDayUser;

                if (motd != null)
                {
                    var motdIsoString = PlayerPrefs.GetString(_matchOfTheDayTimePrefsKey, string.Empty);
                    long motdTime = 0;
                    if (motdIsoString != string.Empty && long.TryParse(motdIsoString, out motdTime))
                    {
                        // new DateTime(ticks) rebuilds the server time saved by
                        // ConsumeMatchOfTheDay.
                        if (NetworkService.ApproximateServerTime - new DateTime(motdTime) < TimeSpan.FromDays(1))
                        {
                            motd = null;
                        }
                    }
                }

                return motd;
            }
        }

        /// <summary>
        /// Calls onComplete(null) at once when no match is available; otherwise the match of the
        /// day is marked played only if a game was actually created.
        /// </summary>
        public void StartMatchOfTheDayGame(Action<Dice.Client.Modules.Game.Game> onComplete, 
            StartContext startContext = StartContext.Shuffled)
        {
            var user = MatchOfTheDayUser;
            if (user == null)
            {
                onComplete(null);
            }
            else
            {
                CommonServiceFactory.GetService<GamesManager>().CreateMatchOfTheDayGame(user.Id, startContext, (err, newGame) =>
                {
                    if (newGame != null)
                        ConsumeMatchOfTheDay();
                    onComplete(newGame);
                }, null);
            }
        }

        private void ConsumeMatchOfTheDay()
        {
            // Saving the ticks with the invariant culture lets the getter's long.TryParse read
            // them back; the notification lets listeners see the user become null.
            PlayerPrefs.SetString(_matchOfTheDayTimePrefsKey, NetworkService.ApproximateServerTime.Ticks.ToString(CultureInfo.InvariantCulture));
            RaisePropertyChanged("MatchOfTheDayUser");
        }

        public DateTime? NextRefresh
        {
            get
            {
                return _nextTimeAvailable;
            }
        }
    }
}
