/*
 * Sends achievement unlocks and step counts to Google Play Games, and opens the achievements
 * screen, by calling methods on the current Unity Android activity. Both list methods first drop
 * achievements without Google metadata or with an empty Google ID.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TorneVik.Common;

namespace Dice.Client
{
	public class GoogleAchievementsService
	{
		public static void ClaimAchievement(List<AchievementWithProgress> achievements)
		{
			// If no achievements pass this filter, no Java objects are created at all.
			var eligibleAchievements = achievements.Where(a => a.GetGoogleAchievementMetadataDto() != null && !string.IsNullOrEmpty(a.GetGoogleAchievementMetadataDto().GoogleAchievementId)).ToList();

			if (eligibleAchievements.Count > 0)
			{
				// Both Java handles are disposed after the loop, so one pair is shared by every
				// call in the batch.
				using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (var curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						foreach (var achievement in eligibleAchievements)
						{
							curActivity.Call("claimAchievement", new []{achievement.GetGoogleAchievementMetadataDto().GoogleAchievementId});
						}
					}
				}
			}
		}

		public static void ShowAchievements()
		{
			using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (var curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					curActivity.Call("showAchievements");
				}
			}
		}

		public static void SetStepsForAchievements(List<AchievementWithProgress> achievements)
		{
			var eligibleAchievements = achievements.Where(a => a.GetGoogleAchievementMetadataDto() != null && !string.IsNullOrEmpty(a.GetGoogleAchievementMetadataDto().GoogleAchievementId)).ToList();

			if (eligibleAchievements.Count > 0)
			{
				using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					using (var curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
					{
						foreach (var achievement in eligibleAchievements)
						{
							// MetricProgress is passed with an int cast, and the call is made for
							// each filtered achievement in list order.
							curActivity.Call("setStepsForAchievement", achievement.GetGoogleAchievementMetadataDto().GoogleAchievementId, (int)achievement.MetricProgress);
						}
					}
				}
			}
		}
	}
}
