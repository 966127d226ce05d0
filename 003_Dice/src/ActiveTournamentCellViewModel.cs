/*
 * Provides the bindable rank label, score-to-beat text and trophy sprite for one tournament rank
 * cell. SetData stores the rank standing and picks the sprite at once, while the text properties
 * read the stored standing each time they are fetched. With no standing set, both texts fall back
 * to blank or near-blank strings.
 */
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Common;

public class ActiveTournamentCellViewModel : ViewModel
{
    private TournamentRankStanding _tournamentRank;
    private Sprite _rankImage;

    public ActiveTournamentCellViewModel() { }

    public override void SetData(object data)
    {
        // A direct cast, so data of any other type throws InvalidCastException, while null is
        // stored as null and the properties take their null branches.
        _tournamentRank = (TournamentRankStanding) data;

        SetRankImage();
    }

    #region Binding Properties

    public string RankText
    {
        get
        {
            // A threshold of 1 gives the "FirstPlace" string, and any other value fills
            // "RankThreshold", so a threshold of 10 reads "Top 10" with the fallback text.
            return _tournamentRank != null ? _tournamentRank.RankThreshold == 1 ? LocalizationManager.GetString("FirstPlace", "1st Place", "Displayed on the tournament cell for grand prize.")
                                                                                : string.Format(LocalizationManager.GetString("RankThreshold", "Top {0}", "Displayed on the tournament cell for the rank threshold."), _tournamentRank.RankThreshold)
                                           : string.Empty;
        }
    }

    public string ScoreToBeatText
    {
        get
        {
            // Without a standing, the same localized format is filled with an empty string, so the
            // label keeps its "Score to Beat:" prefix and shows no number.
            return _tournamentRank != null ? string.Format(LocalizationManager.GetString("ScoreToBeat", "Score to Beat: {0}", "Displayed on the tournament cell for each rank."), _tournamentRank.RankScore)
                                           : string.Format(LocalizationManager.GetString("ScoreToBeat", "Score to Beat: {0}", "Displayed on the tournament cell for each rank."), string.Empty);
        }
    }

    public string PrizeText
    {
        get
        {
            return string.Empty;
        }
    }

    public Sprite RankImage
    {
        get { return _rankImage; }
    }

    private void SetRankImage()
    {
        if(_tournamentRank != null)
        {
            var images = CommonServiceFactory.GetService<StaticImages>();
            // Only thresholds 1 to 3 get a trophy; any other threshold clears _rankImage.
            // With null data, _rankImage keeps whatever it held before.
            if(_tournamentRank.RankThreshold == 1)
            {
                _rankImage = images.DefaultGoldTrophySprite;
            }
            else if(_tournamentRank.RankThreshold == 2)
            {
                _rankImage = images.DefaultSilverTrophySprite;
            }
            else if(_tournamentRank.RankThreshold == 3)
            {
                _rankImage = images.DefaultBronzeTrophySprite;
            }
            else
            {
                _rankImage = null;
            }
        }
    }

    #endregion
}
