/*
 * Gets a Google Play Games auth code on Android and passes it to a handler supplied by the caller.
 * Connect builds a native authenticator on a background worker and starts its connect.
 * OnGooglePlayGamesConnected then reuses that authenticator to fetch the code; on failure, the
 * handler receives null.
 */
using System;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	public class GooglePlayGamesConnection : MonoBehaviour
	{
		private AndroidJavaObject _authenticator;
		
		private AndroidJavaClass _authenticatorClass;
		private AndroidJavaClass _unityPlayerClass;
		private AndroidJavaObject _activity;
		
		private Action<string> _connectHandler;
		
		private static readonly string _clientId = "YOUR_GAMES_CLIENT_ID.apps.googleusercontent.com";
		
		private void Awake()
		{
			// The object survives scene loads, so the stored handler and authenticator stay
			// available for the callbacks.
			DontDestroyOnLoad(gameObject);
		}

		private void Start()
		{
			CommonServiceFactory.Register<GooglePlayGamesConnection>(this);
		}
		
		public void Connect(Action<string> handler)
		{
			_connectHandler = handler;
			
			Debug.Log("GooglePlayGamesConnectionA");
			
			_authenticatorClass = new AndroidJavaClass("com.cymetec.diceunity.GoogleAuthenticator");
			
			_unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
			Debug.Log("GooglePlayGamesConnectionC");
			
			// The name is read here on the main thread, because Unity object APIs are not meant to
			// be used from worker threads.
			var gameObjectName = gameObject.name;
			
			CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(() =>
			{
				Debug.Log("GooglePlayGamesConnectionD");
				
				// A worker thread has to be attached to the JVM before it makes JNI calls.
				AndroidJNI.AttachCurrentThread();
				
				_activity = _unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
				
				_authenticator = _authenticatorClass.CallStatic<AndroidJavaObject>("build");
				_authenticator.Call("connect", _activity, gameObjectName, _clientId);
				
				Debug.Log("GooglePlayGamesConnectionE");
			}, null);
			
			Debug.Log("GooglePlayGamesConnectionF");
		}

		public void OnGooglePlayGamesConnected(string data)
		{
			Debug.Log("GPC: OnGooglePlayGamesConnected");
			
			string authCode = null;
			
			CommonServiceFactory.GetService<BackgroundWork>().ScheduleBackgroundWork(() =>
			{
				AndroidJNI.AttachCurrentThread();
				// The next delegate reads authCode, which this delegate sets, so the handler
				// receives the value fetched here.
				authCode = _authenticator.Call<string>("getAuthCode");
			}, () =>
			{
				Debug.Log("GPC: Got Auth Code [" + authCode + "]");
				if (_connectHandler != null)
				{
					_connectHandler(authCode);
				}
			});
		}

		public void OnGooglePlayGamesConnectionFailed(string data)
		{
			Debug.Log("GPC: OnGooglePlayGamesConnectionFailed");
			
			// The handler is not cleared here or on success, so each later callback calls it
			// again.
			if (_connectHandler != null)
			{
				_connectHandler(null);
			}
		}
	}
}
