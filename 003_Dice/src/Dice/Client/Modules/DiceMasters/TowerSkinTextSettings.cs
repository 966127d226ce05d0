/*
 * Reads a tower's text settings, which sit in the deserialized skin under the "TextSettings" key
 * as a JSON object of strings, into read-only string properties. It also keeps one instance per
 * tower id. Callers go through Get, which builds an instance the first time an id is requested and
 * returns that same instance afterwards. The constructor parses the JSON and passes the dictionary
 * to SetTextSettings, which copies the known keys into fields and counts the pages.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client.Modules.DiceMasters
{
    public class TowerSkinTextSettings
    {
        /// <summary>
        /// Each string field stays null unless its key appears in TextSettings, so an instance
        /// built without a usable skin has every string null.
        /// </summary>
        private string _lockedMasterName;
        private string _mainMenuTitleFontPath;
        private string _mainMenuTitleFontName;
        private string _mainMenuSubtitleText;
        private string _ftueAdvertisementTopText;
        private string _ftueAdvertisementTitleText;
        private string _ftueAdvertisementBottomText;
        private string _ftuePage1TitleText;
        private string _ftuePage1BodyText;
        private string _ftuePage2TitleText;
        private string _ftuePage2BodyText;
        private string _ftuePage3TitleText;
        private string _ftuePage3BodyText;
        private string _towerTimerText;
        private string _turnCardBannerText;

        /// <summary>
        /// A null tower, Tower or Skin, or a skin with no "TextSettings" entry, leaves every field
        /// null and PagesInFtue at 0, and nothing is logged.
        /// </summary>
        public TowerSkinTextSettings(TowerInfoModel tower)
        {
            if (tower != null && tower.Tower != null && tower.Tower.Skin != null)
            { 
                var skin = tower.Tower.Skin.Deserialize();
                if (skin.ContainsKey("TextSettings"))
                {
                    // The entry holds a JSON string rather than a nested object. A JSON literal
                    // null deserializes to null and takes the warning branch below.
                    var textSettings = JsonConvert.DeserializeObject<Dictionary<string, string>>(skin["TextSettings"].AsString());
                    if (textSettings != null)
                    {
                        SetTextSettings(textSettings);
                    }
                    else
                    {
                        Debug.LogWarning("Tower has no TextSettings");
                    }
                }
            }
        }

        /// <summary>
        /// Static cache keyed by Tower.Id and shared by every caller. Nothing in this class removes
        /// entries, so a tower id is parsed once, and later calls with that id get the first
        /// instance even if its Skin has changed.
        /// </summary>
        private static Dictionary<string, TowerSkinTextSettings> _settingsByTower = new Dictionary<string, TowerSkinTextSettings>();

        public int PagesInFtue { get; private set; }

        /// <summary>
        /// A tower with no id gets a new, uncached instance on each call. For example, Get(null)
        /// returns settings whose strings are all null and whose PagesInFtue is 0.
        /// </summary>
        public static TowerSkinTextSettings Get(TowerInfoModel tower)
        {
            TowerSkinTextSettings settings = null;
            if (tower == null || tower.Tower == null || tower.Tower.Id == null)
            {
                settings = new TowerSkinTextSettings(null);
            }
            else
            {
                if (_settingsByTower.TryGetValue(tower.Tower.Id, out settings))
                {
                    return settings;
                }

                settings = new TowerSkinTextSettings(tower);
                _settingsByTower[tower.Tower.Id] = settings;
            }
            
            return settings;
        }
        
        private void SetTextSettings(Dictionary<string, string> values)
        {
            // PagesInFtue counts how many of the three page title keys are present, not whether
            // they are consecutive. A dictionary holding only FtueV2Page3TitleText gives 1, all
            // three titles give 3, and body keys never count.
            PagesInFtue = 0;
            // TryGetValue writes null into the field when the key is missing, so an absent key
            // leaves that property null.
            values.TryGetValue("LockedMasterName", out _lockedMasterName);
            values.TryGetValue("MainMenuTitleFontPath", out _mainMenuTitleFontPath);
            values.TryGetValue("MainMenuTitleFontName", out _mainMenuTitleFontName);
            values.TryGetValue("MainMenuSubtitleText", out _mainMenuSubtitleText);
            
            if (values.TryGetValue("FtueV2Page1TitleText", out _ftuePage1TitleText))
            {
                PagesInFtue++;
            }
            values.TryGetValue("FtueV2Page1BodyText", out _ftuePage1BodyText);

            if (values.TryGetValue("FtueV2Page2TitleText", out _ftuePage2TitleText))
            {
                PagesInFtue++;
            }
            values.TryGetValue("FtueV2Page2BodyText", out _ftuePage2BodyText);

            if (values.TryGetValue("FtueV2Page3TitleText", out _ftuePage3TitleText))
            {
                PagesInFtue++;
            }
            values.TryGetValue("FtueV2Page3BodyText", out _ftuePage3BodyText);

            values.TryGetValue("FtueAdvertisementTitleText", out _ftueAdvertisementTitleText);
            values.TryGetValue("FtueAdvertisementTopText", out _ftueAdvertisementTopText);
            values.TryGetValue("FtueAdvertisementBottomText", out _ftueAdvertisementBottomText);
            
            values.TryGetValue("TowerTimerText", out _towerTimerText);

            values.TryGetValue("TurnCardBannerText", out _turnCardBannerText);
        }
        
        public string LockedMasterName { get { return _lockedMasterName; } }
        public string MainMenuTitleFontPath { get { return _mainMenuTitleFontPath; } }
        public string MainMenuTitleFontName { get { return _mainMenuTitleFontName; } }
        public string MainMenuSubtitleText { get { return _mainMenuSubtitleText; } }
        public string FtueAdvertisementTopText { get { return _ftueAdvertisementTopText; } }
        public string FtueAdvertisementTitleText { get { return _ftueAdvertisementTitleText; } }
        public string FtueAdvertisementBottomText { get { return _ftueAdvertisementBottomText; } }
        public string FtuePage1TitleText { get { return _ftuePage1TitleText; } }
        public string FtuePage1BodyText { get { return _ftuePage1BodyText; } }
        public string FtuePage2TitleText { get { return _ftuePage2TitleText; } }
        public string FtuePage2BodyText { get { return _ftuePage2BodyText; } }
        public string FtuePage3TitleText { get { return _ftuePage3TitleText; } }
        public string FtuePage3BodyText { get { return _ftuePage3BodyText; } }
        public string TowerTimerText { get { return _towerTimerText; } }
        public string TurnCardBannerText { get { return _turnCardBannerText; } }
    }
}
