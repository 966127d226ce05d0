/*
 * Displays one reward inbox entry and lets the player claim it. SetData stores the entry and
 * chooses a static icon by item type. PrizeLine joins each reward's quantity and commodity sprite
 * text. A click plays a sound trigger; on the first click only, it marks the cell as claiming,
 * asks EventManager to claim the reward, sends analytics and transitions the cell out.
 */
using UnityEngine;

using TorneVik.Common;
using Dice.Client.Analytics;
using TorneVik.Client.Services;

public class RewardCellViewModel : RentaFen.ViewModel
{
	private RewardInboxEntryModel _reward;
	private Sprite _rewardIcon;
	private bool _claimingReward = false;

    public RewardCellViewModel()
    {
    }

    public override void SetData(object data)
    {
        _reward = data as RewardInboxEntryModel;

        if (_reward == null)
        {
            return;
        }

        LoadImage();
    }

    private void LoadImage()
    {
        if (_reward != null)
        {
            StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();
            // Each of the four named types gets its own default icon, and every other item type
            // falls to the special-event icon. Each case raises Image so the bound view picks up
            // the sprite.
            switch (_reward.ItemType)
            {
                case RewardInboxItemType.CustomerService:
                    _rewardIcon = staticImages.DefaultCustomerServiceIconSprite;
                    RaisePropertyChanged("Image", Image);
                    break;
                case RewardInboxItemType.PremiumTournament:
                    _rewardIcon = staticImages.DefaultPremiumTournamentIconSprite;
                    RaisePropertyChanged("Image", Image);
                    break;
                case RewardInboxItemType.Tournament:
                    _rewardIcon = staticImages.DefaultTournamentIconSprite;
                    RaisePropertyChanged("Image", Image);
                    break;
                case RewardInboxItemType.FastPlay:
                    _rewardIcon = staticImages.DefaultFastPlayIconSprite;
                    RaisePropertyChanged("Image", Image);
                    break;
                default:
                    _rewardIcon = staticImages.SpecialEventIconSprite;
                    RaisePropertyChanged("Image", Image);
                    break;
            }
        }
    }

    #region Bindings
    public string Title { get { return _reward == null ? null : _reward.Title; } }
    public Sprite Image { get { return _rewardIcon; } }
    public bool ClaimingReward { get { return _claimingReward; } }
    public string PrizeLine
    {
        get
        {
            if (_reward == null || _reward.Rewards == null)
            {
                return null;
            }

            var prizes = string.Empty;
            for (int i = 0; i < _reward.Rewards.Count; i++)
            {
                // Two rewards with quantities 100 and 5 produce "100A + 5B", where A and B stand
                // for the strings GetSprite returns.
                prizes += _reward.Rewards[i].Quantity.ToString() + _reward.Rewards[i].CommodityKey.GetSprite();
                // Adds a separator after every entry except the last, so a single reward gets
                // none.
                if (_reward.Rewards.Count > 1 && (i != (_reward.Rewards.Count - 1)))
                {
                    prizes += " + ";
                }
            }

            return string.Format(prizes);
        }
    }
    #endregion

    public void OnClickReward()
    {
        // The sound trigger fires on every click, including clicks after the claim has started.
        RaiseTrigger("ClaimRewardClickSFX");

        var eventManager = CommonServiceFactory.GetService<EventManager>();
        // _claimingReward is never cleared in this class, so one cell sends at most one claim.
        if (_claimingReward == false)
        {
            _claimingReward = true;
            RaisePropertyChanged("ClaimingReward", ClaimingReward);

            // The lambda passed to ClaimReward refreshes the last-seen unclaimed rewards through
            // the same EventManager.
            eventManager.ClaimReward(_reward.RewardId, () => eventManager.UpdateLastSeenUnclaimedRewards());

            DomainEvents.Raise(new UXV5AnalyticsEvent { ScreenType = "inbox_rewards", ModuleName = "rewards", CardType = "claim_award", CardPosition = 0, ActionButton = "claim_award", ActionType = "click" });
            TransitionOut();
        }
    }
}
