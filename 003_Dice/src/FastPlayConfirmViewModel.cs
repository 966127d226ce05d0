/*
 * Drives the confirmation dialog shown before entering a fast play tier. ShowConfirmDialog looks
 * up the registered instance, stores the tier and the OK and cancel callbacks on it, and pushes it
 * onto the root view stack. When the segue begins, the tier icon is loaded asynchronously, or the
 * default sprite is used, and "Icon" is raised. The prize properties read a cached list built from
 * the first rank tier's rewards: keys in _rewardPriority come first, then every remaining reward
 * in its original order. OnDisable marks that cache stale. OK and Cancel play a sound, pop the
 * stack, then run their callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using TorneVik.Client.Services;
using TorneVik.Common;
using RentaFen;
using UnityEngine;
using Dice.Client.Modules.Localization;

public class FastPlayConfirmViewModel : ViewModel
{
	/// <summary>
	/// Starts true so the first read of SortedFastPlayRewards builds the list. OnDisable sets it
	/// again, so the next showing rebuilds the list from whatever tier was set.
	/// </summary>
	bool _reload = true;
    SitAndGoTierModel _fastPlay;
    Sprite _fastPlayIcon;
	List<SitAndGoReward> _sortedFastPlayRewards;
	/// <summary>
	/// Order in which rewards are pulled to the front. VanityDice and VanityFrames can match on
	/// CategoryKey; every key can also match on CommodityKey.
	/// </summary>
	List<string> _rewardPriority = new List<string>() { "VanityDice", "VanityFrames", "BonusRoll", "DiamondDice", "Stars" };

    #region Events


    /// <summary>
    /// Registration is what lets ShowConfirmDialog find this instance. ShowConfirmDialog only shows
    /// the dialog when the service lookup returns an instance.
    /// </summary>
    void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        CommonServiceFactory.GetService<Views>().FastPlayConfirmDialog = this;
    }

    protected void OnDisable()
	{
		_reload = true;
	}
    #endregion

    #region Actions

    /// <summary>
    /// Writes to the one shared instance before pushing it, so a second call replaces the callbacks
    /// and tier of the first.
    /// </summary>
    public static void ShowConfirmDialog(SitAndGoTierModel fastPlayData, Action OnOkCallback, Action OnCancelCallback = null)
    {
		FastPlayConfirmViewModel confirmData = CommonServiceFactory.GetService<FastPlayConfirmViewModel>();
        if (confirmData != null)
        {
            confirmData.OnOkCallback = OnOkCallback;
            confirmData.OnCancelCallback = OnCancelCallback;
            confirmData.FastPlayData = fastPlayData;
			CommonServiceFactory.GetService<RootViewStack>().Push(confirmData, true);
		}
    }
    #endregion

    #region Private Methods
	/// <summary>
	/// Out-of-range indexes give a fresh default SitAndGoReward instead of throwing. For example,
	/// with one reward, index 1 yields a reward whose key and quantity are defaults.
	/// </summary>
	private SitAndGoReward FastPlayRewardAtIndex(int index)
	{
		if (SortedFastPlayRewards.NullSafeCount() > index)
		{
			return SortedFastPlayRewards[index];
		}
		return new SitAndGoReward();
	}
    #endregion

    #region Public Properties
	/// <summary>
	/// Example: the rewards are [Stars, BonusRoll, Coins] by CommodityKey. The priority pass adds
	/// BonusRoll and then Stars. The second pass appends Coins, because it is not yet contained.
	/// The result is [BonusRoll, Stars, Coins].
	/// </summary>
	private List<SitAndGoReward> SortedFastPlayRewards
	{
		get
		{
			if (_reload || _sortedFastPlayRewards == null)
			{
				_sortedFastPlayRewards = new List<SitAndGoReward>();

				if (_fastPlay != null && _fastPlay.TierMetadata != null && _fastPlay.TierMetadata.RankRewards != null && _fastPlay.TierMetadata.RankRewards.Count > 0 && _fastPlay.TierMetadata.RankRewards[0].Rewards.NullSafeCount() > 0)
				{
					foreach (string reward in _rewardPriority)
					{
						foreach (SitAndGoReward rankReward in _fastPlay.TierMetadata.RankRewards[0].Rewards)
						{
							if ((reward == "VanityFrames" || reward == "VanityDice" || reward == "Scratchers" )&& rankReward.CategoryKey == reward)
							{
								_sortedFastPlayRewards.Add(rankReward);
							}
							else if (rankReward.CommodityKey == reward)
							{
								_sortedFastPlayRewards.Add(rankReward);
							}
						}
					}

					foreach (SitAndGoReward rankReward in _fastPlay.TierMetadata.RankRewards[0].Rewards)
					{
						if (!_sortedFastPlayRewards.Contains(rankReward))
						{
							_sortedFastPlayRewards.Add(rankReward);
						}
					}

					// Cleared only when the tier had rewards. With no rewards, an empty list is
					// rebuilt on every read.
					_reload = false;
				}
			}
			return _sortedFastPlayRewards;
		}
	}
	/// <summary>
	/// The primary, secondary and tertiary fields are the sprite strings for sorted positions 0, 1
	/// and 2.
	/// </summary>
	public string CommodityFieldPrimary
    {
        get
        {
            return CommodityStringHelper.GetSprite(FastPlayRewardAtIndex(0).CommodityKey);
        }
    }

    public string CommodityFieldSecondary
    {
        get
        {
			return CommodityStringHelper.GetSprite(FastPlayRewardAtIndex(1).CommodityKey);
        }
    }

    public string CommodityFieldTertiary
    {
        get
        {
			return CommodityStringHelper.GetSprite(FastPlayRewardAtIndex(2).CommodityKey);
        }
    }

    public override void HandleSegueBegin()
    {
        base.HandleSegueBegin();
        // Runs on every segue, so the icon matches the tier assigned by the latest
        // ShowConfirmDialog.
        LoadImage();
    }

    private void LoadImage()
    {
		if (_fastPlay != null && !string.IsNullOrEmpty (_fastPlay.TierMetadata.TierIconUrl))
		{
			// The callback stores the delivered sprite and raises "Icon" so the bound view
			// refreshes once loading finishes.
			CommonServiceFactory.GetService<Dice.Client.TextureManager> ().GetSpriteAsync (_fastPlay.TierMetadata.TierIconUrl, (Sprite texture) =>
				{
					_fastPlayIcon = texture;
					RaisePropertyChanged ("Icon", Icon);
				});
		} 
		else
		{
			_fastPlayIcon = CommonServiceFactory.GetService<StaticImages> ().DefaultFastPlayIconSprite;
			RaisePropertyChanged ("Icon", Icon);
		}
    }

    public Sprite Icon
    {
		get
		{ 
			// While no sprite has been stored, the default sprite is returned, so the view never
			// shows an empty icon before loading completes.
			return _fastPlayIcon == null ? CommonServiceFactory.GetService<StaticImages> ().DefaultFastPlayIconSprite : _fastPlayIcon;
		}
    }


	public SitAndGoTierModel FastPlayData
	{
		get { return _fastPlay; }
		// Setting the tier does not mark the reward cache stale. That happens only through
		// OnDisable or a cache that was never filled.
		set
		{
			_fastPlay = value;
			RaisePropertyChanged();
		}
	}


    public Action OnOkCallback { get; set; }
    public Action OnCancelCallback { get; set; }

    /// <summary>
    /// The dialog is popped before the callback runs, so a callback can push another view.
    /// FastPlayDetailsViewModel's ConfirmFastPlay relies on this when it re-enters IssueChallenge.
    /// </summary>
    public void OnOK()
    {       
        RaiseTrigger("TournamentClickSFX");
        CommonServiceFactory.GetService<RootViewStack>().Pop();
        if (OnOkCallback != null)
            OnOkCallback();
    }

    public void OnCancel()
    {       
        RaiseTrigger("TournamentClickSFX");
        CommonServiceFactory.GetService<RootViewStack>().Pop();

        if (OnCancelCallback != null)
            OnCancelCallback();
    }

	public string TournamentBuyIn
	{
		get
		{
			// Returns null when there is no entry commodity key. Otherwise the quantity and the
			// commodity sprite fill {0} and {1}, for example "Tournament buy-in: 50" followed by
			// the sprite.
			if (_fastPlay != null && _fastPlay.TierMetadata != null && _fastPlay.TierMetadata.EntryCommodityKey != null)
			{
				return string.Format(LocalizationManager.GetString("TournamentConfirmationBuyIn", "Tournament buy-in: {0} {1}", "Cost shown on tournament confirmation dialog pop-up"), _fastPlay.TierMetadata.EntryCommodityQuantity, CommodityStringHelper.GetSprite(_fastPlay.TierMetadata.EntryCommodityKey));
			}
			return null;
		}
	}

	public String TournamentTitle
	{
		get
		{
			if (_fastPlay != null && _fastPlay.TierMetadata != null)
				return _fastPlay.TierMetadata.TierName;
			return null;
		}
	}

	public string GrandPrize
	{
		get
		{
			return FastPlayRewardAtIndex(0).Quantity.ToString ();
		}
	}

	public bool HasTwoPrizes
	{
		get
		{
			// Counts the rewards of the first rank tier, not the number of rank tiers.
			return SortedFastPlayRewards.NullSafeCount() >= 2;
		}
	}

	public bool HasThreePrizes
	{
		get
		{
			return SortedFastPlayRewards.NullSafeCount() >= 3;
		}
	}
	public string SecondPrizeAmount
	{
		get
		{
			return FastPlayRewardAtIndex(1).Quantity.ToString();
		}
	}

	public string ThirdPrizeAmount
	{
		get
		{
			return FastPlayRewardAtIndex(2).Quantity.ToString();
		}
	}
	public string EntryPriceText
	{
		get
		{
			// A next-entry quantity of zero or less counts as free. The result is "Enter" plus ":
			// " plus the upper-cased "Free" string.
			if (_fastPlay != null && _fastPlay.NextEntryCommodityQuantity <= 0)
			{
				Debug.Log("Free tournament/fastplay found!");
				return LocalizationManager.GetString ("EnterButton", "Enter", "Shown on buttons that say \"Enter\"") + ": " + LocalizationManager.GetString ("Free", "Free", "Shown after text on buttons when an action can be taken without cost").ToUpper ();
			}
			if (_fastPlay != null)
			{
                // Passes the next-entry quantity and its commodity sprite to LeanFormat on the
                // localized template, which holds two "~" marks.
                return LocalizationManager.GetString("TournamentConfirmButton", "Enter ~~", "Button text on tournament confirm dialog").LeanFormat(_fastPlay.NextEntryCommodityQuantity, CommodityStringHelper.GetSprite(_fastPlay.NextEntryCommodityKey));
			}
			return null;
		}
	}
    #endregion

}
