/*
 * Reads a tower's screen colours through the skin section base, one property per skin key, and
 * caches one instance per tower id in a static map. Get returns the cached instance when it has
 * seen the id before. When the tower, its inner Tower or the id is null, Get returns a fresh,
 * uncached instance built from null.
 */
using System.Collections.Generic;
using TorneVik.Dice.Common;
using UnityEngine;

namespace Dice.Client.Modules.DiceMasters
{
    /// <summary>
    /// Colours of a tower's screens, from the "ColorSettings" entry of its skin.
    /// </summary>
    public class TowerSkinColorSettings : TowerSkinSection
    {
        /// <summary>
        /// Static and never cleared here, so entries last as long as the type is loaded, and the
        /// first TowerInfoModel seen for an id keeps serving it.
        /// </summary>
        private static readonly Dictionary<string, TowerSkinColorSettings> _settingsByTower = new Dictionary<string, TowerSkinColorSettings>();

        /// <summary>
        /// Private, so all construction goes through Get and its cache.
        /// </summary>
        private TowerSkinColorSettings(TowerInfoModel tower) : base(tower, "ColorSettings")
        {
        }

        /// <summary>
        /// Built once per tower id, like TowerSkinTextSettings.
        /// </summary>
        public static TowerSkinColorSettings Get(TowerInfoModel tower)
        {
            // Null inputs skip the cache because a Dictionary cannot take a null key.
            if (tower == null || tower.Tower == null || tower.Tower.Id == null)
            {
                return new TowerSkinColorSettings(null);
            }
            TowerSkinColorSettings settings;
            // Example: Get(a) for id "t1" builds from a and stores it; a later Get(b) with id "t1"
            // returns that same object, still reading a, even if b carries a changed skin.
            if (!_settingsByTower.TryGetValue(tower.Tower.Id, out settings))
            {
                settings = new TowerSkinColorSettings(tower);
                // Stored only after construction succeeds, so a throwing constructor leaves no
                // entry.
                _settingsByTower[tower.Tower.Id] = settings;
            }
            return settings;
        }

        /// <summary>
        /// Each colour is looked up again on every read, and the key strings must match the skin
        /// data exactly.
        /// </summary>
        public Color AvgScoreTextColor { get { return GetColor("AvgScoreTextColor"); } }
        public Color ChallengeButtonBackgroundColor { get { return GetColor("ChallengeButtonBackgroundColor"); } }
        public Color ChallengeButtonTextColor { get { return GetColor("ChallengeButtonTextColor"); } }
        public Color DifficultyContainerBackgroundColor { get { return GetColor("DifficultyContainerBackgroundColor"); } }
        public Color EndGameBlurTintColor { get { return GetColor("EndGameBlurTintColor"); } }
        public Color HighestReachedTextColor { get { return GetColor("HighestReachedTextColor"); } }
        public Color PrimaryTextColor { get { return GetColor("PrimaryTextColor"); } }
        public Color PrizesBackgroundColor { get { return GetColor("PrizesBackgroundColor"); } }
        public Color ProgressBarBackgroundColor { get { return GetColor("ProgressBarBackgroundColor"); } }
        public Color ProgressBarEmptyColor { get { return GetColor("ProgressBarEmptyColor"); } }
        public Color ProgressBarPrimaryColor { get { return GetColor("ProgressBarPrimaryColor"); } }
        public Color ProgressTextColor { get { return GetColor("ProgressTextColor"); } }
        public Color SecondaryTextColor { get { return GetColor("SecondaryTextColor"); } }
        public Color SectionHeaderBackgroundColor { get { return GetColor("SectionHeaderBackgroundColor"); } }
        public Color StreakBackgroundPrimaryColor { get { return GetColor("StreakBackgroundPrimaryColor"); } }
        public Color StreakBackgroundSecondaryColor { get { return GetColor("StreakBackgroundSecondaryColor"); } }
        public Color TierRewardsBackgroundColor { get { return GetColor("TierRewardsBackgroundColor"); } }
        public Color TimerBackgroundColor { get { return GetColor("TimerBackgroundColor"); } }
        public Color TimerTextColor { get { return GetColor("TimerTextColor"); } }
        public Color TowerBackgroundColor { get { return GetColor("TowerBackgroundColor"); } }
        public Color TowerBackgroundSecondaryColor { get { return GetColor("TowerBackgroundSecondaryColor"); } }
        public Color TowerCellInfoBackgroundColor { get { return GetColor("TowerCellInfoBackgroundColor"); } }
        public Color TowerCellTimerColor { get { return GetColor("TowerCellTimerColor"); } }
        public Color TowerCellTitleTextColor { get { return GetColor("TowerCellTitleTextColor"); } }
        public Color VsButtonBackgroundColor { get { return GetColor("VsButtonBackgroundColor"); } }
        public Color WinStreakTextColor { get { return GetColor("WinStreakTextColor"); } }
    }
}
