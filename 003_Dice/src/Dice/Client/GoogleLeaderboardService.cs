/*
 * Sends the device player's score to a Google leaderboard through the current Android activity,
 * and can open that leaderboard. Init runs as a coroutine: it waits one frame, looks up
 * GoogleAuthManager, and subscribes to GameOverEvent.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using System.Collections;

namespace Dice.Client
{
	public class GoogleLeaderboardService
	{
		private static GoogleAuthManager _authManager;
		
		private static string leaderboardId = "YOUR_LEADERBOARD_ID";

		public static IEnumerator Init()
		{
			// The one-frame wait gives components that register in Awake, such as
			// GoogleAuthManager, time to register before GetService runs.
			yield return null;

			_authManager = CommonServiceFactory.GetService<GoogleAuthManager>();

			DomainEvents.RegisterDomainEventHandler<GameOverEvent>(evt =>
			{
				// A score is sent only while the saved login flag is set, only for a positive
				// score from a game that has a device player, and only when IsDms is false.
				if (_authManager.IsLoggedIn && evt.Game != null && evt.Game.DevicePlayer != null && evt.Game.DevicePlayer.Score > 0 && !evt.Game.IsDms)
				{
					SendScore(evt.Game.DevicePlayer.Score);
				}
			});
		}

		private static void SendScore(int score)
		{
			using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (var curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					curActivity.Call("sendToGoogleLeaderboard", leaderboardId, score);
				}
			}
		}
		
		public static void ShowLeaderboard()
		{
			Debug.Log("GoogleLeaderboardService ShowLeaderboard...");
			
			using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (var curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					curActivity.Call("showLeaderboard", leaderboardId);
				}
			}
			
			Debug.Log("GoogleLeaderboardService ShowLeaderboard finished");
		}
	}
}
