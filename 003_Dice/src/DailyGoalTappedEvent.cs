/*
 * Domain event pairing an achievement with a UI RectTransform; the constructor stores both in
 * public fields.
 */
using UnityEngine;
using TorneVik.Common;

public class DailyGoalTappedEvent : IDomainEvent
{
    public AchievementWithProgress achievement;
    public RectTransform transform;

    public DailyGoalTappedEvent(AchievementWithProgress achievement, RectTransform transform)
    {
        this.achievement = achievement;
        this.transform = transform;
    }
}
