/*
 * Maps RollCategory values to display text through LocalizationManager.GetString. Every call
 * passes an English default and a non-null context, so a key missing from the loaded strings is
 * stored with the English text instead of returning null. GetLocalizedName is an extension method
 * with thirteen cases. GetLocalizedLargeScreenName uses separate Tournament keys for the two
 * straights and delegates every other category. GetLocalizedSubtitle covers only the seven
 * combination categories. Any category that no switch matches yields string.Empty.
 */
using Dice.Client.Modules.Localization;
using TorneVik.Dice.Common;

namespace Dice.Client.Modules.Localization
{
    public static class RollCategoryLocalizedNames
    {
		public static string GetLocalizedName(this RollCategory cat) {
			// GetString tries a theme-qualified key first, such as "Ones[" plus the upper-cased
			// current theme plus "]", and only then the plain key. In GetString the context only
			// has to be non-null for the default to be stored; its text is not read there.
			var result = string.Empty;
			switch (cat) {
					case RollCategory.Ones:				result = LocalizationManager.GetString("Ones", "Ones", "Ones score category");			break;
					case RollCategory.Twos:				result = LocalizationManager.GetString("Twos", "Twos", "Twos score category");			break;
					case RollCategory.Threes:			result = LocalizationManager.GetString("Threes", "Threes", "Threes score category");			break;
					case RollCategory.Fours:			result = LocalizationManager.GetString("Fours", "Fours", "Fours score category");			break;
					case RollCategory.Fives:			result = LocalizationManager.GetString("Fives", "Fives", "Fives score category");			break;
					case RollCategory.Sixes:			result = LocalizationManager.GetString("Sixes", "Sixes", "Sixes score category");			break;
					case RollCategory.ThreeOfAKind:			result = LocalizationManager.GetString("ThreeOfAKind", "Three of a Kind", "Three of a Kind score category");			break;
					case RollCategory.FourOfAKind:			result = LocalizationManager.GetString("FourOfAKind", "Four of a Kind", "Four of a Kind score category");			break;
					case RollCategory.LargeStraight:		result = LocalizationManager.GetString("LargeStraight", "Large Straight", "Large Straight score category");			break;
					case RollCategory.SmallStraight:		result = LocalizationManager.GetString("SmallStraight", "Small Straight", "Small Straight score category");			break;
					case RollCategory.FullHouse:			result = LocalizationManager.GetString("FullHouse", "Full House", "Full House score category");			break;
					// The key and English default say Five of a Kind, while the context string
					// differs; only the key and default affect the result.
					case RollCategory.FiveOfAKind:			result = LocalizationManager.GetString("FiveOfAKind", "Five of a Kind", "Yahtzee score category");			break;
					case RollCategory.Chance:			result = LocalizationManager.GetString("Chance", "Chance", "Chance score category");			break;
			}
			return result;
		}
        /// <summary>
        /// Unlike GetLocalizedName, this is a plain static method, not an extension. The Tournament
        /// keys fall back to the same English text as the regular names, so both look the same
        /// until a translation for those keys is loaded.
        /// </summary>
        public static string GetLocalizedLargeScreenName(RollCategory cat)
        {
            string result = string.Empty;
            switch (cat)
            {
                case RollCategory.LargeStraight:     result = LocalizationManager.GetString("LargeStraightTournament", "Large Straight", "Large Straight score category"); break;
                case RollCategory.SmallStraight:     result = LocalizationManager.GetString("SmallStraightTournament", "Small Straight", "Small Straight score category"); break;
                default:                            result = GetLocalizedName(cat); break;
            }
            return result;
        }

		/// <summary>
		/// Ones through Sixes have no subtitle case, so they return string.Empty, as does any other
		/// unmatched category.
		/// </summary>
		public static string GetLocalizedSubtitle(RollCategory cat) {
		    string result = string.Empty;
			switch (cat) {
				case RollCategory.ThreeOfAKind: result = LocalizationManager.GetString("ThreeOfAKindSubtitle", "Three of a Kind", "Three of a Kind score category"); break;
				case RollCategory.FourOfAKind: result = LocalizationManager.GetString("FourOfAKindSubtitle", "Four of a Kind", "Four of a Kind score category"); break;
				case RollCategory.LargeStraight: result = LocalizationManager.GetString("LargeStraightSubtitle", "Large Straight", "Large Straight score category"); break;
				case RollCategory.SmallStraight: result = LocalizationManager.GetString("SmallStraightSubtitle", "Small Straight", "Small Straight score category"); break;
				case RollCategory.FullHouse: result = LocalizationManager.GetString("FullHouseSubtitle", "Full House", "Full House score category"); break;
				case RollCategory.FiveOfAKind: result = LocalizationManager.GetString("FiveOfAKindSubtitle", "Five of a Kind", "Yahtzee score category"); break;
				case RollCategory.Chance: result = LocalizationManager.GetString("ChanceSubtitle", "Chance", "Chance score category"); break;
			}
			return result;
		}
    }
}
