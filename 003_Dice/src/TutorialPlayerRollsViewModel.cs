/*
 * Extends the player rolls view model with three tutorial flags: a forced popup, a tutorial
 * message and a roll popup. Each flag is raised as a bindable property and has its own enable,
 * disable and set methods. Forcing the popup on reactivates an inactive object and starts its
 * transition. TransitionPopupOut transitions out only while forcing is on. The deferred coroutine
 * transitions out after a delay unless forcing is still on.
 */
using UnityEngine;
using System.Collections;
using RentaFen;
using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client;

public class TutorialPlayerRollsViewModel : PlayerRollsViewModel
{
    protected bool _displayTutorialMessage = false;
    protected bool _displayRollPopup = false;
	protected bool _forceEnabled = false;

	[SerializeField]
	protected float _delayToHideSeconds = 4f;

    public TutorialPlayerRollsViewModel()
    {

    }

    public void SetForceDisplayPopupEnabled()
    {
        ForcePopupEnabled = true;
    }

    public void SetForceDisplayPopupDisabled()
    {
        ForcePopupEnabled = false;
    }

    public void SetForceDisplayPopup(bool isEnabled)
    {
        ForcePopupEnabled = isEnabled;
    }

    public void SetDisplayTutorialMessageEnabled()
    {
        DisplayTutorialMessage = true;
    }

    public void SetDisplayTutorialMessageDisabled()
    {
        DisplayTutorialMessage = false;
    }

    public void SetDisplayTutorialMessage(bool isEnabled)
    {
        DisplayTutorialMessage = isEnabled;
    }

    public void SetDisplayRollPopupEnabled()
    {
        DisplayRollPopup = true;
    }

    public void SetDisplayRollPopupDisabled()
    {
        DisplayRollPopup = false;
    }

    public void SetDisplayRollPopup(bool isEnabled)
    {
        DisplayRollPopup = isEnabled;
    }

    public void TransitionPopupOut()
    {
        if (ForcePopupEnabled)
        {
            // The flag is cleared before TransitionOut runs. A pending
            // TransitionOutDeferredIfNotForced will therefore also call TransitionOut when its
            // delay ends.
            ForcePopupEnabled = false;

            TransitionOut();
        }
    }

    public bool ForcePopupEnabled
    {
        get { return _forceEnabled; }
        set
        {
            _forceEnabled = value;
            RaisePropertyChanged("ForcePopupEnabled", ForcePopupEnabled);

            // Only turning forcing on for an inactive object reactivates it and starts Transition.
            // Turning forcing off does not hide anything here.
            if (!gameObject.activeSelf && _forceEnabled)
            {
                gameObject.SetActive(true);
                Transition();
            }
        }
    }

    public bool DisplayTutorialMessage
    {
        get { return _displayTutorialMessage; }
        protected set { _displayTutorialMessage = value; RaisePropertyChanged("DisplayTutorialMessage", DisplayTutorialMessage); }
    }

    public bool DisplayRollPopup
    {
        get { return _displayRollPopup; }
        protected set { _displayRollPopup = value; RaisePropertyChanged("DisplayRollPopup", DisplayRollPopup); }
    }

	protected IEnumerator TransitionOutDeferredIfNotForced()
	{
		// With the default of 4 seconds, forcing turned on at any point during the wait cancels
		// this transition out.
		yield return new WaitForSeconds(_delayToHideSeconds);

		if (!ForcePopupEnabled)
		{
			TransitionOut();
		}
	}
}
