/*
 * Opens a server session for the logged-in user and keeps it open, reopening it when the push
 * token changes, when the Google ad id first becomes known, when a login event arrives, or when
 * the app resumes after a long pause. Start restores the stored token, subscribes to platform and
 * domain events, and launches three coroutines. OpenSession waits for UserService login, then
 * repeats the open call until one succeeds. Every trigger clears the shared _isSessionOpen flag
 * before it starts OpenSession, because the retry loop only runs while that flag is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorneVik.Common;
using TorneVik.Client.Services;
using Cymetec;
using UnityEngine;

namespace Dice.Client
{
    [RegisteredSingleton]
    public class AuthenticationManager : MonoBehaviour
    {
        /// <summary>
        /// Minimum pause, in seconds, after which a resume forces a new session (see
        /// OnApplicationPause).
        /// </summary>
        public const int NewSessionPeriodSeconds = 90;

        private const string PushTokenPrefsKey = "LastOpenedPushToken";
        private const string GuestLoginPrefsKey = "LoggedInAsGuest";

        public bool HasCompletedLogin { get; set; }  

        private void Awake()
        {
            CommonServiceFactory.Register(this);
        }

        private void Start()
        {
            // Restores the last token that was sent, so UpdatePushToken reports a change only when
            // the platform token differs from it, even across launches.
            _pushToken = PlayerPrefs.GetString(PushTokenPrefsKey, string.Empty);

            CymetecPlatform.Instance.OnPushTokenReceived += (newPushToken) => HandleNewPushToken(newPushToken);

            DomainEvents.RegisterDomainEventHandler<PushTokenUpdatedEvent>((PushTokenUpdatedEvent evt) =>
                {
                    if (!string.IsNullOrEmpty(evt.PushToken))
                    {
                        CymetecPlatform.Instance.PushToken = evt.PushToken;
                        HandleNewPushToken(evt.PushToken);
                    }
                });

            // Reopens only a session that is already open and has a push token, so a session still
            // opening is left alone.
            DomainEvents.RegisterDomainEventHandler((UserLoggedInEvent evt) =>
                {
                    if (_isSessionOpen && !string.IsNullOrEmpty(_pushToken))
                    {
                        _isSessionOpen = false;
                        StartCoroutine(OpenSession());
                    }
                });

            DomainEvents.RegisterDomainEventHandler((FacebookConnectedEvent evt) => SetGuestLogin(false));

            StartCoroutine(OpenSession());
            StartCoroutine(TrackPushToken());
            StartCoroutine(TrackGoogleAdId());
        }

        public bool IsReadyToPlay
        {
            get { return _isLoggedIn && HasCompletedLogin; }
        }

        private void HandleNewPushToken(string newToken)
        {
            // Reopens only when a session is open and the token really changed; otherwise a
            // pending or later OpenSession picks the token up through UpdatePushToken.
            if (_isSessionOpen && UpdatePushToken())
            {
                _isSessionOpen = false;
                StartCoroutine(OpenSession());
            }
        }

        /// <summary>
        /// Returns true only when the platform token is non-empty and differs from the stored one,
        /// and saves it to PlayerPrefs as a side effect; a null token counts as empty.
        /// </summary>
        private bool UpdatePushToken()
        {
            bool tokenUpdated = false;
			var token = CymetecPlatform.Instance.PushToken ?? string.Empty;

            if (token != _pushToken && token != string.Empty)
            {
                PlayerPrefs.SetString(PushTokenPrefsKey, token);

                if(!string.IsNullOrEmpty(CymetecPlatform.Instance.DeviceToken))
                {
                    TorneVikServices.SetTitanToken(CymetecPlatform.Instance.DeviceToken);
                }

                _pushToken = token;
                tokenUpdated = true;
            }

            return tokenUpdated;
        }

        private IEnumerator OpenSession()
        {
            var userService = CommonServiceFactory.GetService<UserService>();
            // Waits for login; _isLoggedIn then lets IsReadyToPlay become true once
            // HasCompletedLogin is also set.
            yield return new WaitWhile(() => !userService.IsLoggedIn);
            _isLoggedIn = true;
            userService.PersistUserInfo();

            while (!_isSessionOpen)
            {
                UpdatePushToken();

                var facebookToken = CommonServiceFactory.GetService<FacebookManager>().AccessToken;

                Debug.Log("Opening session with push token [" + _pushToken + "] and AdId [" + DeviceInfo.Instance.AdId + "] ...");

                // The callback clears this flag on success and on error, which releases the wait
                // below.
                bool isOpening = true;
                Singleton<FeatureService>.Instance.RefreshFeatures();
                userService.Open(_pushToken, facebookToken, (OpenResponse openResponse, Error err) =>
                {
                    isOpening = false;

                    if (err != null)
                    {
                        Debug.LogWarning("Failed to open session: " + err);
                    }
                    else
                    {
                        if (openResponse.ClientUpdate != null)
                        {
                            DomainEvents.Raise(new AppUpdateDesiredEvent { UpdateData = openResponse.ClientUpdate });
                        }

                        _isSessionOpen = true;
                    }
                });

                yield return new WaitWhile(() => isOpening);

                // After an error the flag stays false, so the loop retries every half second with
                // no limit.
                if (!_isSessionOpen)
                {
                    Debug.LogWarning("Will try to open session again...");
                    yield return new WaitForSeconds(0.5f);
                }
            }
        }

        private IEnumerator TrackGoogleAdId()
        {
            // Runs once per install: after the id is stored, later launches skip the whole body.
            if (!PlayerPrefs.HasKey("GoogleAdId"))
            {
                yield return new WaitWhile(() => string.IsNullOrEmpty(CymetecPlatform.Instance.GooglePlayAdId) || 
                                           string.IsNullOrEmpty(CymetecPlatform.Instance.DeviceToken));

                DeviceInfo.Instance.AdId = CymetecPlatform.Instance.GooglePlayAdId;
                PlayerPrefs.SetString("GoogleAdId", CymetecPlatform.Instance.GooglePlayAdId);
                TorneVikServices.SetTitanToken(CymetecPlatform.Instance.DeviceToken);

                // Reopens an already open session so that it is opened again with the ad id now
                // set.
                if (_isSessionOpen)
                {
                    _isSessionOpen = false;
                    StartCoroutine(OpenSession());
                }
            }
        }

        private IEnumerator TrackPushToken()
        {
            // Polling starts only after the first successful open, then checks every 30 seconds in
            // an endless loop.
            yield return new WaitWhile(() => !_isSessionOpen);
            while (true)
            {
                yield return new WaitForSeconds(30);
                if (UpdatePushToken())
                {
                    _isSessionOpen = false;
                    StartCoroutine(OpenSession());
                }
            }
        }

        private void OnApplicationPause(bool isPaused)
        {
            if(isPaused)
            {
                // Only a pause records the time, so a resume with no earlier pause does nothing.
                _whenAppClosed = DateTime.Now;
            }
            else if(Application.isPlaying && _whenAppClosed.HasValue)
            {
                var timeSpanClosed = DateTime.Now.Subtract(_whenAppClosed.Value);
                // Example: a pause of 120 seconds reaches 90 and reopens the session; a pause of
                // 60 seconds does not.
                if (timeSpanClosed.TotalSeconds >= NewSessionPeriodSeconds)
                {
                    _isSessionOpen = false;
                    StartCoroutine(OpenSession());
                }
            }
        }

        public static void SetGuestLogin(bool loggedInAsGuest)
        {
            PlayerPrefs.SetInt(GuestLoginPrefsKey, loggedInAsGuest ? 1 : 0);
        }

        /// <summary>
        /// A missing key reads as 0, so a fresh install reports false until SetGuestLogin(true)
        /// runs.
        /// </summary>
        public static bool IsLoggedInAsGuest
        {
            get { return PlayerPrefs.GetInt(GuestLoginPrefsKey) == 1; }
        }
		
        /// <summary>
        /// True only after a successful open response; every trigger clears it before it starts
        /// OpenSession.
        /// </summary>
        private bool _isSessionOpen = false;
        private string _pushToken = string.Empty;
        private DateTime? _whenAppClosed;
        private bool _isLoggedIn;

    }
}
