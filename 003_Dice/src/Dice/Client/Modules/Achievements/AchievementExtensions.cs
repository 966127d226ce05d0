/*
 * Derives display data for an Achievement. Its group view and level view are both read from the
 * same Metadata JSON string, each parsed on first request and cached per achievement Id. The group
 * then selects a localized Awards-page section title. Daily-scope achievements bypass the JSON and
 * always land in the daily group. GetLocalizedSectionTitle calls GetAchievementGroup, which calls
 * GetAchievementGroupMetaData, so section titles also depend on what the group cache holds.
 */
using System.Collections.Generic;
using Dice.Client.Modules.Localization;

using Newtonsoft.Json;
using TorneVik.Common;

namespace Dice.Client.Modules.Achievements
{
    public static class AchievementExtensions
    {
        /// <summary>
        /// Per-Id cache of the group view of Metadata; entries, including null ones, are never
        /// removed here.
        /// </summary>
        private static Dictionary<int, AchievementGroupMetadata> _groupMetaDataById = new Dictionary<int, AchievementGroupMetadata>();
        /// <summary>
        /// Separate cache for the level view, because the same JSON is parsed into a different type
        /// and the two results cannot share one dictionary.
        /// </summary>
        private static Dictionary<int, LevelAchievementMetadataDto> _levelMetaDataById = new Dictionary<int, LevelAchievementMetadataDto>();

        public static AchievementGroupMetadata GetAchievementGroupMetaData(this Achievement achievement)
        {
            AchievementGroupMetadata metadata = null;
            // Lookup is by Id only: a second Achievement object with the same Id gets the first
            // one's parsed result, even if its Metadata string differs.
            if (!_groupMetaDataById.TryGetValue(achievement.Id, out metadata))
            {
                // Null or empty Metadata skips parsing and leaves metadata null, which is still
                // stored below.
                if (!string.IsNullOrEmpty(achievement.Metadata))
                {
                    metadata = JsonConvert.DeserializeObject<AchievementGroupMetadata>(achievement.Metadata);
                }

                // Storing null as well means an achievement without metadata is found in the cache
                // on later calls instead of being tested again.
                _groupMetaDataById[achievement.Id] = metadata;
            }

            return metadata;
        }

        /// <summary>
        /// Same lazy parse-and-cache pattern as the group method, reading the same Metadata string
        /// as a LevelAchievementMetadataDto.
        /// </summary>
        public static LevelAchievementMetadataDto GetLevelAchievementMetadataDto(this Achievement achievement)
        {
            LevelAchievementMetadataDto metadata = null;
            if (!_levelMetaDataById.TryGetValue(achievement.Id, out metadata))
            {
                if (!string.IsNullOrEmpty(achievement.Metadata))
                {
                    metadata = JsonConvert.DeserializeObject<LevelAchievementMetadataDto>(achievement.Metadata);
                }

                _levelMetaDataById[achievement.Id] = metadata;
            }

            return metadata;
        }

        /// <summary>
        /// Scope wins over metadata: a Daily achievement is DailyAchievement even when its JSON
        /// names another group. Otherwise the parsed group is used, and null metadata leaves
        /// unknown.
        /// </summary>
        public static AchievementGroup GetAchievementGroup(this Achievement achievement)
        {
            AchievementGroup group = AchievementGroup.unknown;

            if (achievement.Scope == AchievementScope.Daily)
            {
                group = AchievementGroup.DailyAchievement;
            }
            else
            {
                AchievementGroupMetadata metadata = achievement.GetAchievementGroupMetaData();
                if (metadata != null)
                {
                    group = metadata.AchievementGroup;
                }
            }

            return group;
        }

