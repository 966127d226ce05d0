/*
 * Drives the tournament entry confirmation dialog. ShowConfirmDialog finds the instance that
 * OnLoaded registered, stores the OK and cancel callbacks and the tournament, then pushes the
 * dialog onto the root view stack. OnOK and OnCancel pop it and run the matching callback. Prize
 * properties read the first standing's rewards, reordered by a priority list and cached until the
 * view is disabled. The icon is loaded when the segue begins, either as a default sprite or
 * asynchronously from the metadata URL.
 */
using UnityEngine;
using System.Collections.Generic;
using RentaFen;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Localization;

public class TournamentConfirmViewModel : ViewModel
{	
	ClientTournamentDto _tournament;
	Sprite _tournamentIcon;
	List<TournamentCommodity> _sortedTournamentRewards;
	/// <summary>
	/// Starts true so the first read builds the list; OnDisable sets it back to true so the next
	/// showing rebuilds it, because the TournamentData setter leaves the cache alone.
	/// </summary>
	bool _reload = true;
	
	/// <summary>
	/// Order in which first-place rewards are listed; any reward matching no entry is appended
	/// afterwards in its original order.
	/// </summary>
	List<string> _rewardPriority = new List<string>(){ 
		"VanityDice",
		"VanityFrames",
		"BonusRoll",
		"DiamondDice",
		"Stars"
	};

	void OnLoaded()
	{
		// ShowConfirmDialog can only find this instance after this registration has run.
		CommonServiceFactory.Register<TournamentConfirmViewModel>(this);
		CommonServiceFactory.GetService<Views>().TournamentConfirmDialog = this;		
	}

	protected void OnDisable()
	{
		_reload = true;
	}
	
	public static void ShowConfirmDialog(ClientTournamentDto tournamentData, System.Action OnOkCallback, System.Action OnCancelCallback = null)
	{
		TournamentConfirmViewModel viewModel = CommonServiceFactory.GetService<TournamentConfirmViewModel>();
		// When nothing is registered, no dialog is shown and neither callback ever runs.
		if(viewModel != null)
		{
			viewModel.OnOkCallback = OnOkCallback;
			viewModel.OnCancelCallback = OnCancelCallback;
			viewModel.TournamentData = tournamentData;
			CommonServiceFactory.GetService<RootViewStack>().Push(viewModel, true);
		}
	}

	/// <summary>
	/// Out-of-range indexes return a fresh default commodity, so missing prize slots show its
	/// default key and a quantity of 0.
	/// </summary>
	TournamentCommodity TournamentRewardAtIndex(int index)
	{
		if((SortedTournamentRewards.NullSafeCount() > index))
		{
			return SortedTournamentRewards[index];
		}	
		return new TournamentCommodity();
	}
	
	List<TournamentCommodity> SortedTournamentRewards
	{
		get
		{
			// Rebuilds on the first read and after each OnDisable.
			if(_reload == true || _sortedTournamentRewards == null)
			{
				_sortedTournamentRewards = new List<TournamentCommodity>();
				
				// With no first standing or no rewards, the list stays empty and _reload stays
				// true, so the next read tries again.
				if(_tournament != null && _tournament.Standings != null && _tournament.Standings.Count > 0 && _tournament.Standings[0].Rewards.NullSafeCount() > 0)
				{
					foreach(var key in _rewardPriority)
					{
						foreach(var reward in _tournament.Standings[0].Rewards)
						{
							// Category entries match on CategoryKey, which groups every vanity
							// dice or frame reward. "Scratchers" only has an effect if it is added
							// to _rewardPriority.
							if((key == "VanityFrames" || key == "VanityDice" || key == "Scratchers") && reward.CategoryKey == key)
							{
								_sortedTournamentRewards.Add(reward);
								// Skips the Key check so a reward whose Key also equals the
								// category key is not added a second time.
								continue;
							}
							if(reward.Key == key)
							{
								_sortedTournamentRewards.Add(reward);
							}
						}
					}
					
					// For example, rewards [Stars, Coins, BonusRoll] become [BonusRoll, Stars,
					// Coins], since Coins matches no priority entry.
					foreach(var reward in _tournament.Standings[0].Rewards)
					{
						if(!_sortedTournamentRewards.Contains(reward))
						{
							_sortedTournamentRewards.Add(reward);							
						}
					}
					
					_reload = false;
				}
			}
			return _sortedTournamentRewards;
		}
	}
	
	public string CommodityFieldPrimary
	{
		get
		{
			// Primary, secondary and tertiary map to sorted reward indexes 0, 1 and 2.
			return CommodityStringHelper.GetSprite(TournamentRewardAtIndex(0).Key);
		}
	}
	
	public string CommodityFieldSecondary
	{
		get
		{
			return CommodityStringHelper.GetSprite(TournamentRewardAtIndex(1).Key);
		}
	}
	
	public string CommodityFieldTertiary
	{
		get
		{
			return CommodityStringHelper.GetSprite(TournamentRewardAtIndex(2).Key);
		}
	}		
	
