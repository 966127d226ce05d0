/*
 * View model behind the end-of-game overlay: it reads the status, winner and resigner of the held
 * game and turns them into the outcome text plus won, lost and tied flags for binding. A hardware
 * back press or a direct call to Dismiss plays the exit transition. CanDismiss gates dismissal:
 * Dismiss clears it and OnEnable sets it again.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;

namespace Dice.Client{
	/// <summary>
	/// ViewModal for the end of game overlay.
	/// </summary>
	public class GameConsequenceViewModel : RentaFen.ViewModel{

		protected Dice.Client.Modules.Game.Game _game;

		private bool _canDismiss;

		public GameConsequenceViewModel(){
		}

		protected override void Start(){
			base.Start ();
			// Registered once in Start, so it outlives hiding; the isActiveAndEnabled and
			// CanDismiss checks keep a back press from dismissing a hidden overlay or one already
			// dismissing.
			DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>( (evt) => {						
				if(isActiveAndEnabled && CanDismiss){
					Dismiss();	
				}				
			});
		}
		
		protected override void OnEnable(){
			base.OnEnable ();
			// Re-arms dismissal each time the overlay is shown again after Dismiss cleared it.
			CanDismiss = true;
			// The outcome properties have no setters, so this nameless change is their only notice
			// in this class.
			RaisePropertyChanged (null, null);
		}

		public bool CanDismiss{
			get{
				return _canDismiss;
			}
			set{
				_canDismiss = value;
				RaisePropertyChanged("CanDismiss", CanDismiss);
			}
		}

		public string GameOutcomeText{
			get{
				string str = null;
				if(_game != null){
					if(_game.Status == GameStatus.GAME_OVER){
						int? winningPlayerId = _game.WinningPlayerId;
						// The null check stops a missing winner from matching the device player,
						// so a null winner falls to the opponent text.
						if(winningPlayerId == _game.DevicePlayer.UserId && winningPlayerId != null){
							str = string.Format(LocalizationManager.GetString("EndOfGameOverlayYouWon", "YOU WON!", "Displayed on the end of game overlay"), _game.DevicePlayer.Name);
						}else{
							str = string.Format(LocalizationManager.GetString("EndOfGameOverlayNameWon", "{0} WON!", "Displayed on the end of game overlay"), _game.OpponentPlayer.Name);
						}
					}else if(_game.Status == GameStatus.TIED_GAME){
						str = LocalizationManager.GetString("EndOfGameOverlayTied", "YOU TIED", "Shown to the user then they the same points as their opponent in a finished game");
					}else if(_game.Status == GameStatus.RESIGNED_GAME){
						int? resigningPlayerId = _game.ResigningPlayerId;
						// The device player resigning means the opponent is shown as winner, and
						// any other resigner means the device player won.
						if(resigningPlayerId == _game.DevicePlayer.UserId && resigningPlayerId != null){
							str = string.Format(LocalizationManager.GetString("EndOfGameOverlayNameWon", "{0} WON!", "Displayed on the end of game overlay"), _game.OpponentPlayer.Name);
						}else{
							str = string.Format(LocalizationManager.GetString("EndOfGameOverlayYouWon", "YOU WON!", "Displayed on the end of game overlay"), _game.DevicePlayer.Name);
						}
					}else if(_game.Status == GameStatus.DECLINED){
						if(_game.CurrentPlayerId != _game.DevicePlayer.UserId){
							str = LocalizationManager.GetString("EndOfGameOverlayDeclined2", "YOU DECLINED", "Shown to the user after they have rejected an invited game");
						}else{
							str = LocalizationManager.GetString("EndOfGameOverlayWereDeclinedv3", "~ DECLINED", "Shown to the user after they have been rejected from an invited game").LeanFormat(_game.OpponentPlayer.Name);
						}
					}
					// Statuses with no branch, such as EXPIRED, leave the text null, and it is
					// returned as null after logging.
					if(str == null){
						Debug.Log("Unknown game outcome status = " + _game.Status + " WinningPlayerId = " + _game.WinningPlayerId );
					}
				}
				return str;
			}
		}

		public bool DevicePlayerWonGame{
			get{
				if(_game != null){
					if(_game.Status == GameStatus.RESIGNED_GAME){
						int? resigningPlayerId = _game.ResigningPlayerId;
						// Example: the opponent resigns, so true. If the device player resigned,
						// this falls through, the GAME_OVER test fails, and the result is false.
						if(resigningPlayerId != _game.DevicePlayer.UserId || resigningPlayerId == null){
							return true;
						}
					}
					if(_game.Status == GameStatus.GAME_OVER){
						int? winningPlayerId = _game.WinningPlayerId;
						return winningPlayerId == _game.DevicePlayer.UserId && winningPlayerId != null;
					}
					return false;
				}else{
					return false;
				}
			}
		}
		
		public bool DevicePlayerLostGame{
			get{
				if(_game != null){
					if(_game.Status == GameStatus.RESIGNED_GAME){
						int? resigningPlayerId = _game.ResigningPlayerId;
						if(resigningPlayerId == _game.DevicePlayer.UserId && resigningPlayerId != null){
							return true;
						}
					}
					if(_game.Status == GameStatus.GAME_OVER){
						int? winningPlayerId = _game.WinningPlayerId;
						// A GAME_OVER with a null winner counts as a loss.
						if(winningPlayerId != _game.DevicePlayer.UserId || winningPlayerId == null){
							return true;
						}
					}
					// Expired games count as losses, while tied and declined games are neither won
					// nor lost.
					return (_game.Status == GameStatus.EXPIRED);
				}else{
					return false;
				}
			}
		}

		public bool IsTiedGame{
			get{
				return(_game != null && _game.Status == GameStatus.TIED_GAME);
			}
		}

		#region Interaction
		public void Dismiss(){
			// Clearing CanDismiss after starting the exit stops repeat back presses from calling
			// this again until OnEnable.
			TransitionOut(false);
			CanDismiss = false;
		}	

		#endregion
	}

}
