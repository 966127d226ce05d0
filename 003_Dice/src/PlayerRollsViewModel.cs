/*
 * Drives the die sprites for one side of a game, either the device player or the opponent, as
 * chosen by the serialized _isDevicePlayer flag. PlayerRolled is the entry point. It ignores
 * events for the other side, and for opponent rolls it drops repeated turns and rolls from a game
 * other than the visible board. It then stores the skin and die values, refreshes bindings at once
 * or after a delay, and fires a Roll trigger for each unheld die. Held dice arrive through
 * PlayerHeldDiceChangedEvent for the device player only. The lucky dice buff flag follows the
 * challenge manager through a domain event, a property-changed subscription and OnEnable.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

// ReSharper disable once CheckNamespace
public class PlayerRollsViewModel : ViewModel 
{
	/// <summary>
	/// True means this view shows the device player's dice and listens for hold changes; false
	/// means it shows the opponent's.
	/// </summary>
	[SerializeField]
	protected bool _isDevicePlayer;
	
	/// <summary>
	/// Outside the tutorial, Awake hides the view, and PlayerRolled calls Transition on the first
	/// roll that finds it inactive.
	/// </summary>
	[SerializeField]
	protected bool _activateOnRolled;

	/// <summary>
	/// Delay before bindings refresh on a later roll; zero refreshes them immediately.
	/// </summary>
	[SerializeField]
	protected float _rerollDelaySeconds;
	
	[SerializeField]
	protected bool _isTutorial;

	/// <summary>
	/// Die values by position, replaced wholesale by each event's Rolls array, so its length
	/// follows the event.
	/// </summary>
	protected int[] _rolls = new int[5];
	
	/// <summary>
	/// Hold flags by position, replaced by the array from PlayerHeldDiceChangedEvent; unheld dice
	/// get the plain texture and a Roll trigger.
	/// </summary>
	protected bool[] _diceHeld = new bool[5];

	protected DieSkinHolder _dieSkin;
	
	/// <summary>
	/// Seconds after an opponent roll before RollComplete runs.
	/// </summary>
	protected float _opponentRollDuration = 4f;

	/// <summary>
	/// Set in OnEnable and cleared after the first handled roll, so the first roll after enabling
	/// refreshes without delay.
	/// </summary>
	protected bool _isFirstRoll;

	protected bool _isRolling;

	/// <summary>
	/// Last handled event, used to detect a repeated opponent turn and to re-check the game on
	/// enable.
	/// </summary>
	protected PlayerRolledEvent _prevEvent;
	
	protected bool _hasLuckyDiceBuff;

	/// <summary>
	/// True when the latest opponent event has the same opponent TurnCount as the previous one.
	/// </summary>
	private bool _isSameTurn;

	private void Awake() {

		if(_isDevicePlayer) {

			DomainEvents.RegisterDomainEventHandler<PlayerHeldDiceChangedEvent>(
				evt => {

					// Only events whose tutorial flag matches this view apply, so tutorial and
					// live views keep separate hold state.
					if(evt.isTutorial == _isTutorial) {

						_diceHeld = evt.DiceHeld;

						// A null property name refreshes every binding, including all die
						// textures.
						this.RaisePropertyChanged(null);

					}
					
				});

		}

		if(_activateOnRolled && !_isTutorial) {

			gameObject.SetActive(false);

		}

		if(_isDevicePlayer && !_isTutorial) {

			DomainEvents.RegisterDomainEventHandler<LuckyDiceBuffsChangedEvent>(
				(evt) => {
					// False when no manager is registered; otherwise the manager's current buff
					// state.
					this.IsLuckyDiceBuffActive = 
						CommonServiceFactory.ServiceExists<LuckyDiceChallengeManager>()
						&& CommonServiceFactory.GetService<LuckyDiceChallengeManager>().IsLuckyDiceBuffActive;
				});
		}
		
	}

	protected override void Start() {

		base.Start();

		if(_isDevicePlayer && !_isTutorial) {

			// The subscription waits until the manager service exists, since it may not be
			// registered at Start.
			ServiceUtility.WaitForService<LuckyDiceChallengeManager>(
				(LuckyDiceChallengeManager mgr) => {
					CommonServiceFactory.GetService<LuckyDiceChallengeManager>().OnPropertyChanged += (propertyName) => {
						// Only the buff property is mirrored; other manager changes are ignored.
						if(propertyName == "IsLuckyDiceBuffActive") {
							IsLuckyDiceBuffActive = CommonServiceFactory.GetService<LuckyDiceChallengeManager>().IsLuckyDiceBuffActive;
						}
					};
					// The subscription only catches later changes, so the current value is copied
					// here.
					IsLuckyDiceBuffActive = CommonServiceFactory.GetService<LuckyDiceChallengeManager>().IsLuckyDiceBuffActive;				                            
				});
			
		}
	}

	/// <summary>
	/// Picks the board service that matches the event's game type: DMS, tournament or fast play,
	/// lucky dice, tutorial, then PVP. If that board is active and holds a game with a different
	/// GameId while this view is active, the view hides itself and the method returns true. The
	/// tutorial branch is chosen by this view's flag, not by the event.
	/// </summary>
	private bool CheckIsDifferentGame(PlayerRolledEvent evt) 
	{
		if(evt.Game.IsDms) {
			DMSGameBoardViewModel dmsGameboard =
					CommonServiceFactory.GetService<DMSGameBoardViewModel>();
			if (dmsGameboard != null 
			    && dmsGameboard.Game != null 
			    && dmsGameboard.gameObject.activeInHierarchy 
			    && dmsGameboard.Game.GameId != evt.Game.GameId
			    && this.gameObject.activeInHierarchy) {
				this.gameObject.SetActive(false);
				return true;
			} 
		} else if(evt.Game.IsTournament || evt.Game.IsFastPlay) {
			TournamentGameBoardViewModel tournamentGameBoard =
			        CommonServiceFactory.GetService<TournamentGameBoardViewModel>();
			if(tournamentGameBoard != null 
			   && tournamentGameBoard.Game != null 
			   && tournamentGameBoard.gameObject.activeInHierarchy 
			   && tournamentGameBoard.Game.GameId != evt.Game.GameId
			   && this.gameObject.activeInHierarchy) {
				this.gameObject.SetActive(false);
				return true;
			} 
		} else if(evt.Game.IsLuckyDice) {
			LuckyDiceGameBoardViewModel luckyDiceGameBoard =
			        CommonServiceFactory.GetService<LuckyDiceGameBoardViewModel>();
			if(luckyDiceGameBoard != null 
			   && luckyDiceGameBoard.Game != null 
			   && luckyDiceGameBoard.gameObject.activeInHierarchy 
			   && luckyDiceGameBoard.Game.GameId != evt.Game.GameId
			   && this.gameObject.activeInHierarchy) {
				this.gameObject.SetActive(false);
				return true;
			} 
		} else if(_isTutorial) {

			TutorialGameboardViewModel tutorialGameboard =
					CommonServiceFactory.GetService<TutorialGameboardViewModel>();
			if(tutorialGameboard != null 
			   && tutorialGameboard.Game != null 
			   && tutorialGameboard.gameObject.activeInHierarchy 
			   && tutorialGameboard.Game.GameId != evt.Game.GameId
			   && this.gameObject.activeInHierarchy) {
				this.gameObject.SetActive(false);
				return true;
			} 
			
		} else if(CommonServiceFactory.ServiceExists<PVPGameBoardViewModel>()) {

			PVPGameBoardViewModel pvpGameboard =
					CommonServiceFactory.GetService<PVPGameBoardViewModel>();
			// This branch checks ServiceExists before the lookup, so the board itself needs no
			// null check.
			if (pvpGameboard.Game != null 
			    && pvpGameboard.gameObject.activeInHierarchy 
			    && pvpGameboard.Game.GameId != evt.Game.GameId
			    && this.gameObject.activeInHierarchy) {
				this.gameObject.SetActive(false);
				return true;
			} 
			
		}
		return false;
	}

	public void PlayerRolled(PlayerRolledEvent evt) {
		if (_isDevicePlayer == evt.IsDevicePlayer) {
			if (!_isDevicePlayer) {

				// Example: an opponent event with TurnCount 3 that follows one with TurnCount 3
				// counts as the same turn.
				this._isSameTurn = _prevEvent != null && _prevEvent.Game.OpponentPlayer.State.TurnCount == evt.Game.OpponentPlayer.State.TurnCount;

				if(!_isTutorial) {

					// Opponent rolls outside the tutorial are dropped while a roll is running,
					// when they belong to another game (which also hides the view), or when they
					// repeat the previous turn.
					if(_isRolling || CheckIsDifferentGame(evt) || _isSameTurn) {
						return;
					}

				}

				// The opponent's buff comes from the event's game; the device player's buff comes
				// from the manager.
				this.IsLuckyDiceBuffActive = evt.Game.OpponentHasActiveBuffs;
			} else {
				this.IsLuckyDiceBuffActive = 
					CommonServiceFactory.ServiceExists<LuckyDiceChallengeManager>()
					&& CommonServiceFactory.GetService<LuckyDiceChallengeManager>().IsLuckyDiceBuffActive;
			}
			
			_dieSkin = evt.DieSkin;
			_rolls = evt.Rolls;
	
			// A coroutine can't run on an inactive object, so inactive views, the first roll after
			// enabling and a zero delay all refresh immediately.
			if(_isFirstRoll || !gameObject.activeInHierarchy || _rerollDelaySeconds == 0) {
				RaisePropertyChanged(null);
			} else {
				StartCoroutine(RaiseAllPropertiesChangedDeferred());
			}
			
			if (_activateOnRolled && !gameObject.activeSelf) {
				Transition();
			}
			
			if(!_isDevicePlayer) {
				// Invoke looks the method up by name, so renaming RollComplete breaks this call
				// without a compile error.
				Invoke("RollComplete", _opponentRollDuration);
			}

			if(!evt.SkipAnimation) {
				// Example: holds [true,false,true,false,false] fire Roll1, Roll3 and Roll4. The
				// invariant culture keeps the digits in trigger names fixed.
				for (var i = 0; i < _diceHeld.Length; i++) {
					if (!_diceHeld[i]) {
						RaiseTrigger("Roll" + i.ToString(System.Globalization.CultureInfo.InvariantCulture));
					}
				}
			}
			
			_isFirstRoll = false;
			_prevEvent = evt;
		}
		
	}

	protected override void OnEnable() {
		base.OnEnable();
		if (_prevEvent != null && !_prevEvent.IsDevicePlayer) {
			// Re-checks a stored opponent roll, so a view re-enabled over a different game hides
			// again.
			CheckIsDifferentGame(_prevEvent);
		}
		this._isFirstRoll = true;
		this._isRolling = false;
		if(_isDevicePlayer && !_isTutorial) {
			this.IsLuckyDiceBuffActive = CommonServiceFactory.ServiceExists<LuckyDiceChallengeManager>()
				&& CommonServiceFactory.GetService<LuckyDiceChallengeManager>().IsLuckyDiceBuffActive;
		}
	}

	/// <summary>
	/// Held dice use the skin's held texture and others the normal one; the result stays null until
	/// a skin has arrived.
	/// </summary>
	public Sprite DieTexture1 {
		get {
			Sprite result = null;
			if(_diceHeld != null && _dieSkin != null) {
				result = _diceHeld[0] ? _dieSkin.GetHeldDieTexture(_rolls[0]) : _dieSkin.GetDieTexture(_rolls[0]);
			}
			return result;
		}
	}
	
	public Sprite DieTexture2 {
		get {
			Sprite result = null;
			if(_diceHeld != null && _dieSkin != null) {
				result = _diceHeld[1] ? _dieSkin.GetHeldDieTexture(_rolls[1]) : _dieSkin.GetDieTexture(_rolls[1]);
			}
			return result;
		}
	}
	
	public Sprite DieTexture3 {
		get {
			Sprite result = null;
			if(_diceHeld != null && _dieSkin != null) {
				result = _diceHeld[2] ? _dieSkin.GetHeldDieTexture(_rolls[2]) : _dieSkin.GetDieTexture(_rolls[2]);
			}
			return result;
		}
	}
	
	public Sprite DieTexture4 {
		get {
			Sprite result = null;
			if(_diceHeld != null && _dieSkin != null) {
				result = _diceHeld[3] ? _dieSkin.GetHeldDieTexture(_rolls[3]) : _dieSkin.GetDieTexture(_rolls[3]);
			}
			return result;
		}
	}
	
	public Sprite DieTexture5 {
		get {
			Sprite result = null;
			if(_diceHeld != null && _dieSkin != null) {
				result = _diceHeld[4] ? _dieSkin.GetHeldDieTexture(_rolls[4]) : _dieSkin.GetDieTexture(_rolls[4]);
			}
			return result;
		}
	}
	
	public Sprite DieTexture6 {
		get {
			Sprite result = null;
			if(_diceHeld != null && _dieSkin != null) {
				// The length checks make a sixth die optional, so five-dice games get null here.
				if(_diceHeld.Length > 5 && _rolls.Length > 5) {
					result = _diceHeld[5] ? _dieSkin.GetHeldDieTexture(_rolls[5]) : _dieSkin.GetDieTexture(_rolls[5]);
				}
			}
			return result;
		}
	}
	
	public bool IsSameTurn {
		get { return _isSameTurn; }
	}

	/// <summary>
	/// Waits the reroll delay, then refreshes every binding.
	/// </summary>
	protected virtual System.Collections.IEnumerator RaiseAllPropertiesChangedDeferred() {
		yield return new WaitForSeconds(_rerollDelaySeconds); 
		RaisePropertyChanged(null); 
	}

	/// <summary>
	/// Clears the rolling flag, asks the manager to recompute the buff if one is registered, and
	/// plays the idle trigger.
	/// </summary>
	protected virtual void RollComplete() {
		_isRolling = false;

		if(CommonServiceFactory.ServiceExists<LuckyDiceChallengeManager>()) {
			CommonServiceFactory.GetService<LuckyDiceChallengeManager>().UpdateLuckyDiceBuffActive();
		}

		RaiseTrigger("XpIdleAnim");
	}

	public bool IsLuckyDiceBuffActive {
		get { return _hasLuckyDiceBuff; }
		// The setter raises the change even when the value is unchanged.
		set {
			_hasLuckyDiceBuff = value;
			RaisePropertyChanged("IsLuckyDiceBuffActive", this.IsLuckyDiceBuffActive);
		}
	}


}
