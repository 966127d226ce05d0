/*
 * View model for one collapsible section of the awards page, fed a single group's list through
 * SetData. SetData takes the section title from the first achievement, decides whether the Show
 * All/Hide All toggle appears and publishes the list. ToggleExpandContract flips the expanded
 * flag, which GroupAchievements reads on every enumeration to decide which entries to yield.
 * AchievementComparer lets bound list views match items by title.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RentaFen;
using TorneVik.Common;
using Dice.Client.Modules.Achievements;
using Dice.Client.Modules.Localization;

public class AwardsSectionViewModel : ViewModel
{
    bool _expanded;

    string _groupName;
    public string GroupName { get { return _groupName; }}
    bool _listReady;
    public bool ListReady { get { return _listReady; }}
    
    List<AchievementWithProgress> _achievements;
    string _showHide;
    public bool ShowToggle{get{ return _showToggle;}}
    bool _showToggle = true;
    
    public string ShowHide
    {
        get
        {
            // Localized lazily on first read; ToggleExpandContract overwrites it afterwards.
            if(_showHide == null)
                _showHide = LocalizationManager.GetString("AwardsSectionShowAll", "Show All", "Shown as section toggle button in awards view");
            return _showHide;
        }
    }

    public IEnumerable<AchievementWithProgress> GroupAchievements
    {
        get
        {
            if (_achievements != null)
            {
                for (int i = 0; i < _achievements.Count; i++)
                {
                    var achievement = _achievements[i];
                    // The first entry and every permanent entry always show; other entries show
                    // only while expanded. For three non-permanent entries A, B and C, the
                    // collapsed view yields only A and the expanded view yields all three.
                    if (i == 0 || achievement.Scope == AchievementScope.Permanent)
                    {
                        yield return _achievements[i];
                    }
                    else if(_expanded)
                    {
                        yield return _achievements[i];
                    }
                }
            }
            yield break;
        }
    }
    
    AchievementComparer _groupAchievementsComparer = new AchievementComparer();
    public IEqualityComparer<object>  GroupAchievementsComparer
    {
        get { return _groupAchievementsComparer; }
    }

    public override void SetData(object data)
    {
        // Expects a List<AchievementWithProgress>; any other type makes the cast throw
        // InvalidCastException.
        _achievements = (List<AchievementWithProgress>)data;
        if (_achievements.Count > 0)
        {
            _groupName = _achievements[0].GetLocalizedSectionTitle();
            // Toggle visibility changes only when a title was found. It is hidden when the first
            // entry is permanent, or when the group has fewer than two entries, since item 0
            // always shows and nothing would be left to reveal.
            if (_groupName != null)
            {
                if (_achievements[0].Scope == AchievementScope.Permanent)
                {
                    RaisePropertyChanged("GroupName", GroupName);
                    _showToggle = false;
                }
                else
                {
                    RaisePropertyChanged("GroupName", GroupName);
                    if (_achievements.Count < 2)
                    {
                        _showToggle = false;
                    }
                }
            }
        }
        RaisePropertyChanged("ShowToggle", ShowToggle);
        RaisePropertyChanged("GroupAchievements", GroupAchievements);
        // ListReady is true once the group has at least one entry.
        _listReady = !_achievements.IsNullOrEmpty<AchievementWithProgress>();
        RaisePropertyChanged("ListReady", ListReady);
    }

    public void ToggleExpandContract()
    {
        // Each call swaps the flag and the label between Show All and Hide All, then re-raises
        // GroupAchievements so the bound list re-enumerates with the new filter.
        if(!_expanded)
        {
            _expanded = true;
            _showHide = LocalizationManager.GetString("AwardsSectionHideAll", "Hide All", "Shown as section toggle button in awards view");
        }
        else if(_expanded)
        {
            _expanded = false;
            _showHide = LocalizationManager.GetString("AwardsSectionShowAll", "Show All", "Shown as section toggle button in awards view");
        }
        RaisePropertyChanged("GroupAchievements", GroupAchievements);
        RaisePropertyChanged("ShowHide", ShowHide);
    }

    /// <summary>
    /// Equality used by the item comparer exposed through GroupAchievementsComparer.
    /// </summary>
    public class AchievementComparer  : IEqualityComparer<System.Object>
    {
        public AchievementComparer() {}

        public new bool Equals(System.Object x, System.Object y)
        {
            bool isEqual = false;
            // Two nulls are equal. A null paired with a non-null, any non-Achievement object, or a
            // pair where either title is null compares unequal.
            if (x == null && y == null)
            {
                isEqual = true;
            } 
            
            Achievement xAchievement = x as Achievement;
            Achievement yAchievement = y as Achievement;
            if(xAchievement != null && yAchievement != null)
            {
                if (xAchievement.Title != null && yAchievement.Title != null)
                {
                    isEqual = xAchievement.Title.Equals(yAchievement.Title);
                }
            }
            return isEqual; 
        }

        public int GetHashCode(System.Object obj)
        {
            int hashCode = 0;
            Achievement achievement = obj as Achievement;
            // Hashes by title when possible, so equal titles give equal hashes to match Equals;
            // other objects fall back to their own hash.
            if (achievement == null || achievement.Title == null)
            {
                hashCode = obj.GetHashCode();
            }
            else
            {
                hashCode = achievement.Title.GetHashCode();
            }
            return hashCode;
        }
    }

}
