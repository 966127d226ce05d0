using System.Collections.Generic;
using Newtonsoft.Json;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;

namespace Dice.Client.Modules.DiceMasters
{
    /// <summary>
    /// One named entry of a tower's skin: a JSON string of string-to-string pairs, as
    /// TowerSkinTextSettings reads "TextSettings". A missing skin or entry leaves it empty.
    /// </summary>
    public abstract class TowerSkinSection
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        protected TowerSkinSection(TowerInfoModel tower, string sectionName)
        {
            if (tower != null && tower.Tower != null && tower.Tower.Skin != null)
            {
                var skin = tower.Tower.Skin.Deserialize();
                if (skin.ContainsKey(sectionName))
                {
                    _values = JsonConvert.DeserializeObject<Dictionary<string, string>>(skin[sectionName].AsString()) ?? _values;
                }
            }
        }

        public bool IsEmpty
        {
            get { return _values.Count == 0; }
        }

        protected string GetString(string key)
        {
            string value;
            return _values.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// A colour given as an HTML colour ("#RRGGBB" or "#RRGGBBAA"); white when missing.
        /// </summary>
        protected Color GetColor(string key)
        {
            Color color;
            return ColorUtility.TryParseHtmlString(GetString(key), out color) ? color : Color.white;
        }
    }
}
