/*
 * Drives a six-cell scratch card that the player rubs away on a sketch pad. Each time a pad cell
 * is hit it is marked revealed, and once all six are revealed the result popup appears and the
 * card is redeemed through the scratcher manager. ResetScratcher fills the cells: three cells
 * share the prize value on a winning card, while losing cards use random values with no value
 * shown more than twice. Most state lives in private flags that the view reads through properties,
 * so each flag change is followed by a RaisePropertyChanged or RaiseTrigger call. Playing again
 * captures the finished card as a texture, resets the card, and hands the captured image to the
 * used-scratcher view to flip away.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules;
using Dice.Client.Modules.Localization;
using TorneVik.Dice.Common;
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using Random = UnityEngine.Random;

public class ScratcherViewModel : ViewModel
{
	[SerializeField] private GameObject _sketchStage;
	[SerializeField] private SketchPad  _sketchPad;

	[SerializeField] private RawImage  _usedScratcherImage;
	[SerializeField] private Transform _particalEffectPos;

	[SerializeField] private RectTransform _scratcherArea;

	private Sprite     _howToPlayIcon;
	private Texture2D  _usedScratcherTexture;
	private Camera     _mainCamera;
	private int        _commodityValue    = 0;
	private bool       _isWinner          = false;
	private bool       _showPopUp         = false;
	private bool       _scratcherRevealed = false;
	private bool       _showUsedScratcherImage = false;
	private bool       _popUpButtonLockout     = false;
	private bool       _showWinningScratcherParticleEffect = false;
	private bool       _segueInProgress        = false;

	/// <summary>
	/// Parallel per-cell arrays: index 0 to 5 maps to the CellOne to CellSix properties, and all
	/// four must stay the same length.
	/// </summary>
	private int[] _cellValue    = new int[6];
	private string[] _cellCommodity = new string[6];
	private bool[] _cellWinner  = new bool[6];
	private bool[] _cellRevealed = new bool[6];

	private string _commodityKey = string.Empty;
	private string _commodityDisplayName = string.Empty;

	/// <summary>
	/// Yellow is used for ordinary cell text; the near-white colour applies only to winning cells
	/// once the whole card is revealed.
	/// </summary>
	private Color32 _commonColor = new Color32(255, 214, 0, 255);
	private Color32 _winningColor = new Color32(243, 250, 255, 255);

	private bool _isScratching         = false;
	/// <summary>
	/// Set to false after the card is redeemed, so that ShowScratcherPopUp redeems each card at
	/// most once until ResetScratcher sets it back to true.
	/// </summary>
	private bool _canRedeemScratcher   = true;
	private bool _canScratch           = true;
	private bool _isLastScratcher      = false;
	private bool _isFlipping           = false;
	/// <summary>
	/// True until the first pointer press on the pad. Reset to true by OnDisable, and it takes
	/// precedence in CallToActionLabel.
	/// </summary>
	private bool _initialLoad          = true;
	private bool _enableParticles      = false;

	#region MonoBehaviours

	protected override void Start()
	{
		_mainCamera = Camera.main;
		ResetScratcher();

		_howToPlayIcon = CommonServiceFactory.GetService<StaticImages>().ScratcherHowToPlay;
		RaisePropertyChanged("HowToPlayIcon", HowToPlayIcon);

		// The pad reports a cell index, which must be 0 to 5. The array write happens first, so
		// any other index throws before a property is raised.
		_sketchPad.OnTargetCellHit += (index) =>
		{
			_cellRevealed[index] = true;
			if (index == 0)
			{
				RaisePropertyChanged("CellOneRevealed", CellOneRevealed);
			}
			else if (index == 1)
			{
				RaisePropertyChanged("CellTwoRevealed", CellTwoRevealed);
			}
			else if (index == 2)
			{
				RaisePropertyChanged("CellThreeRevealed", CellThreeRevealed);
			}
			else if (index == 3)
			{
				RaisePropertyChanged("CellFourRevealed", CellFourRevealed);
			}
			else if (index == 4)
			{
				RaisePropertyChanged("CellFiveRevealed", CellFiveRevealed);
			}
			else if (index == 5)
			{
				RaisePropertyChanged("CellSixRevealed", CellSixRevealed);
			}
			// Rechecks the full card after every hit, so the popup opens on the hit that reveals
			// the sixth cell.
			ScratcherRevealed();
		};
	}

	public override void OnWillTransitionOut()
	{
		base.OnWillTransitionOut();

		// Re-enables scratching and particles so the view leaves in its default state, whatever
		// popup or flip state it was in.
		_canScratch = true;
		_enableParticles = true;

		RaisePropertyChanged("EnableParticles", EnableParticles);
		RaisePropertyChanged("CanScratch", CanScratch);

		RaiseTrigger("ScratcherAnimReset");
	}

	private void OnLoaded()
	{
		// Registers this instance so other code can fetch it through the factory, and re-raises
		// every property whenever the manager reports a change.
		CommonServiceFactory.Register<ScratcherViewModel>(this);
		CommonServiceFactory.GetService<ScratchersManager>().OnPropertyChanged += (propertyName) =>
		{
			RaiseAllPropertiesChanged();
		};
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		// Each time the view is enabled it gets a freshly generated card, then the sketch stage is
		// shown.
		ResetScratcher();
		RaisePropertyChanged(null, null);
		_sketchStage.SetActive(true);
	}

	private void OnDisable()
	{
		// Marking the next opening as an initial load makes ResetScratcher show the no-scratchers
		// popup when none are owned.
		_initialLoad = true;
		CommonServiceFactory.GetService<UsedScratcherViewModel>().ResetScratcherFlip();
		_sketchStage.SetActive(false);
	}

	private void OnApplicationPause( bool pauseStatus )
	{
		// Only reacts to a pause while this view is on screen. It discards the current card and
		// pops the view.
		if (pauseStatus && isActiveAndEnabled && IsVisible)
		{
			ResetScratcher();
			Dismiss();
		}
	}

	public override void HandleSegueBegin()
	{
		base.HandleSegueBegin();

		if (_sketchPad != null)
		{
			// The pad is cleared at the start of the segue, and TransitionComplete reads false
			// until HandleSegueComplete runs.
			_sketchPad.Reset();
		}

		_segueInProgress = true;

		RaisePropertyChanged("TransitionComplete", TransitionComplete);
	}

	public override void HandleSegueComplete()
	{
		base.HandleSegueComplete();

		_segueInProgress = false;

		RaisePropertyChanged("TransitionComplete", TransitionComplete);
	}

	#endregion

	#region Properties

	public DiceCommodityDto CurrentScratcher
	{
		get { return CommonServiceFactory.GetService<ScratchersManager>().CurrentScratcher; }
	}

	public bool IsScratching
	{
		get { return _isScratching; }
		set
		{
			if (value != _isScratching)
			{
				_isScratching = value;
				RaisePropertyChanged("IsScratching", value);
			}
		}
	}

	public bool ShowScratchBlocker
	{
		// Example: with no scratchers owned, CanScratch is false. The blocker then shows during a
		// flip, on first load, or when the last redeemed card was not the final one.
		get { return !CanScratch && (_isFlipping || !_isLastScratcher || _initialLoad); }
	}

	public bool CanScratch
	{
		// Requires both the local flag and at least one owned scratcher, so selling out blocks
		// input even when _canScratch is true.
		get { return _canScratch && HasScratchers; }
	}

	public bool HasScratchers
	{
		get { return CommonServiceFactory.GetService<ScratchersManager>().NumScratchersOwned > 0; }
	}

	public bool IsWinner
	{
		get { return _isWinner; }
	}

	public bool ShowPopUp
	{
		get { return _showPopUp; }
	}

	public bool InitialLoad
	{
		get { return _initialLoad; }
		set
		{
			if (_initialLoad != value)
			{
				_initialLoad = value;
				RaisePropertyChanged("InitialLoad", value);
			}
		}
	}

	public bool ShowUsedScratcherImage
	{
		get{ return _showUsedScratcherImage;}
		set{ _showUsedScratcherImage = value;}
	}

	public bool EnableParticles
	{
		get { return _enableParticles; }
	}

	#endregion
	#region Scratching Functions

	private void Update()
	{
		// IsScratching is true only while the pointer is down, scratching is allowed, and the
		// screen point converts into the pad's local space.
		if (MojoApplication.Instance.Input.IsPointerDown && CanScratch)
		{
			Vector2 pos;
			var rectTransform = _sketchPad.GetComponent<RectTransform>();
			var screenPoint = MojoApplication.Instance.Input.PointerPos;
			// Any press while scratching is allowed clears the initial-load state, even one
			// outside the pad.
			InitialLoad = false;

			// The x value is clamped the same way as in UpdateScratcherParticlePos.
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, _mainCamera, out pos))
			{
				// Forces scope of scratch area for scratcher
				if(pos.x < rectTransform.rect.xMin + 20)
				{
					pos.x = rectTransform.rect.xMin + 20;
				}

				if(pos.x > rectTransform.rect.xMax - 20)
				{
					pos.x = rectTransform.rect.xMax - 20;
				}
			  
				IsScratching = true;
			}
			else
			{
				IsScratching = false;
			}
		}
		else
		{
			IsScratching = false;
		}
	}

	public void UpdateScratcherParticlePos(bool activateEmmitter)
	{
		if (MojoApplication.Instance.Input.IsPointerDown && CanScratch)
		{
			Vector2 pos;
			var rectTransform = _sketchPad.GetComponent<RectTransform>();
			var screenPoint = MojoApplication.Instance.Input.PointerPos;
			InitialLoad = false;

			// Clamps x to 20 units inside the pad's horizontal edges. Example: with xMin -200, a
			// pointer at x -195 becomes -180.
			if (RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, _mainCamera, out pos))
			{
				// Forces scope of scratch area for scratcher
				if(pos.x < rectTransform.rect.xMin + 20)
				{
					pos.x = rectTransform.rect.xMin + 20;
				}

				if(pos.x > rectTransform.rect.xMax - 20)
				{
					pos.x = rectTransform.rect.xMax - 20;
				}

				_particalEffectPos.localPosition = pos;

				IsScratching = true;
			}
			else
			{
				IsScratching = false;
			}
		}
		else
		{
			IsScratching = false;
		}

		// The emitter trigger fires on every call, whether or not the pointer is over the pad.
		if(activateEmmitter)
		{
			RaiseTrigger("ScratcherParticleOn");
		}
		else
		{
			RaiseTrigger("ScratcherParticleOff");
		}
	}
	#endregion
	#region Create Scratcher

	public void ResetScratcher()
	{
		IsScratching = false;

		// With nothing owned on first load, it shows the popup and skips generating cells. The
		// arrays keep whatever they held before.
		if (!HasScratchers && _initialLoad)
		{
			_isWinner = false;
			_showPopUp = true;
			RefreshScratcher();
			ScratcherRevealed();
			RaisePropertyChanged("ShowPopUp", ShowPopUp);
			_sketchPad.Reset();
			return;
		}

		_showPopUp = false;
		var manager = CommonServiceFactory.GetService<ScratchersManager>();
		// A card counts as a winner only when the manager holds rewards for the current scratcher.
		_isWinner = CommonServiceFactory.GetService<ScratchersManager>().CurrentScratcherRewards != null;
		RaisePropertyChanged("IsWinner", IsWinner);

		// Candidate values for non-winning cells. Entries are removed as they reach their repeat
		// limit, so this list is rebuilt on every reset.
		var cellPossibleValues = new List<int>() { 1, 2, 5, 10, 20, 50, 100, 200 };
		Array.Clear(_cellValue, 0, _cellValue.Length);
		Array.Clear(_cellWinner, 0, _cellWinner.Length);

		if (manager.CurrentScratcherRewards != null)
		{
			
			GeneratePrizeData();
			
			var winningAmount = _commodityValue;

			// Random.Range with ints excludes the upper bound, so the index is 0 to 5. The two
			// while loops that follow redraw until they hit an empty cell, giving three distinct
			// winning cells.
			var winningIndex = Random.Range(0, 6);
			_cellValue[winningIndex] = winningAmount;
			_cellCommodity[winningIndex] = _commodityDisplayName;
			_cellWinner[winningIndex] = true;

			while (_cellValue[winningIndex] != 0)
			{
				winningIndex = Random.Range(0, 6);
			}

			_cellValue[winningIndex] = winningAmount;
			_cellCommodity[winningIndex] = _commodityDisplayName;
			_cellWinner[winningIndex] = true;

			while (_cellValue[winningIndex] != 0)
			{
				winningIndex = Random.Range(0, 6);
			}

			_cellValue[winningIndex] = winningAmount;
			_cellCommodity[winningIndex] = _commodityDisplayName;
			_cellWinner[winningIndex] = true;


			// Remove winning amount from possible random choices
			cellPossibleValues.Remove(winningAmount);

			// Assign random values
			for (var i = 0; i < _cellValue.Length; i++)
			{
				// Cell doesn't have value assigned
				if (_cellValue[i] == 0)
				{
					// Can't repeat any values more than two times
					RemoveDuplicates(_cellValue, ref cellPossibleValues, 2);

					// Randomly pick a value from the possible choices
					var rand = UnityEngine.Random.Range(0, cellPossibleValues.Count);
					// The prize value was removed from the candidates and other values are capped
					// at two. The prize is therefore the only value that appears three times.
					// Example: prize 10 leaves {1,2,5,20,50,100,200} for the remaining three
					// cells.
					_cellValue[i] = cellPossibleValues[rand];
					_cellCommodity[i] = GetCommodityDisplayName(_commodityKey, _cellValue[i]);
				}
			}
		}
		else
		{
			// Assign random values
			for (var i = 0; i < _cellValue.Length; i++)
			{
				// Can't repeat any values more than two times
				RemoveDuplicates(_cellValue, ref cellPossibleValues, 2);

				// Randomly pick a value from the possible choices
				var rand = UnityEngine.Random.Range(0, cellPossibleValues.Count);
				_cellValue[i] = cellPossibleValues[rand];
				// Losing cards label every cell with the fixed BonusRoll key. Because the cap is
				// two, six cells can never contain a triple.
				_cellCommodity[i] = GetCommodityDisplayName("BonusRoll", _cellValue[i]);
			}
		}

		// Cell not revealed
		for (var i = 0; i < _cellRevealed.Length; i++)
		{
			_cellRevealed[i] = false;
		}


		//Re-Allow visibility
		_enableParticles = true;
		// Restores every per-card flag before the view is refreshed, so the next card starts
		// unrevealed and redeemable.
		_canScratch = true;
		_canRedeemScratcher = true;
		_scratcherRevealed = false;
		_showWinningScratcherParticleEffect = false;
		_showPopUp = false;
		_showUsedScratcherImage = false;
		_popUpButtonLockout = false;
		_segueInProgress = false;

		RefreshScratcher();
		// All cells were just cleared, so this sets _scratcherRevealed to false and does not open
		// the popup.
		ScratcherRevealed();
		RaisePropertyChanged("ShowPopUp", ShowPopUp);
		_sketchPad.Reset();
	}

	/// <summary>
	/// Counts how often each value appears in list and removes from possibleValues any value seen
	/// maxRepeats or more times. Example: cells {5,5,0,0,0,0} with limit 2 remove 5. Zero is
	/// counted too, but removing it from the candidates does nothing.
	/// </summary>
	private void RemoveDuplicates<T>(IList<T> list, ref List<T> possibleValues, int maxRepeats)
	{
		// Check if any values have been assigned maxRepeats or more times
		var tooManyRepeats = list.GroupBy(x => x)
						.Where(g => g.Count() >= maxRepeats)
						.Select(y => new {Element = y.Key, Counter = y.Count()}).ToList();

		foreach (var val in tooManyRepeats)
		{
			// If so, remove that value from possible choices
			if (val.Counter >= maxRepeats)
			{
				possibleValues.Remove(val.Element);
			}
		}
	}
	#endregion
	#region Flipping Scratcher

	public void ScratcherFlipComplete()
	{
		// Runs at the end of the flip started in CaptureScratcherImage. It clears the flip state
		// and gives control back to the scratch pad.
		_isFlipping = false;

		_canScratch = true;
		RaisePropertyChanged("ShowScratchBlocker", ShowScratchBlocker);

		_showUsedScratcherImage = false;
		_enableParticles = true;

		RaisePropertyChanged("CanScratch", CanScratch);
		RaisePropertyChanged("ShowUsedScratcherImage", ShowUsedScratcherImage);
		RaisePropertyChanged("EnableParticles", EnableParticles); 
	}

	#endregion
	#region ScratcherReveal Display

	public string BannerTitle
	{
		get
		{
			// The win and lose titles need a fully revealed card. Otherwise, and for a revealed
			// losing card with none left, it falls back to the no-scratchers title.
			if (_scratcherRevealed)
			{
				if (IsWinner)
				{
					return LocalizationManager.GetString("ScratcherWinTitle", "CONGRATULATIONS!", "Title displayed on a winning scratcher.");
				}
				else if (HasScratchers)
				{
					return LocalizationManager.GetString("ScratcherLoseTitle", "TRY AGAIN!", "Title displayed on a losing scratcher.");
				}
			}

			return LocalizationManager.GetString("NoScratchersTitle", "You ran out of Scratchers!", "Title displayed when you have no scratchers.");
		}
	}

	private void GeneratePrizeData()
	{
		var adjustments = CommonServiceFactory.GetService<ScratchersManager>().CurrentScratcherRewards;

		// Walks every adjustment. _commodityValue ends as the last adjustment's quantity, while
		// the key and display name change only for positive quantities.
		for (var i = 0; i < adjustments.Adjustments.Count; i++)
		{
			_commodityValue = adjustments.Adjustments[i].Quantity;

			if (_commodityValue > 0)
			{
				_commodityKey = adjustments.Adjustments[i].CommodityKey;
				_commodityDisplayName = GetCommodityDisplayName(_commodityKey, _commodityValue);
			}
		}

	}
	
	private string GetCommodityDisplayName(string commodityKey, int quantity)
	{
		// Quantities of 1 or less use the singular key. Larger ones use key+"Plural", with key+"s"
		// as the default text. The UnknownScratcher key maps to the Scratcher strings.
		if (commodityKey != "UnknownScratcher")
		{
			return quantity <= 1 ? LocalizationManager.GetString(commodityKey, commodityKey, "Display name for commodity " + commodityKey) : LocalizationManager.GetString(commodityKey + "Plural", commodityKey + "s", "Display name for commodity " + commodityKey + " if more than one are awarded");
		}

		return quantity <= 1 ? LocalizationManager.GetString("ScratcherWinDisplayName", "Scratcher", "Displayed as one of the rare rewards on a winning scratcher") : LocalizationManager.GetString("ScratcherWinDisplayNamePlural", "Scratchers", "Displayed as one of the rare rewards on a winning scratcher if more than one are awarded");
	}

	public string PrizeLabel
	{
		get
		{
			if (IsWinner)
			{
				// use commodity key to determine the commodity sprite.
				var sprite = CommodityStringHelper.GetSprite(_commodityKey, null, null);

				// The localized template is filled with the commodity sprite, the amount and the
				// display name built in GeneratePrizeData.
				return string.Format(LocalizationManager.GetString("ScratcherPrizeLabel", "YOU WON: {0} {1} {2}", "Prize label displayed on a used scratcher."), sprite, _commodityValue, _commodityDisplayName, GetCommodityDisplayName(_commodityKey, _commodityValue));
			}
			else
			{
				if (HasScratchers)
				{
					return LocalizationManager.GetString("NoScratchersPrize", "You have more Scratchers!", "Call to action displayed on a losing scratcher when you have more scratchers.");
				}

				return LocalizationManager.GetString("InitialNoScratchersPrize", "Finish games with friends to earn more!", "Prize text displayed when you have no scratchers and have not played one yet.");
			}
		}
	}

	public string CallToActionLabel
	{
		get
		{
			// The initial-load text wins over every other case. After that, ownership and then the
			// win state choose the line.
			if(_initialLoad)
			{
				return LocalizationManager.GetString("InitialNoScratchersCallToAction", "Get more to play more!", "Call to action displayed when you have no scratchers and have not played one yet.");
			}
			else if (HasScratchers)
			{
				if (IsWinner)
				{
					return LocalizationManager.GetString("HasScratcherWinCallToAction", "Press play again to WIN more!", "Call to action displayed on a winning scratcher when you have more scratchers.");
				}
				else
				{
					return LocalizationManager.GetString("HasScratcherLoseCallToAction", "Press play again for a new Scratcher!", "Call to action displayed on a losing scratcher when you have more scratchers.");
				}
			}
			else
			{
				return LocalizationManager.GetString("NoScratcherWinLoseCallToAction", "Press get more to try again!", "Call to action displayed on a losing or winning scratcher when you have more scratchers.");
			}
		}
	}

	public int ScratcherCount
	{
		get { return CommonServiceFactory.GetService<ScratchersManager>().NumScratchersOwned; }
	}

	#region Cell Values
	public int CellOneValue
	{
		get { return _cellValue[0]; }
	}

	public int CellTwoValue
	{
		get { return _cellValue[1]; }
	}

	public int CellThreeValue
	{
		get { return _cellValue[2]; }
	}

	public int CellFourValue
	{
		get { return _cellValue[3]; }
	}

	public int CellFiveValue
	{
		get { return _cellValue[4]; }
	}

	public int CellSixValue
	{
		get { return _cellValue[5]; }
	}
	#endregion
	#region Cell Commodities
	public string CellOneCommodity
	{
		get { return _cellCommodity[0]; }
	}

	public string CellTwoCommodity
	{
		get { return _cellCommodity[1]; }
	}

	public string CellThreeCommodity
	{
		get { return _cellCommodity[2]; }
	}

	public string CellFourCommodity
	{
		get { return _cellCommodity[3]; }
	}

	public string CellFiveCommodity
	{
		get { return _cellCommodity[4]; }
	}

	public string CellSixCommodity
	{
		get { return _cellCommodity[5]; }
	}
	#endregion
	#region TextColors
	public Color32 CellOneTextColor
	{
		// Winning cells are highlighted only after the whole card is revealed, so scratching does
		// not give away the prize position.
		get { return _cellWinner[0] && _scratcherRevealed ? _winningColor : _commonColor; }
	}

	public Color32 CellTwoTextColor
	{
		get { return _cellWinner[1] && _scratcherRevealed ? _winningColor : _commonColor; }
	}

	public Color32 CellThreeTextColor
	{
		get { return _cellWinner[2] && _scratcherRevealed ? _winningColor : _commonColor; }
	}

	public Color32 CellFourTextColor
	{
		get { return _cellWinner[3] && _scratcherRevealed ? _winningColor : _commonColor; }
	}

	public Color32 CellFiveTextColor
	{
		get { return _cellWinner[4] && _scratcherRevealed ? _winningColor : _commonColor; }
	}

	public Color32 CellSixTextColor
	{
		get { return _cellWinner[5] && _scratcherRevealed ? _winningColor : _commonColor; }
	}
	#endregion
	#region Cell Revealed
	public bool CellOneRevealed
	{
		get { return _cellRevealed[0]; }
	}

	public bool CellTwoRevealed
	{
		get { return _cellRevealed[1]; }
	}

	public bool CellThreeRevealed
	{
		get { return _cellRevealed[2]; }
	}

	public bool CellFourRevealed
	{
		get { return _cellRevealed[3]; }
	}

	public bool CellFiveRevealed
	{
		get { return _cellRevealed[4]; }
	}

	public bool CellSixRevealed
	{
		get { return _cellRevealed[5]; }
	}

	#endregion

	public void ScratcherRevealed()
	{
		// Requires all six cells. Any unrevealed cell keeps or resets the card to the unrevealed
		// state.
		if (CellOneRevealed && CellTwoRevealed && CellThreeRevealed && CellFourRevealed && CellFiveRevealed && CellSixRevealed)
		{
			_scratcherRevealed = true;
			ShowScratcherPopUp();
		}
		else
		{
			_scratcherRevealed = false;
		}
	}

	public void ShowScratcherPopUp()
	{
		_showPopUp = true;
		_popUpButtonLockout = true;
		RefreshScratcher();
		RefreshPopUp();

		// Redeeming is guarded by _canRedeemScratcher, so a popup opened again for the same card
		// neither redeems it a second time nor replays the win effect.
		if (_scratcherRevealed && _canRedeemScratcher)
		{
			if(IsWinner)
			{
				_showWinningScratcherParticleEffect = true;
				RaiseTrigger("WinningScratcherAudio");
				RaisePropertyChanged("ShowWinningScratcherParticleEffect", ShowWinningScratcherParticleEffect);
			}

			// The count is read before RedeemScratcher, so a value of 1 means the card just
			// revealed is the last one owned.
			if (CommonServiceFactory.GetService<ScratchersManager>().NumScratchersOwned == 1)
			{
				_isLastScratcher = true;
			}
			else
			{
				_isLastScratcher = false;
			}

			_canRedeemScratcher = false;
			CommonServiceFactory.GetService<ScratchersManager>().RedeemScratcher();
		}

		_enableParticles = false;
		RaisePropertyChanged("EnableParticles", EnableParticles);
		// Popup buttons stay locked until this coroutine ends, which blocks a tap that arrives
		// together with the final scratch.
		MojoApplication.StartApplicationCoroutine(UnlockPopUpButton());
	}

	private IEnumerator UnlockPopUpButton()
	{
		// Half a second of lockout, after which the button state is raised for the view.
		yield return new WaitForSeconds(0.5f);
		_popUpButtonLockout = false;
		RaisePropertyChanged("PopUpButtonLockout", PopUpButtonLockout);
	}

	public bool ShowWinningScratcherParticleEffect
	{
		get { return _showWinningScratcherParticleEffect; }
	}

	public bool PopUpButtonLockout
	{
		get { return _popUpButtonLockout; }
	}

	#endregion

	public void Dismiss()
	{
		var viewStack = CommonServiceFactory.GetService<RootViewStack>();
		// Pops the stack only when this view is on top, so calling it from any other state does
		// nothing.
		if (viewStack.Current == this)
		{
			CommonServiceFactory.GetService<RootViewStack>().Pop();
		}
	}

	public void HowToPlay()
	{
		// Blocks scratching and hides the popup while the card is flipped to its back.
		_canScratch = false;
		_enableParticles = false;
		_showPopUp = false;

		RaisePropertyChanged("ShowPopUp", ShowPopUp);
		RaisePropertyChanged("CanScratch", CanScratch);
		RaisePropertyChanged("EnableParticles", EnableParticles);
		RaiseTrigger("ScratcherFlipToBack");
	}

	public void BackToScratcher()
	{
		// Undoes HowToPlay. Scratching and particles come back as the card flips to the front.
		_canScratch = true;
		_enableParticles = true;

		RaisePropertyChanged("CanScratch", CanScratch);
		RaisePropertyChanged("EnableParticles", EnableParticles);

		RaiseTrigger("ScratcherFlipToFront");
	}

	public Sprite HowToPlayIcon
	{
		get{ return _howToPlayIcon;}
	}

	private void RefreshScratcher()
	{
		// Re-raises all 24 per-cell properties so the view rebinds revealed state, colours,
		// commodity names and values together.
		RaisePropertyChanged("CellOneRevealed", CellOneRevealed);
		RaisePropertyChanged("CellTwoRevealed", CellTwoRevealed);
		RaisePropertyChanged("CellThreeRevealed", CellThreeRevealed);
		RaisePropertyChanged("CellFourRevealed", CellFourRevealed);
		RaisePropertyChanged("CellFiveRevealed", CellFiveRevealed);
		RaisePropertyChanged("CellSixRevealed", CellSixRevealed);

		RaisePropertyChanged("CellOneTextColor", CellOneTextColor);
		RaisePropertyChanged("CellTwoTextColor", CellTwoTextColor);
		RaisePropertyChanged("CellThreeTextColor", CellThreeTextColor);
		RaisePropertyChanged("CellFourTextColor", CellFourTextColor);
		RaisePropertyChanged("CellFiveTextColor", CellFiveTextColor);
		RaisePropertyChanged("CellSixTextColor", CellSixTextColor);

		RaisePropertyChanged("CellOneCommodity", CellOneCommodity);
		RaisePropertyChanged("CellTwoCommodity", CellTwoCommodity);
		RaisePropertyChanged("CellThreeCommodity", CellThreeCommodity);
		RaisePropertyChanged("CellFourCommodity", CellFourCommodity);
		RaisePropertyChanged("CellFiveCommodity", CellFiveCommodity);
		RaisePropertyChanged("CellSixCommodity", CellSixCommodity);

		RaisePropertyChanged("CellOneValue", CellOneValue);
		RaisePropertyChanged("CellTwoValue", CellTwoValue);
		RaisePropertyChanged("CellThreeValue", CellThreeValue);
		RaisePropertyChanged("CellFourValue", CellFourValue);
		RaisePropertyChanged("CellFiveValue", CellFiveValue);
		RaisePropertyChanged("CellSixValue", CellSixValue);
	}

	private void RefreshPopUp()
	{
		// Re-raises the popup texts and flags together, since all of them depend on the reveal and
		// ownership state.
		RaisePropertyChanged("BannerTitle", BannerTitle);
		RaisePropertyChanged("PrizeLabel", PrizeLabel);
		RaisePropertyChanged("CallToActionLabel", CallToActionLabel);
		RaisePropertyChanged("ShowPopUp", ShowPopUp);
		RaisePropertyChanged("PopUpButtonLockout", PopUpButtonLockout);
	}

	private IEnumerator CaptureScratcherImage()
	{
		// ReadPixels must read the finished frame, so the capture waits for the end of the frame.
		yield return new WaitForEndOfFrame();

		Vector3[] corner = new Vector3[4];
		// GetWorldCorners fills bottom-left, top-left, top-right, bottom-right. Index 0 and index
		// 2 therefore give the opposite corners once converted to screen pixels.
		_scratcherArea.GetWorldCorners(corner);

		for (var i = 0; i < corner.Length; i++)
		{
			corner[i] = RectTransformUtility.WorldToScreenPoint(_mainCamera, corner[i]);
		}

		// Frees the texture from the previous capture before replacing it.
		Destroy(_usedScratcherTexture);
		// The edges are rounded inward. Example: x from 10.3 to 210.8 gives ceil 11 and floor 210,
		// so the width is 199 pixels.
		_usedScratcherTexture = new Texture2D((int)(Mathf.Floor(corner[2].x) - Mathf.Ceil(corner[0].x)), (int)(Mathf.Floor(corner[2].y) - Mathf.Ceil(corner[0].y)));
		Rect rect = new Rect(Mathf.Ceil(corner[0].x), corner[0].y, Mathf.Floor(corner[2].x) - Mathf.Ceil(corner[0].x), Mathf.Floor(corner[2].y) - Mathf.Ceil(corner[0].y));

		_usedScratcherTexture.ReadPixels(rect, 0, 0);
		_usedScratcherTexture.Apply();

		_enableParticles = false;

		RaisePropertyChanged("EnableParticles", EnableParticles);
		RaisePropertyChanged("UsedScratcher", UsedScratcher);

		_showUsedScratcherImage = true;
		RaisePropertyChanged("ShowUsedScratcherImage", ShowUsedScratcherImage);

		// Shows the captured image for half a second before the live card underneath is
		// regenerated.
		yield return new WaitForSeconds(0.5f);

		// Scratching stays off after the reset until ScratcherFlipComplete turns it back on.
		ResetScratcher();

		_canScratch = false;
		RaisePropertyChanged("CanScratch", CanScratch);

		var usedScratcher = CommonServiceFactory.GetService<UsedScratcherViewModel>();
		// The used-scratcher view animates the captured image away. _isFlipping keeps the blocker
		// visible while it runs.
		usedScratcher.FlipScratcher();
		_isFlipping = true;
		RaisePropertyChanged("ShowScratchBlocker", ShowScratchBlocker);
	}

	public Texture2D UsedScratcher
	{
		get{ return _usedScratcherTexture; }
	}

	public void PlayAnotherScratcher()
	{
		// Taps during the popup lockout are ignored. Otherwise the popup closes and the capture
		// sequence starts.
		if(_popUpButtonLockout)
		{
			return;
		}

		_showPopUp = false;
		RaisePropertyChanged("ShowPopUp", ShowPopUp);
		StartCoroutine(CaptureScratcherImage());
	}

	public void GetMoreScratchers()
	{
		if(_popUpButtonLockout)
		{
			return;
		}

		Dismiss();

		// The view is dismissed in every case. The storefront opens only when the DiceUXV5 feature
		// is absent and a storefront view is available.
		if (!Singleton<FeatureService>.Instance.HasFeature("DiceUXV5"))
		{
			var storefrontView = CommonServiceFactory.GetService<Views>().StorefrontView;
			if (storefrontView != null)
			{
				storefrontView.Show("ScratchersStore");
			}
		}
	}

	public bool TransitionComplete
	{
		// False from HandleSegueBegin until HandleSegueComplete.
		get{ return !_segueInProgress;}
	}
}
