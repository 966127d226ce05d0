/*
 * Turns the award manager's showable and daily awards into lists keyed by achievement group for
 * the awards page. ForceUpdate asks AwardsManager for a forced refresh, clears the ready flag and
 * starts a coroutine. The coroutine waits for AwardsManager.AwardsPopulated, rebuilds the
 * dictionary and sets AwardsListReady again. GetAwardsListOfType reads from that dictionary, so
 * callers should check AwardsListReady before relying on its result. The instance registers itself
 * with CommonServiceFactory in Start so other code can look it up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Achievements;

[RegisteredSingleton]
public class AwardsPageViewManager : MonoBehaviour
{
    bool awardsListReady;
    public bool AwardsListReady { get { return awardsListReady; }}
    
    Dictionary<AchievementGroup, List<AchievementWithProgress>> _achievementGroups;

    void Start()
    {
        CommonServiceFactory.Register<AwardsPageViewManager>(this);
    }

    public void ForceUpdate()
    {
        var awardsManager = CommonServiceFactory.GetService<AwardsManager>();
        awardsManager.UpdateAwards(force: true);
        // Cleared after the refresh request and before the coroutine starts, so readers see false
        // until the rebuild finishes.
        awardsListReady = false;

        StartCoroutine(UpdateAwards());
    }

    IEnumerator UpdateAwards()
    {
        var awardsManager = CommonServiceFactory.GetService<AwardsManager>();
        
        // Polls once per frame; if AwardsPopulated never turns true, the coroutine keeps running
        // and the ready flag stays false.
        while (!awardsManager.AwardsPopulated)
        {
            yield return null;
        }
        
        var awards =  awardsManager.ShowableAwards;

        // A fresh dictionary on each build, so groups from an earlier build do not linger.
        _achievementGroups = new Dictionary<AchievementGroup, List<AchievementWithProgress>>();

        foreach (var achievement in awards)
        {
            // Awards with null or empty metadata fall into the unknown group; otherwise the group
            // comes from the parsed metadata.
            AchievementGroup achievementGroup = AchievementGroup.unknown;
            if (!string.IsNullOrEmpty(achievement.Metadata))
            {
                var achievmentGroupMetaData = achievement.GetAchievementGroupMetaData();
                achievementGroup = achievmentGroupMetaData.AchievementGroup;
            }
            
            if (_achievementGroups.ContainsKey(achievementGroup))
            {
                _achievementGroups[achievementGroup].Add(achievement);
            }
            else
            {
                _achievementGroups[achievementGroup] = new List<AchievementWithProgress>();
                _achievementGroups[achievementGroup].Add(achievement);
            }
        }

        // Daily awards are always filed under DailyAchievement, whatever their metadata, and are
        // appended after any showable awards already placed there.
        foreach (AchievementWithProgress dailyAchievement in awardsManager.DailyAwards)
        {
            if (_achievementGroups.ContainsKey(AchievementGroup.DailyAchievement))
            {
                _achievementGroups[AchievementGroup.DailyAchievement].Add(dailyAchievement);
            }
            else
            {
                _achievementGroups[AchievementGroup.DailyAchievement] = new List<AchievementWithProgress>();
                _achievementGroups[AchievementGroup.DailyAchievement].Add(dailyAchievement);
            }
        }
        awardsListReady = true;
        
    }

    public List<AchievementWithProgress> GetAwardsListOfType(AchievementGroup group)
    {
        if (_achievementGroups != null)
        {
            var awardsList = new List<AchievementWithProgress>();
            // TryGetValue overwrites awardsList with null when the group has no entry, so an
            // absent group yields null here, while an unbuilt dictionary yields an empty list.
            _achievementGroups.TryGetValue(group, out awardsList);
            return awardsList;
        }
        else
        {
            return new List<AchievementWithProgress>();
        }
    }
}
