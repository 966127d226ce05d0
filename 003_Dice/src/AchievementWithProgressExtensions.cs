/*
 * Adds two behaviours to AchievementWithProgress without changing the type. A dummy flag is kept
 * in a static list outside the object. Google metadata is parsed lazily from the Metadata JSON and
 * cached by achievement Id. Both stores are static, so they are shared by every caller and nothing
 * here clears them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorneVik.Common;
using Newtonsoft.Json;

public static class AchievementWithProgressExtensions
{
    /// <summary>
    /// Created on the first SetIsDummy call; while it is null, GetIsDummy reports false for every
    /// achievement.
    /// </summary>
    private static List<AchievementWithProgress> dummyAchievements;
    private static Dictionary<int, GoogleAchievementMetadataDto> _googleMetaDataById = new Dictionary<int, GoogleAchievementMetadataDto>();

    public static bool GetIsDummy(this AchievementWithProgress achievementWithProgress)
    {
        return dummyAchievements != null && dummyAchievements.Contains(achievementWithProgress);
    }

    public static void SetIsDummy(this AchievementWithProgress achievementWithProgress, bool isDummy)
    {
        if(dummyAchievements == null) dummyAchievements = new List<AchievementWithProgress>();
        // The membership check keeps the list free of duplicates, so a single Remove is enough to
        // clear the flag.
        if(isDummy && !GetIsDummy(achievementWithProgress))
        {
            dummyAchievements.Add(achievementWithProgress);
        }
        else if(!isDummy)
        {
            dummyAchievements.Remove(achievementWithProgress);
        }
    }

    public static GoogleAchievementMetadataDto GetGoogleAchievementMetadataDto(this AchievementWithProgress achievementWithProgress)
    {
        GoogleAchievementMetadataDto metadata = null;
        if (!_googleMetaDataById.TryGetValue(achievementWithProgress.Id, out metadata))
        {
            if (!string.IsNullOrEmpty(achievementWithProgress.Metadata))
            {
                metadata = JsonConvert.DeserializeObject<GoogleAchievementMetadataDto>(achievementWithProgress.Metadata);
            }

            // A null result is cached too, so an empty Metadata is not re-checked, and later
            // changes to Metadata under the same Id are not seen.
            _googleMetaDataById[achievementWithProgress.Id] = metadata;
        }

        return metadata;
    }
}
