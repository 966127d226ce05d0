/*
 * Shows the arenas onboarding dialog. Each enable waits for the onboarding manager and asks it to
 * prompt on the first open. When the manager reports OnboardingArenaFirstOpen, the overlay flag
 * turns on and the popup appears. DismissOnboardingArenas clears the overlay and marks arenas as
 * visited.
 */
using RentaFen;
using System.Collections;
using TorneVik.Client.Services;
using Dice.Client;
using TorneVik.Common;
using Dice.Client.Analytics;
using UnityEngine;

public class ArenasViewModel : ViewModel 
{
	[SerializeField]
	private OnboardingDialogViewModel _onboardingArenasView;

	private OnboardingManager _onboardingManager;
	private bool _showOnboardOverlay;

	public ArenasViewModel ()
	{}
		
	protected override void Start () {
		base.Start ();
		if(_onboardingArenasView != null){
			_onboardingArenasView.Deactivate();
		}

		_onboardingManager = CommonServiceFactory.GetService<OnboardingManager> ();

		_onboardingManager.OnPropertyChanged += (propertyName) => 
		{
			if(_onboardingManager != null 
				&& propertyName == OnboardingManager.OnboardingArenaFirstOpen)
			{				
				_showOnboardOverlay = true;
				RaisePropertyChanged("OnboardingOverlayActive", OnboardingOverlayActive);
				_onboardingArenasView.DisplayArenasPopup();
				_onboardingArenasView.EnableDialogPopup(true);
			}
		};
	}
		
	protected override void OnEnable () 
	{
		base.OnEnable ();
		StartCoroutine (ShowOnboardingPromptIfNecessary());
	}

	private IEnumerator ShowOnboardingPromptIfNecessary()
	{
		//wait until onboarding manager is initialized
		yield return new WaitWhile(() => _onboardingManager == null);

		//checks whether to show the prompt
		_onboardingManager.ShowArenasPromptIfFirstOpen();
	}

	public void DismissOnboardingArenas()
	{
		_showOnboardOverlay = false;
		if(_onboardingManager != null){
			_onboardingManager.ArenasVisited = true;
		}
		RaisePropertyChanged("OnboardingOverlayActive", OnboardingOverlayActive);
	}

	public bool OnboardingOverlayActive {
		get { return _showOnboardOverlay; }	
	}
}
