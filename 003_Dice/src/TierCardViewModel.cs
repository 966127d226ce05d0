/*
 * Backs one wagering tier card. SetData takes a PVPWageringTier and picks the background sprite
 * for its tier. The getters expose the tier's name, rewards and wager as strings, and the button
 * handler hands the tier to PVPWageringManager. SetData must run before any getter, because each
 * getter reads _tier.
 */
using UnityEngine.EventSystems;
using RentaFen;
using UnityEngine;
using TorneVik.Common;

public class TierCardViewModel : ViewModel
{
	[SerializeField]
	private Sprite _bronzeBkg;

	[SerializeField]
	private Sprite _silverBkg;

	[SerializeField]
	private Sprite _goldBkg;

	[SerializeField]
	private Sprite _platinumBkg;

	private PVPWageringTier _tier;
	private string _wagerAsString;

	private string _diamondRewardAsString;
	private string _bonusRollRewardAsString;
	private string _starsRewardAsString;

	private Sprite _tierBackground;

	public TierCardViewModel ()
	{
	}

	public override void SetData (object data)
	{
		// An object that is not a PVPWageringTier gives null here, and the switch below then
		// throws on _tier.Tier.
		_tier = data as PVPWageringTier;

		switch (_tier.Tier) 
		{
			case PVPWageringTier.TierType.Bronze:
				_tierBackground = _bronzeBkg;
				break;
			case PVPWageringTier.TierType.Silver:
				_tierBackground = _silverBkg;
				break;
			case PVPWageringTier.TierType.Gold:
				_tierBackground = _goldBkg;
				break;
			case PVPWageringTier.TierType.Platinum:
				_tierBackground = _platinumBkg;
				break;
			// Any tier value not listed above falls back to the bronze sprite.
			default:
				_tierBackground = _bronzeBkg;
				break;
		}
	}

	public string TierName
	{
		get 
		{
			return _tier.TierName;
		}
	}

	public string DiamondReward
	{
		get 
		{
			return _tier.DiamondReward.ToString();
		}
	}

	public string BonusRollReward
	{
		get 
		{
			return _tier.BonusRollReward.ToString();
		}
	}

	public string StarsReward
	{
		get 
		{
			return _tier.StarsReward.ToString();
		}
	}

	public string Wager
	{
		get 
		{
			return _tier.Wager.ToString();
		}
	}

	public Sprite TierBackground
	{
		get 
		{
			return _tierBackground;
		}
	}

	public void OnSelectOpponentButtonClick ()
	{
		PVPWageringManager wageringManager = CommonServiceFactory.GetService<PVPWageringManager>();
		// SelectedTier is stored before OnSelectOpponentOpen runs, so the tier is already set when
		// that call executes.
		wageringManager.SelectedTier = _tier;
		wageringManager.OnSelectOpponentOpen();
	}
}
