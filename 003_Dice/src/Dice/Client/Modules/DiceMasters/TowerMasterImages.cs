/*
 * Holds a master's avatars, which are assigned from outside as downloads finish. It derives three
 * theme colours from the master's theme strings on every read.
 */
using TorneVik.Dice.Common;
using UnityEngine;

namespace Dice.Client.Modules.DiceMasters
{
    /// <summary>
    /// A master's avatars, set as they download, and the colours of the master's theme.
    /// </summary>
    public class TowerMasterImages
    {
        public TowerInfoModel Tower { get; set; }

        public MasterChallengeModel MasterChallenge { get; set; }

        public Sprite MasterAvatar { get; set; }

        public Sprite LockedMasterAvatar { get; set; }

        public Color MasterTopColor { get { return ThemeColor(Theme == null ? null : Theme.BackgroundTopColor); } }

        public Color MasterBottomColor { get { return ThemeColor(Theme == null ? null : Theme.BackgroundBottomColor); } }

        public Color MasterStrokeColor { get { return ThemeColor(Theme == null ? null : Theme.BackgroundStrokeColor); } }

        /// <summary>
        /// Null when the challenge or its master is missing, so the colour getters pass null on
        /// instead of throwing.
        /// </summary>
        private MasterThemeModel Theme
        {
            get { return MasterChallenge == null || MasterChallenge.Master == null ? null : MasterChallenge.Master.ThemeSettings; }
        }

        private static Color ThemeColor(string htmlColor)
        {
            Color color;
            // Any string that does not parse as an HTML colour gives white.
            return ColorUtility.TryParseHtmlString(htmlColor, out color) ? color : Color.white;
        }
    }
}
