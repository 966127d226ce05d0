/*
 * Defines a fixed set of feature names as string constants, each equal to its own identifier, and
 * gathers them once into a read-only list. The static constructor adds every constant to a local
 * list and wraps it. Features is therefore ready before any code reads it and can't be changed
 * afterwards. Code can use one constant to name a single feature, or enumerate Features to get all
 * of them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TorneVik.Common
{
	public static class CommonFeatures
	{


        /// <summary>
        /// Being const, these values are copied into calling code at compile time, so reading one
        /// does not run the static constructor.
        /// </summary>
        public const string TestingFeature = "TestingFeature";
        public const string Tournaments = "Tournaments";
        public const string RequestSigning = "RequestSigning";
        public const string Leaderboards = "Leaderboards";
        public const string TournamentStandings = "TournamentStandings";
        public const string PhantomGames = "PhantomGames";
        public const string PhantomEndOfTurnSuggestions = "PhantomEndOfTurnSuggestions";
        public const string StarLevels = "StarLevels";
        public const string ServerInspectedAchievements = "ServerInspectedAchievements";
        public const string GameCenter = "GameCenter";
        public const string Localization = "Localization";
        public const string RankedMatchMaking = "RankedMatchMaking";
        public const string SitAndGo = "SitAndGo";
        public const string PromotedBuddy = "PromotedBuddy";
        public const string MatchOfTheDay = "MatchOfTheDay";
        public const string AlwaysShowDisplayName = "AlwaysShowDisplayName";
        public const string RewardInbox = "RewardInbox";        
        public const string CommunityEvents = "CommunityEvents";
        public const string VanityFrames = "VanityFrames";
		public const string RankedPlay = "RankedPlay";
		public const string EndGameReward = "EndGameReward";
		public const string FacebookConnectIncentive = "FacebookConnectIncentive";
		public const string RankedPlayV2 = "RankedPlayV2";
		public const string Presence = "Presence";
        public const string DailyAchievementUpdate = "DailyAchievementUpdate";
		public const string RecurringChallenges = "RecurringChallenges";
        public const string PushNotificationIncentive = "PushNotificationIncentive";
        public const string DiceUXV5 = "DiceUXV5";
        public const string Pusher = "Pusher";
		public const string LongMessageIDs = "LongMessageIDs";
        public const string EndOfGameOverlay = "EndOfGameOverlay";
        public const string Clubs = "Clubs";

        /// <summary>
        /// Set only in the static constructor; callers get a read-only view, so they cannot add,
        /// remove or replace names.
        /// </summary>
        public static readonly ReadOnlyCollection<string> Features;

        /// <summary>
        /// Runs once, before Features is first read. A constant declared above without a matching
        /// Add call below is left out of Features.
        /// </summary>
        static CommonFeatures()
	    {
	        // A List keeps insertion order and allows duplicates, so Features enumerates in this
	        // Add order and nothing checks for a name added twice. Each of the 32 constants is
	        // added exactly once, in declaration order.
	        var builder = new List<string>();
            builder.Add(TestingFeature);
            builder.Add(Tournaments);
            builder.Add(RequestSigning);
            builder.Add(Leaderboards);
            builder.Add(TournamentStandings);
            builder.Add(PhantomGames);
            builder.Add(PhantomEndOfTurnSuggestions);
            builder.Add(StarLevels);
            builder.Add(ServerInspectedAchievements);
            builder.Add(GameCenter);
            builder.Add(Localization);
            builder.Add(RankedMatchMaking);
            builder.Add(SitAndGo);
            builder.Add(PromotedBuddy);
            builder.Add(MatchOfTheDay);
            builder.Add(AlwaysShowDisplayName);
            builder.Add(RewardInbox);
            builder.Add(CommunityEvents);
            builder.Add(VanityFrames);
			builder.Add(RankedPlay);
			builder.Add(EndGameReward);
			builder.Add(FacebookConnectIncentive);
			builder.Add(RankedPlayV2);
			builder.Add(CommonFeatures.Presence);
            builder.Add(DailyAchievementUpdate);
			builder.Add(CommonFeatures.RecurringChallenges);
            builder.Add(PushNotificationIncentive);
            builder.Add(DiceUXV5);
            builder.Add(Pusher);
			builder.Add(LongMessageIDs);
            builder.Add(EndOfGameOverlay);
            builder.Add(CommonFeatures.Clubs);

            // ReadOnlyCollection wraps builder rather than copying it; since builder is local, no
            // other reference can change the list.
            Features = new ReadOnlyCollection<string>(builder);
	    }
	}
}
