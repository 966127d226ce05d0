// Stands in for the game's server: the routes of the reward inbox, events, community events, goals and onboarding (jobs 55-57, 63-65).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace GameServer
{
    internal partial class Game
    {
        private void AddRewardsRoutes()
        {
            Add<EventsResponse>("GET", "event-lobby", true, call => new EventsResponse { Events = new List<EventModel>(), Marquees = new List<MarqueeModel>(), Version = CatalogVersion });
            Add<FtueLessonsResponse>("GET", "ftue-lessons", true, call => new FtueLessonsResponse { Lessons = new List<FtueLessonModel>() });
            Add<AchievementManifestResponse>("GET", "achievements", true, call => new AchievementManifestResponse { Achievements = new List<Achievement>() });
            Add<AchievementGetResponse>("GET", "me/achievements", true, call => new AchievementGetResponse());
        }
    }
}
