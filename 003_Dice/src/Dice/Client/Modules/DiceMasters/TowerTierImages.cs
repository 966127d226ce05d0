/*
 * Holds the images for a master tier: a background image path read from a settings dictionary,
 * plus two sprites that callers assign and read back directly.
 */
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Dice.Common;


namespace Dice.Client.Modules.DiceMasters
{
    public class TowerTierImages
    {
        private string _masterTierBackgroundImagePath;

        private Sprite _tierHeaderAvatar;
        private Sprite _masterTierBackground;

        public TowerTierImages()
        {
        }

        public string MasterTierBackgroundImagePath
        {
            get { return _masterTierBackgroundImagePath; }
        }

        public Sprite TierHeaderAvatar
        {
            get { return _tierHeaderAvatar; }
            set { _tierHeaderAvatar = value; }
        }

        public Sprite MasterTierBackground
        {
            get { return _masterTierBackground; }
            set { _masterTierBackground = value; }
        }

        public void SetTierBackgroundPath(Dictionary<string, string> values)
        {
            // Reads the "MasterTowerBackgroundImagePath" key. When that key is missing, the path
            // is set to null.
            values.TryGetValue("MasterTowerBackgroundImagePath", out _masterTierBackgroundImagePath);
        }
    }
}
