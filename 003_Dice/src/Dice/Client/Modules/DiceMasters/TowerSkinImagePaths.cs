/*
 * Exposes a tower's skin image paths as strings through the skin section base, one property per
 * key, with HasImages as the inverse of the base's IsEmpty. Nothing here loads images.
 */
using TorneVik.Dice.Common;

namespace Dice.Client.Modules.DiceMasters
{
    /// <summary>
    /// Image URLs of a tower's screens, from the "ImagePaths" entry of its skin.
    /// </summary>
    public class TowerSkinImagePaths : TowerSkinSection
    {
        /// <summary>
        /// Public, unlike the main-menu and colour sections, so it can be built directly as well as
        /// through Get.
        /// </summary>
        public TowerSkinImagePaths(TowerInfoModel tower) : base(tower, "ImagePaths")
        {
        }

        /// <summary>
        /// Builds a new instance on every call with no caching, so the given tower is read fresh
        /// each time.
        /// </summary>
        public static TowerSkinImagePaths Get(TowerInfoModel tower)
        {
            return new TowerSkinImagePaths(tower);
        }

        /// <summary>
        /// Delegates entirely to the base's IsEmpty; this class checks no individual path.
        /// </summary>
        public bool HasImages { get { return !IsEmpty; } }

        /// <summary>
        /// Each property reads the entry whose key is its own name on every access, so the key
        /// strings must match the skin data.
        /// </summary>
        public string AvatarSlotCompletedImagePath { get { return GetString("AvatarSlotCompletedImagePath"); } }
        public string AvatarSlotImagePath { get { return GetString("AvatarSlotImagePath"); } }
        public string ChallengeButtonHighlightImagePath { get { return GetString("ChallengeButtonHighlightImagePath"); } }
        public string ChallengeButtonImagePath { get { return GetString("ChallengeButtonImagePath"); } }
        public string FtueAdvertisementImagePath { get { return GetString("FtueAdvertisementImagePath"); } }
        public string FtuePage1ImagePath { get { return GetString("FtuePage1ImagePath"); } }
        public string FtuePage2ImagePath { get { return GetString("FtuePage2ImagePath"); } }
        public string FtuePage3ImagePath { get { return GetString("FtuePage3ImagePath"); } }
        public string HeaderBackButtonHighlightImagePath { get { return GetString("HeaderBackButtonHighlightImagePath"); } }
        public string HeaderBackButtonImagePath { get { return GetString("HeaderBackButtonImagePath"); } }
        public string HeaderBackgroundImagePath { get { return GetString("HeaderBackgroundImagePath"); } }
        public string HeaderHelpButtonHighlightImagePath { get { return GetString("HeaderHelpButtonHighlightImagePath"); } }
        public string HeaderHelpButtonImagePath { get { return GetString("HeaderHelpButtonImagePath"); } }
        public string HeaderTitleImagePath { get { return GetString("HeaderTitleImagePath"); } }
        public string HighestReachedBannerImagePath { get { return GetString("HighestReachedBannerImagePath"); } }
        public string SectionHeaderChevronImagePath { get { return GetString("SectionHeaderChevronImagePath"); } }
        public string TowerCellParticleImagePath { get { return GetString("TowerCellParticleImagePath"); } }
        public string TowerCellTitleHeaderImagePath { get { return GetString("TowerCellTitleHeaderImagePath"); } }
        public string WinStreakBannerImagePath { get { return GetString("WinStreakBannerImagePath"); } }
    }
}
