/*
 * Drives the end-of-turn promo for ranked dice duels. It shows a prize built from the current
 * tier's first win reward and a countdown to the active season's end, and its play action starts a
 * ranked game. Start fetches the RankedPlayManager and listens for its "SeasonsUpdated" notice,
 * which re-raises the bindings and restarts the ticking timer. OnEnable restarts the timer too,
 * and OnDestroy removes the listener.
 */
using System;
using System.Collections;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;

public class EndOFTurnDiceDuelsViewModel : ViewModel
{
	/// <summary>
	/// Fetched in Start, and also in OnEnable when still null, because Unity runs OnEnable before
	/// Start on the first activation.
	/// </summary>
	private RankedPlayManager _rankedPlayManager;
	/// <summary>
	/// Holds the running UpdateTimer coroutine and is passed by ref, so each restart stores its new
	/// coroutine here.
	/// </summary>
	private Coroutine _updateTimerRoutine;


	public EndOFTurnDiceDuelsViewModel()
	{
	}

	protected override void Start()
	{
		base.Start();
		_rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
		// This handler is removed again in OnDestroy.
		_rankedPlayManager.OnPropertyChanged += OnRankedPlayManagerPropertyChanged;
	}

	private void OnRankedPlayManagerPropertyChanged(string propertyName)
	{
		if (propertyName == "SeasonsUpdated")
		{
			RaisePropertyChanged();
			this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());
		}
	}

	protected override void OnDestroy()
	{
		if (_rankedPlayManager != null)
		{
			_rankedPlayManager.OnPropertyChanged -= OnRankedPlayManagerPropertyChanged;
		}
		base.OnDestroy();
	}
	protected override void OnEnable()
	{
		base.OnEnable();
		// On the first activation this runs before Start, while the manager field is still null.
		this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());
		if (_rankedPlayManager == null)
		{
			_rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
		}
		RaisePropertyChanged();
	}


	public string PrizeText
	{
		get
		{
			// Falls back to the DiamondDice sprite when there is no manager, no current tier, or a
			// tier with no win rewards.
			if (_rankedPlayManager == null || _rankedPlayManager.GetCurrentTier() == null || _rankedPlayManager.GetCurrentTier().WinRewards.Length == 0)
			{
				return CommodityStringHelper.GetSprite("DiamondDice");
			}
			else
			{
				// Joins the first reward's quantity with the sprite text for its commodity. For
				// example, a quantity of 50 yields "50" followed by that sprite.
				return "~".LeanFormat(_rankedPlayManager.GetCurrentTier().WinRewards[0].Quantity + CommodityStringHelper.GetSprite(_rankedPlayManager.GetCurrentTier().WinRewards[0].CommodityKey));
			}
		}
	}

	public bool HasTimer
	{
		// Builds the whole TimeRemaining string on each read just to test whether it is null,
		// which happens when there is no manager or no active season.
		get { return (TimeRemaining != null); }
	}

	public string TimeRemaining
	{
		get
		{
			if (_rankedPlayManager == null || _rankedPlayManager.ActiveSeason == null)
			{
				return null;
			}
			// Not clamped, so the span is negative once the season end date has passed.
			TimeSpan span = _rankedPlayManager.ActiveSeason.Season.EndDate - NetworkService.ApproximateServerTime;
			return LocalizationManager.GetString("EndOfTurnPromoTimer", "~ left", "Timer shown on end of turn promo").LeanFormat(span.FriendlyText());
		}
	}

	private IEnumerator UpdateTimer()
	{
		while (true)
		{
			// Waits one second before each refresh, so the first value after enabling comes from
			// the RaisePropertyChanged call in OnEnable.
			yield return new WaitForSeconds(1);
			RaisePropertyChanged("TimeRemaining", TimeRemaining);
		}
	}

	public void OnClickPlay()
	{
		// Fetches the manager from the factory here instead of using the field.
		var manager = CommonServiceFactory.GetService<RankedPlayManager>();
		if (manager.ActiveSeason != null)
		{
            var stack = CommonServiceFactory.GetService<RootViewStack>();
            // The 'as' cast gives null for any view that is not a MainMenuViewModel, so Pop runs
            // for every other current view.
            if (stack.Current as MainMenuViewModel == null)
            {
                CommonServiceFactory.GetService<RootViewStack>().Pop();
            }

			// Runs only when a season is active; otherwise the tap does nothing.
			manager.CreateRankedGame(StartContext.Unknown);
		}
	}
}