        /// <summary>
        /// Maps the achievement's group to a section header looked up by key; groups without a
        /// header return an empty string. Example: a Daily-scope achievement resolves to
        /// DailyAchievement and so gets the DailyGoalSectionHeader string.
        /// </summary>
        public static string GetLocalizedSectionTitle(this Achievement achievement)
        {
            string sectionTitle = string.Empty;
            var achievementGroup = achievement.GetAchievementGroup();
            switch (achievementGroup)
            {
                // Each titled case passes a key, an English phrase and a describing phrase to
                // LocalizationManager.GetString.
                case AchievementGroup.AtLeastXPoints:
                    sectionTitle = LocalizationManager.GetString(
                        "TotalScoreSectionHeader", "Total Score", "This is the title of the Total Score (At Least) section of the Awards Page");
                    break;
                case AchievementGroup.BasicMastery:
                    sectionTitle = LocalizationManager.GetString(
                        "BasicMasterySectionHeader", "Basic Mastery", "This is the title of the Basic Mastery section of the Awards Page");
                    break;
                // Claim, unknown, VanityDice and VanityFrames, like the values handled by default,
                // produce an empty title.
                case AchievementGroup.Claim:
                    sectionTitle = string.Empty;
                    break;
                case AchievementGroup.DailyAchievement:
                    sectionTitle = LocalizationManager.GetString(
                        "DailyGoalSectionHeader", "Daily Goal", "This is the title of the Daily Goal section of the Awards Page");
                    break;
                case AchievementGroup.DiceMasterShowdown:
                    sectionTitle = LocalizationManager.GetString(
                        "DiceMasterSectionHeader", "Dice Master Showdown", "This is the title of the Dice Master section of the Awards Page");
                    break;
                case AchievementGroup.ExactlyXPoints:
                    sectionTitle = LocalizationManager.GetString(
                        "PreciseScoreSectionHeader", "Precise Score", "This is the title of the Precise Score (Exactly) section of the Awards Page");
                    break;
                case AchievementGroup.FourKind:
                    sectionTitle = LocalizationManager.GetString(
                        "FourKindSectionHeader", "Four of a Kind", "This is the title of the Four of a Kind section of the Awards Page");
                    break;
                case AchievementGroup.LowerSection:
                    sectionTitle = LocalizationManager.GetString(
                        "LowerSectionHeader", "Lower Section", "This is the title of the Lower Section of the Awards Page");
                    break;
                case AchievementGroup.ThreeKind:
                    sectionTitle = LocalizationManager.GetString(
                        "ThreeKindSectionHeader", "Three of a Kind", "This is the title of the Three of a Kind Section of the Awards Page");
                    break;
                case AchievementGroup.Tournament:
                    sectionTitle = LocalizationManager.GetString(
                        "TournamentSectionHeader", "Tournament", "This is the title of the Tournament Section of the Awards Page");
                    break;
                case AchievementGroup.TrickPlay:
                    sectionTitle = LocalizationManager.GetString(
                        "TrickPlaySectionHeader", "Trick Play", "This is the title of the Trick Play Section of the Awards Page");
                    break;
                case AchievementGroup.unknown:
                    sectionTitle = string.Empty;
                    break;
                case AchievementGroup.UpperSection:
                    sectionTitle = LocalizationManager.GetString(
                        "UpperSectionHeader", "Upper Section", "This is the title of the Upper Section of the Awards Page");
                    break;
                case AchievementGroup.VanityDice:
                    sectionTitle = string.Empty;
                    break;
                case AchievementGroup.VanityFrames:
                    sectionTitle = string.Empty;
                    break;
                case AchievementGroup.Winning:
                    sectionTitle = LocalizationManager.GetString(
                        "WinnerSectionHeader", "Winner", "This is the title of the Winner Section of the Awards Page");
                    break;
                case AchievementGroup.WeeklyChallenge:
                    sectionTitle = LocalizationManager.GetString("WeeklyChallengeSectionheader", "Weekly Challenge", "This is the title of the Weekly Challenge Section of the Awards Page");
                        break;
                // Catches enum values not listed above, so a newly added group shows no title
                // until a case is added for it.
                default:
                    sectionTitle = string.Empty;
                    break;
            }

            return sectionTitle;
        }
    }
}