	void LoadImage()
	{
		if(_tournament != null)
		{
			// Without metadata or an icon URL a default sprite is used, and the premium default is
			// picked only for premium tournaments.
			if((_tournament.TournamentMetadata == null || _tournament.TournamentMetadata.IconUrl == null))
			{	
			
				StaticImages staticImages = CommonServiceFactory.GetService<StaticImages>();
				if (_tournament.TournamentMetadata != null && _tournament.TournamentMetadata.Type == TournamentType.Premium)
				{
					_tournamentIcon = staticImages.DefaultPremiumTournamentIconSprite;
				}
				else
				{
					_tournamentIcon = staticImages.DefaultTournamentIconSprite;
				}

				RaisePropertyChanged("Icon", _tournamentIcon);
			}
			else
			{
				// The sprite arrives later through the callback, which sets the field and raises
				// Icon, so the dialog can appear before its icon does.
				CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_tournament.TournamentMetadata.IconUrl, delegate(Sprite texture) {
					_tournamentIcon = texture;
					RaisePropertyChanged("Icon", _tournamentIcon);	
				});
			}
		}
	}
	
	public override void HandleSegueBegin ()
	{
		base.HandleSegueBegin();
		LoadImage();	
	}

	public Sprite Icon
	{
		get
		{
			return _tournamentIcon;
		}
		set
		{
			// Raises no change notification, unlike the image load paths.
			_tournamentIcon = value;
		}
	} 

	public ClientTournamentDto TournamentData
	{
		get
		{
			return _tournament;
		}
		set
		{
			_tournament = value;
			RaisePropertyChanged();
		}
	}

	public System.Action OnOkCallback { get; set; }
	public System.Action OnCancelCallback { get; set; }

	public void OnOK()
	{
		// The dialog is popped before the callback runs, so the callback sees it already off the
		// stack.
		CommonServiceFactory.GetService<RootViewStack>().Pop();

		if (OnOkCallback != null)
		{
			OnOkCallback();
		}
	}

	public void OnCancel()
	{
		CommonServiceFactory.GetService<RootViewStack>().Pop();

		if (OnCancelCallback != null)
		{
			OnCancelCallback();
		}
	}

	public string TournamentTitle 
	{
		get 
		{
			if (_tournament != null && _tournament.TournamentMetadata != null)
			{    
				return _tournament.TournamentMetadata.Name;
			}
			return null;
		} 
	}    

	public string TournamentBuyIn 
	{
		get 
		{
			if (_tournament != null && _tournament.TournamentMetadata != null && _tournament.TournamentMetadata.EntryCost != null && _tournament.TournamentMetadata.EntryCost.Count > 0 && _tournament.TournamentMetadata.EntryCost[0].Key != null)
			{
				// Only the first entry cost is shown, and the cast drops any fraction: a quantity
				// of 2.5 shows as 2.
				return string.Format(LocalizationManager.GetString("TournamentConfirmationBuyIn", "Tournament buy-in: {0} {1}", "Cost shown on tournament confirmation dialog pop-up"), (int)_tournament.TournamentMetadata.EntryCost[0].Quantity, CommodityStringHelper.GetSprite(_tournament.TournamentMetadata.EntryCost[0].Key));
			}

			return null;
		} 
	}     
    
	public string GrandPrize
	{
		get
		{
			// decimal.ToInt32 truncates toward zero and throws OverflowException when the value is
			// outside the int range.
			return decimal.ToInt32(TournamentRewardAtIndex(0).Quantity).ToString();
		}
	}	   
  
	public bool HasTwoPrizes
	{
		get
		{
			// The count of sorted rewards decides which prize rows are shown.
			return (SortedTournamentRewards.NullSafeCount() >= 2);
		}
	}
	
	public bool HasThreePrizes
	{
		get
		{
			return (SortedTournamentRewards.NullSafeCount() >= 3);
		}
	}
	
	public string SecondPrizeAmount
	{
		get
		{
			return decimal.ToInt32(TournamentRewardAtIndex(1).Quantity).ToString();
		}
	}
	
	public string ThirdPrizeAmount
	{
		get
		{
			return decimal.ToInt32(TournamentRewardAtIndex(2).Quantity).ToString();
		}
	}

	public string EntryPriceText
	{
		get
		{
			// Free entry is checked first and overrides any entry cost.
			if (_tournament != null && _tournament.HasFreeEntry())
			{
				Debug.Log("Free tournament/fastplay found!");
				return LocalizationManager.GetString("EnterButton", "Enter", "Shown on buttons that say \"Enter\"") + ": " + LocalizationManager.GetString("Free", "Free", "Shown after text on buttons when an action can be taken without cost").ToUpper();
			}

			if (_tournament != null && _tournament.GetMyEntryCost() != null)
			{
				return LocalizationManager.GetString("TournamentConfirmButton", "Enter ~~", "Button text on tournament confirm dialog").LeanFormat(_tournament.GetMyEntryCost().Quantity, CommodityStringHelper.GetSprite(_tournament.GetMyEntryCost().Key));
			}
			return null;
		} 
	}  

}
