/*
 * Backs one fast-play tier cell: SetData stores the tier model and starts loading its icon, and
 * the getters format name, prize, player count and entry cost text from the tier metadata,
 * returning null while no tier is set. Entering a tier goes through a confirmation dialog first;
 * the confirm callback sets a flag and calls EnterTournament again, which then creates the game
 * and clears the flag.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Common;

/// <summary>
/// Represents the data in the fast play entry/join cells.
/// </summary>
public class FastPlayCellViewModel : ViewModel
{
    SitAndGoTierModel _fastPlay;

    Sprite _fastPlayIcon;

    public override void SetData(object data)
    {
        _fastPlay = data as SitAndGoTierModel;
        if (_fastPlay == null)
        {
            return;
        }

        LoadImage();
    }

    private void LoadImage()
    {
        if (_fastPlay != null && !string.IsNullOrEmpty(_fastPlay.TierMetadata.TierIconUrl))
        {
            // The icon arrives asynchronously; FastPlayIcon falls back to the default sprite until
            // the callback stores it and republishes the property.
            CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_fastPlay.TierMetadata.TierIconUrl, (texture) =>
            {
                _fastPlayIcon = texture;
                RaisePropertyChanged("FastPlayIcon", FastPlayIcon);
            });
        }
        else
        {
            // Tiers without an icon URL use the default sprite directly, with no change
            // notification.
            _fastPlayIcon = CommonServiceFactory.GetService<StaticImages>().DefaultFastPlayIconSprite;
        }
    }

    public Sprite FastPlayIcon
    {
        get { return _fastPlayIcon == null ? CommonServiceFactory.GetService<StaticImages>().DefaultFastPlayIconSprite : _fastPlayIcon ; }
    }

    public string Name
    {
        get { return _fastPlay == null
                ? null
                : string.Format(LocalizationManager.GetString("SeasonsTournamentFastPlayName", "{0}", "The title of the fast play tournament cell"), _fastPlay.TierMetadata.TierName); }
    }

    public string PrizeLine
    {
        get
        {
            // Caps how many rewards appear; with six first-rank rewards only the first four are
            // shown, joined by three " + " separators.
            const int MaxPrizes = 4;

            // Only the first-rank rewards are read, and an empty list gives no prize line.
            if (_fastPlay == null || _fastPlay.TierMetadata == null || _fastPlay.TierMetadata.RankRewards[0].Rewards.Count == 0)
            {
                return null;
            }

            var rewards = new System.Collections.Generic.List<SitAndGoReward>();
            rewards.AddRange(_fastPlay.TierMetadata.RankRewards[0].Rewards);
            var rewardCount = Mathf.Min(rewards.Count, MaxPrizes);
            string prizeLine = LocalizationManager.GetString("WinPrefix", "Win: ", "The prefix before a set of prizes that can be won. Include a space at the end.");
            for (int i = 0; i < rewardCount; i++)
            {
                // Vanity dice and frame rewards show only their sprite, while other rewards show
                // the thousands-formatted quantity in front of it.
                if (!rewards[i].CommodityCategoryKey.Contains("VanityDice") && !rewards[i].CommodityCategoryKey.Contains("VanityFrames"))
                {
                    prizeLine = prizeLine + rewards[i].Quantity.ThousandsFormattedString();
                }
                prizeLine = prizeLine + rewards[i].CommodityKey.GetSprite();
                if (i != rewardCount - 1)
                {
                    prizeLine = prizeLine + " + ";
                }
            }
            return prizeLine;
        }
    }

    public string FastPlayButtonEnterText
    {
        get { return LocalizationManager.GetString("FastPlayButtonText", "Enter", "FastPlayCellButtonText"); }
    }

    public string PlayerCount
    {
        get { return _fastPlay == null || _fastPlay.TierMetadata == null
            ? null
            : string.Format(LocalizationManager.GetString("FastPlayPlayerCount", "{0} Players Maximum", "Fast play cell player count"), _fastPlay.TierMetadata.MaxPlayers); }
    }

    public string EntryCost
    {
        get
        {
            if(_fastPlay == null || _fastPlay.TierMetadata == null)
                return null;
            // HasFreeEntry is also true for a null tier, but the null check above returns before
            // that case reaches here.
            if(HasFreeEntry)
            {
                return LocalizationManager.GetString("FastPlayFreeText", "FREE", "Cost text on Fast play cell - FREE");
            }
            // Paid entry shows the next entry quantity followed by the commodity sprite text, so a
            // quantity of 500 is written as 500 directly before the sprite.
            return string.Format("{0}{1}", _fastPlay.NextEntryCommodityQuantity, _fastPlay.NextEntryCommodityKey.GetSprite(null, -5));
        }
    }

    public bool HasFreeEntry
    {
        get { return _fastPlay == null || _fastPlay.NextEntryCommodityQuantity <= 0; }
    }

    public void ClickOnFastPlayCell()
    {
        RaiseTrigger("FastPlayDetails");
        CommonServiceFactory.GetService<FastPlayManager>().EnterFastPlayDetails(_fastPlay);
    }

    /// <summary>
    /// Set only by the confirm callback and cleared as soon as the game is created, so each entry
    /// asks for confirmation again.
    /// </summary>
    bool _fastPlayConfirmed;

    public void EnterTournament()
    {
        // Raised on both passes, so a confirmed entry fires this trigger twice.
        RaiseTrigger("FastPlayDetails");

        if (_fastPlayConfirmed)
        {
            _fastPlayConfirmed = false;
            CommonServiceFactory.GetService<FastPlayManager>().CreateFastPlayGame(_fastPlay.TierMetadata.TierId, _fastPlay.NextEntryCommodityQuantity, _fastPlay.NextEntryCommodityKey, StartContext.Lobby);
        }
        else
        {
            // ConfirmFastPlay is handed to the dialog as the callback that re-enters this method
            // with the flag set.
            FastPlayConfirmViewModel.ShowConfirmDialog(_fastPlay, ConfirmFastPlay, null);
        }
    }

    private void ConfirmFastPlay()
    {
        _fastPlayConfirmed = true;

        EnterTournament();
    }
}
