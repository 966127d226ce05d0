/*
 * Drives a Google sign-in on Android and turns its result into a callback, a saved logged-in flag
 * and a SocialAuthChangedEvent. Connect keeps one pending handler and asks the current activity to
 * start sign-in. Each Handle method then records the flag in PlayerPrefs, invokes and clears that
 * handler, and raises the event. LoginGooglePlay looks up the registered instance, hands the email
 * and token to UserService, and shows alerts when accounts switch or an error occurs.
 */
using UnityEngine;
using System;

using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	public class GoogleAuthManager : MonoBehaviour
	{ 
		/// <summary>
		/// PlayerPrefs key that holds 1 after a successful sign-in and 0 after a cancel or failure;
		/// IsLoggedIn reads it with a default of 0, so the flag persists between sessions.
		/// </summary>
		private static string GoogleLoggedInPrefsKey = "Dice.Google.LoggedIn";
		Action<string,string> _signInHandler;

		void Awake()
		{
			// Registering in Awake is what lets LoginGooglePlay reach this instance through
			// CommonServiceFactory.
			CommonServiceFactory.Register<GoogleAuthManager>(this);
		}

		public void Connect(Action<string,string> onComplete)
		{
			// Only one handler can be pending; calling Connect again before a result replaces the
			// earlier handler, and that earlier handler is never called.
			_signInHandler = onComplete;
			
			Debug.Log("GoogleAuthManager starting auth...");
			
			// The way to call the connect is first to create the web_application client_id on the google dashboard and call it in pararmeter. 
			// Then the server's authcode and email is the thing returned by the first handler. 
			// This is used to request a fetch of the users google id (very fast) as well as record their email to help let them make a choice.
			// Once an externalId is fetched this will be used to link/login.
			var googleClientId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com";
			// Connect returns no result of its own; results are processed only in the Handle
			// methods below.
			using (var noftClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (var unityActivity = noftClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					unityActivity.Call("signInWithLegacyGoogleAuth", googleClientId);
				}
			}

			Debug.Log("GoogleAuthManager started auth");
		}
		
		public bool IsLoggedIn
		{
			get { return PlayerPrefs.GetInt(GoogleLoggedInPrefsKey, 0) == 1; }
		}

		public void HandleGoogleAuthCancelled(string parms)
		{
			Debug.Log("GoogleAuthManager: Cancelled");

			PlayerPrefs.SetInt(GoogleLoggedInPrefsKey, 0);
			
			if (_signInHandler != null)
			{
				_signInHandler(null, null);
				// Clearing the handler keeps a later result from calling the same callback a
				// second time.
				_signInHandler = null;
			}
			
			DomainEvents.Raise(new SocialAuthChangedEvent());
		}

		public void HandleGoogleAuthFailed(string parms)
		{
			Debug.Log("GoogleAuthManager: Failed with [" + parms + "]");

			PlayerPrefs.SetInt(GoogleLoggedInPrefsKey, 0);
			
			if (_signInHandler != null)
			{
				_signInHandler(null, null);
				_signInHandler = null;
			}
			
			DomainEvents.Raise(new SocialAuthChangedEvent());
		}

		public void HandleGoogleAuthSucceeded(string parms)
		{
			Debug.Log("GoogleAuthManager: Succeeded with [" + parms + "]");

			PlayerPrefs.SetInt(GoogleLoggedInPrefsKey, 1);
			
			// When parms has no comma, the handler is neither called nor cleared, so it stays
			// pending for the next result.
			if (_signInHandler != null && parms != null && parms.Contains(","))
			{
				int i = parms.IndexOf(",", StringComparison.Ordinal);
				_signInHandler(parms.Substring(0, i), parms.Substring(i + 1));
				_signInHandler = null;
			}
			
			DomainEvents.Raise(new SocialAuthChangedEvent());
		}

		// STATIC METHODS
		public static void LoginGooglePlay()
		{
			// Java classes are not reachable from the editor, so only an alert is shown there.
			if (Application.isEditor)
			{
				DomainEvents.Raise(new Modules.UI.AlertEvent{
					Title = "Sorry!",
					Message = "Can't connect to Google Play from the editor",
				});
			}
			else
			{
				CommonServiceFactory.GetService<GoogleAuthManager>().Connect(delegate(string email, string token)
				{
					// The cancel and failure handlers pass two nulls, so those paths end here with
					// only a log line.
					if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(token))
					{
						Debug.Log("Got no token or email from Google");
					}
					else
					{
						CommonServiceFactory.GetService<UserService>()
							.AttachGooglePlayEmail(
								token,
								email,
				                SsoType.GooglePlaySilent,
								delegate(UserLoginResponse response, Action<bool> callback)
								{
									DomainEvents.Raise(new Modules.UI.AlertEvent()
									{
										Title = Modules.Localization.LocalizationManager.GetString("GoogleSwitchingAccountsTitle",
                                            "Switching accounts",
                                            "The title of a popup warning the user that if he connects to Google he will be switching to an existing account"),
										Message = Modules.Localization.LocalizationManager.GetString("GoogleSwitchingAccountsBody",
											"You are logging into an existing TorneVik account. Your guest games will be lost.",
											"Message for when a user is logged in as a guest and we prompt to switch accounts"),
										ActionLabel = Modules.Localization.LocalizationManager.GetString("ConnectToGoogleActionLabel",
										                                                                 "Connect",
                                                                                                 "Label on button to allow user to connect to Google"),
										DeclineLabel = Modules.Localization.LocalizationManager.GetString("ConnectToGoogleDeclineLabel",
										                                                                  "Later",
                                                                                                  "Label on button to allow user to not connect to Google"),
										OnAccept = () =>
										{
											callback(true);
										},
										OnDismiss = () =>
										{
											callback(false);
										},
										IsConfirm = true,
									});
								},
								delegate(Error error)
								{
									// A null error is the success path: guest login is switched
									// off and the leaderboard opens.
									if (error != null)
									{
										DomainEvents.Raise(
											new Modules.UI.AlertEvent()
											{
												Title = Modules.Localization.LocalizationManager.GetString("GoogleConnectAccountErrorTitle",
												                                                          "Oops...",
                                                                                                  "The title of an alert box showing an error when the user tried to connect a Google account to his TorneVik account"),
												Message = Modules.Localization.LocalizationManager.GetString("GoogleConnectAccountErrorBodyV2",
																											 "We failed to connect your Google account to your TorneVik account",
                                                                                                 "The body of an alert box showing an error when the user tried to connect a Google account to his TorneVik account"),
											});
									}
									else
									{
										AuthenticationManager.SetGuestLogin(false);
										GoogleLeaderboardService.ShowLeaderboard();
									}
								});
					}
				});
			}
		}
	}
}
