/*
 * Plays the roll popup's animator states by name. When a transition clip named from the current
 * and target state is listed, that clip plays instead of the state. A transition sets
 * _inTransition for half a second on an application-wide coroutine, during which a repeated
 * request for the same state does not restart it.
 */
using System.Collections;
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

// ReSharper disable once CheckNamespace
public class RollPlayAnimationViewModel : ViewModel
{
	[SerializeField]
	private Animator _rollPlayPopupAnimator;
	
	[SerializeField]
	private List<string> _possibleStates;
	
	private string _currentState = "RollFull";
	
	private bool _inTransition;

	public string GetMoreLabel {
		get { return string.Format(LocalizationManager.GetString("GetMore"), CommodityStringHelper.GetSprite("BonusRoll")); }
	}

	public void SetState(string state, bool useTransition = true) {
		if (_rollPlayPopupAnimator != null) {
			// Example: going from RollFull to X plays "RollFullToX" only if it is listed,
			// useTransition is true and X differs from RollFull.
			if (_possibleStates.Contains(_currentState + "To" + state) && useTransition && _currentState != state) {
				_rollPlayPopupAnimator.Play(_currentState + "To" + state);
				_inTransition = true;
                MojoApplication.StartApplicationCoroutine(DelayForTransition());
			} else if (!_inTransition || _currentState != state) {
				_rollPlayPopupAnimator.Play(state);
			}
			_currentState = state;
		}
	}

	private IEnumerator DelayForTransition() {
		yield return new WaitForSeconds(0.5f);
		_inTransition = false;
	}

    public string CurrentState {
        get { return _currentState; }
    }
}
