/*
 * Drives the end-of-turn promo for a tower. It shows the first active tower's next master
 * challenge: the master's name, the large avatar and a countdown to the tower's entry end time.
 * UpdateDMS runs from both Start and OnEnable. It picks the tower, works out the tier and
 * challenge indices, starts the avatar download and restarts the once-per-second timer.
 * OnClickPlay opens the tower view, but only once per enable, through _hasBeenUsed.
 */
using System;
using System.Collections;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.DiceMasters;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.DiceMasters;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;
using RentaFen;
using UnityEngine;

using TorneVik.Dice.Common;

public class EndOfTurnDMSViewModel : ViewModel
{
	private TowersManager _towersManager;
	/// <summary>
	/// Carries the selected tower and the downloaded avatar; MasterImage reads the avatar from it.
	/// </summary>
	private TowerMasterImages _masterSettings = new TowerMasterImages();
	private TowerInfoModel _tower;
	/// <summary>
	/// Stays empty until an active tower is found.
	/// </summary>
	private string _dmsName = string.Empty;
	private int _tierIndex;
	private int _diceMasterIndex;
	private Coroutine _updateTimerRoutine;
    /// <summary>
    /// Blocks repeated OnClickPlay calls; it is cleared on every OnEnable.
    /// </summary>
    private bool _hasBeenUsed;

	public EndOfTurnDMSViewModel()
	{
	}

	protected override void Start()
	{
		base.Start();
		_towersManager = CommonServiceFactory.GetService<TowersManager>();		
		UpdateDMS();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// OnEnable precedes Start on the first activation, so the manager may still be null here.
		// On that first activation UpdateDMS therefore runs twice, here and in Start.
		if (_towersManager == null)
		{
			_towersManager = CommonServiceFactory.GetService<TowersManager>();
		}
		UpdateDMS();
		this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());
        _hasBeenUsed = false;
    }

	private void UpdateDMS()
	{
		if (_towersManager != null)
		{
			// Takes the first tower whose IsActive is true. When none is active, _tower keeps
			// whatever it held before.
			foreach (TowerInfoModel tower in _towersManager.Towers)
			{
				if (tower.IsActive())
				{
					_tower = tower;
					break;
				}
			}
			if (_tower != null)
			{
				_masterSettings.Tower = _tower;
				_tierIndex = _tower.Status.TierIndex;
				_diceMasterIndex = _tower.Status.MasterChallengeIndex;
				// When the challenge index is past the last challenge of its tier, the next tier's
				// first challenge is used. For example, a tier with 3 challenges and
				// MasterChallengeIndex 3 gives tier index + 1 and index 0.
				if (_diceMasterIndex >= _tower.Tower.Tiers[_tierIndex].MasterChallenges.Length)
				{
					_diceMasterIndex = 0;
					_tierIndex++;
				}
				_dmsName = _tower.Tower.Tiers[_tierIndex].MasterChallenges[_diceMasterIndex].Master.Name;
		
				// Must come after the index step, because the download path is read with
				// _tierIndex and _diceMasterIndex.
				DownloadMasterAvatar();
				RaisePropertyChanged();
				this.StartOrRestartCoroutine(ref _updateTimerRoutine, UpdateTimer());
			}
		}
	}

	public string MasterName
	{
		get { return _dmsName; }
	}
	
	public Sprite MasterImage
	{
		get { return _masterSettings == null ? null : _masterSettings.MasterAvatar; }
	}

	private void DownloadMasterAvatar()
	{
		StartCoroutine(CommonServiceFactory.GetService<TextureManager>().GetSprite(_tower.Tower.Tiers[_tierIndex].MasterChallenges[_diceMasterIndex].Master.AvatarPathLarge, (Sprite texture) =>
		{
			// A null texture is ignored, so the previous avatar stays.
			if (texture != null)
			{
				_masterSettings.MasterAvatar = texture;
				RaisePropertyChanged("MasterImage", texture);
			}
		}));
	}

	public bool HasTimer
	{
		get { return (TimeRemaining != null); }
	}

	public string TimeRemaining
	{
		get
		{
		    // Null when there is no tower, no status or no entry end time; HasTimer then reports
		    // false.
		    if (_tower == null || _tower.Status == null || !_tower.Status.EntryEndTime.HasValue)
				{
					return null;
				}
				TimeSpan span = _tower.Status.EntryEndTime.Value - NetworkService.ApproximateServerTime;
				return LocalizationManager.GetString("EndOfTurnPromoTimer", "~ left", "Timer shown on end of turn promo").LeanFormat(span.FriendlyText());
		}
	}

	private IEnumerator UpdateTimer()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
			RaisePropertyChanged("TimeRemaining", TimeRemaining);
		}
	}


	public void OnClickPlay()
	{
	    // Ignored when there is no tower or status, or after one use since the last enable.
	    if (_tower == null || _tower.Status == null || _hasBeenUsed)
	    {
	        return;
	    }

	    RaiseTrigger("OpenTower");
	    DMSTowerViewModel towerView = CommonServiceFactory.GetService<Views>().DMSTowerView;
	    towerView.Tower = _tower;
	    // Pushes the tower view in landscape and swaps to it in portrait, with the same flags in
	    // both cases.
	    if (CommonServiceFactory.GetService<ScreenManager>().IsLandscape)
	    {
	        CommonServiceFactory.GetService<RootViewStack>().Push(towerView, false, true);
	    }
	    else
	    {
	        CommonServiceFactory.GetService<RootViewStack>().Swap(towerView, false, true);
	    }
	    _hasBeenUsed = true;
	}
}
