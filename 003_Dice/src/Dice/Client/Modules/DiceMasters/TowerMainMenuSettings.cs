/*
 * Reads one tower's main-menu look through the skin section base: colours and a subtitle by key,
 * and images fetched by path through TextureManager and handed to a callback. Get always builds a
 * fresh instance, unlike the cached colour settings, so each call reads the tower it is given.
 */
using System;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;

namespace Dice.Client.Modules.DiceMasters
{
    /// <summary>
    /// How a tower's cell looks in the main menu and events lobby, from the "MainMenuSettings"
    /// entry of its skin. Images are downloaded on request; a missing path gives null.
    /// </summary>
    public class TowerMainMenuSettings : TowerSkinSection
    {
        /// <summary>
        /// Private, so instances come only from Get.
        /// </summary>
        private TowerMainMenuSettings(TowerInfoModel tower) : base(tower, "MainMenuSettings")
        {
        }

        public static TowerMainMenuSettings Get(TowerInfoModel tower)
        {
            return new TowerMainMenuSettings(tower);
        }

        public Color MainMenuBackgroundColor { get { return GetColor("MainMenuBackgroundColor"); } }
        public Color MainMenuBackgroundHighlightColor { get { return GetColor("MainMenuBackgroundHighlightColor"); } }
        public Color MainMenuTitleColor { get { return GetColor("MainMenuTitleColor"); } }
        public Color MainMenuSubtitleColor { get { return GetColor("MainMenuSubtitleColor"); } }
        public string DmsLobbySubtitleText { get { return GetString("DmsLobbySubtitleText"); } }
        public Color DmsLobbySubtitleTextColor { get { return GetColor("DmsLobbySubtitleTextColor"); } }

        /// <summary>
        /// Each getter differs only in the skin key it reads.
        /// </summary>
        public void GetDmsBackgroundTexture(Action<Sprite> callback) { LoadImage("DmsBackgroundImagePath", callback); }
        public void GetDmsBackgroundHighlightTexture(Action<Sprite> callback) { LoadImage("DmsBackgroundHighlightImagePath", callback); }
        public void GetDmsButtonTexture(Action<Sprite> callback) { LoadImage("DmsButtonImagePath", callback); }
        public void GetDmsButtonHighlightTexture(Action<Sprite> callback) { LoadImage("DmsButtonHighlightImagePath", callback); }
        public void GetDmsLobbyBackgroundImagePathTexture(Action<Sprite> callback) { LoadImage("DmsLobbyBackgroundImagePath", callback); }
        public void GetDmsLobbyBackgroundImageHighlightPath(Action<Sprite> callback) { LoadImage("DmsLobbyBackgroundImageHighlightPath", callback); }
        public void GetDmsLobbyTitleImagePathTexture(Action<Sprite> callback) { LoadImage("DmsLobbyTitleImagePath", callback); }

        private void LoadImage(string key, Action<Sprite> callback)
        {
            var path = GetString(key);
            // A null or empty path calls back at once with a null sprite, before this method
            // returns, so callers must accept both null and a synchronous callback.
            if (string.IsNullOrEmpty(path))
            {
                callback(null);
                return;
            }
            // Otherwise the sprite arrives later from the shared TextureManager service, which
            // receives the callback unchanged.
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(path, true, callback);
        }
    }
}
