/*
 * Drives an onboarding dialog through bound, mostly computed properties. Each Display method
 * stores either an onboarding step or a special prompt, sets the show flag and calls
 * RaiseAllPropertiesChanged. The view then re-reads DialogText, DialogBackgroundColor and the
 * flags together. Most of them first fetch OnboardingManager through Initialize. A special prompt
 * other than None takes priority over the step for both text and background. Only Initialize's
 * first run and DisplayTutorialPopup set it again, so step-based calls keep showing a prompt set
 * earlier. TapNext hands advancement back to the manager.
 */
using UnityEngine;
using RentaFen;

using Dice.Client;
using Dice.Client.Modules.Localization;


using TorneVik.Common;
using TorneVik.Client.Services;



public class OnboardingDialogViewModel : ViewModel
{
	private OnboardingManager _onboardingManager;
	
	/// <summary>
	/// Read by the view through ShowDialog; every Display method sets it and only Deactivate clears
	/// it.
	/// </summary>
	private bool _showDialog;
	
	/// <summary>
	/// Set true on Initialize's first run and by DisplayTutorialPopup; otherwise only
	/// EnableDialogPopup changes it.
	/// </summary>
	private bool _dialogPopupActive;
	
	/// <summary>
	/// Used by DialogText only while _specialPrompt is None.
	/// </summary>
	private OnboardingManager.OnboardingStep _step;
	
	public enum OnboardingDialogType
	{
		Default,
		ButtonBelow,
		BottomLeft
	};
	
	private OnboardingDialogType _dialogType;
	/// <summary>
	/// The setter raises the two derived flags but not DialogType itself; BottomLeft makes both
	/// flags false.
	/// </summary>
	public OnboardingDialogType DialogType
	{
		get{ return _dialogType; }
		set 
		{
			_dialogType = value; 
			RaisePropertyChanged("UseDefaultDialog", UseDefaultDialog);
			RaisePropertyChanged("UseButtonBelowDialog", UseButtonBelowDialog);
		}
	}
	
	public bool UseDefaultDialog
	{
		get{ return DialogType == OnboardingDialogType.Default; }
	}
	
	public bool UseButtonBelowDialog
	{
		get{ return DialogType == OnboardingDialogType.ButtonBelow; }
	}
	
	public enum OnboardingSpecialPrompt
	{
		None,
		Goals,
		Arena,
		TutorialNorsavanRollDice,
		TutorialNorsavanOnARoll
	};
	
	/// <summary>
	/// When not None, it overrides _step in DialogText and makes DialogBackgroundColor clear.
	/// </summary>
	private OnboardingSpecialPrompt _specialPrompt;
	
	public OnboardingDialogViewModel()
	{
		
	}
	
	/// <summary>
	/// The defaults are applied only while the manager is null. If the service lookup returns null,
	/// the next Display call resets them again.
	/// </summary>
	protected void Initialize()
	{
		if(_onboardingManager == null)
		{
			_onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();
			_dialogPopupActive = true;
			_dialogType = OnboardingDialogType.Default;
			_specialPrompt = OnboardingSpecialPrompt.None;
		}
	}
	
	public void DisplayOnboardingPopup(OnboardingManager.OnboardingStep onboardingStep)
	{
		if(_onboardingManager == null)
		{
			Initialize();
		}
		
		// The step changes, but any special prompt set earlier is left in place and still decides
		// the text.
		_step = onboardingStep;
		_showDialog = true;
		
		// DialogText and DialogBackgroundColor are computed, so raising every property is how the
		// view picks up the new step.
		RaiseAllPropertiesChanged();
	}
	
	public void DisplayNextOnboardingPopup()
	{
		if(_onboardingManager == null)
		{
			Initialize();
		}
		
		// The step comes from the manager rather than from the caller.
		_step = _onboardingManager.CurrentOnboardingStep;
		_showDialog = true;
		
		RaiseAllPropertiesChanged();
	}
	
	public void DisplayGoalsPopup()
	{
		if(_onboardingManager == null)
		{
			Initialize();
		}
		
		_specialPrompt = OnboardingSpecialPrompt.Goals;
		_showDialog = true;
		
		RaiseAllPropertiesChanged();
	}
	
	public void DisplayArenasPopup()
	{
		if(_onboardingManager == null)
		{
			Initialize();
		}

		_specialPrompt = OnboardingSpecialPrompt.Arena;
		_showDialog = true;
		
		RaiseAllPropertiesChanged();
	}
	
	/// <summary>
	/// No Initialize call here, so the manager may stay null. Passing None then shows the step text
	/// on a white background, since the manager color is unavailable.
	/// </summary>
	public void DisplayTutorialPopup(OnboardingSpecialPrompt promptType)
	{
		_specialPrompt = promptType;
		_showDialog = true;
		_dialogPopupActive = true;
		// The backing field is set directly, so the UseDefaultDialog and UseButtonBelowDialog
		// notifications come from RaiseAllPropertiesChanged below.
		_dialogType = OnboardingDialogType.Default;
		
		
		RaiseAllPropertiesChanged();
	}
	
	/// <summary>
	/// Does nothing until some Display method that runs Initialize has fetched the manager.
	/// </summary>
	public void TapNext()
	{
		if(_onboardingManager != null)
		{
			_onboardingManager.TapNextInDialog();
		}
	}
	
	public bool ShowDialog
	{ 
		get
		{ 
			return _showDialog; 
		} 
	}
	
	/// <summary>
	/// Only ShowDialog is raised; the text and colors keep their last values for the next display.
	/// </summary>
	public void Deactivate()
	{
		_showDialog = false;
		RaisePropertyChanged("ShowDialog", ShowDialog);
	}
	
	public void EnableDialogPopup(bool enable)
	{
		_dialogPopupActive = enable;
		
		RaisePropertyChanged("DialogPopupActive", DialogPopupActive);
	}
	
	public string DialogText
	{
		get
		{
			return PopupMessageByOnboardingStep(_step);
		}
	}
	
	public bool DialogPopupActive
	{
		get { return _dialogPopupActive; }
	}
	
	/// <summary>
	/// Clear for any special prompt, otherwise the manager's color, and white when no manager has
	/// been fetched.
	/// </summary>
	public Color DialogBackgroundColor
	{
		get
		{
			Color retColor = Color.white;
			
			if(_specialPrompt != OnboardingSpecialPrompt.None){
				retColor = Color.clear;
				return retColor;
			}
			
			if (_onboardingManager != null)
			{
				retColor = _onboardingManager.DialogBackgroundColor;
			}
			
			return retColor;
		}
	}
	
	
	/// <summary>
	/// Each special prompt other than None is handled in the first switch. Steps missing from the
	/// second switch return an empty string. Example: with Arena set and any step, the Arena text
	/// is returned.
	/// </summary>
	private string PopupMessageByOnboardingStep(OnboardingManager.OnboardingStep onboardingStep)
	{
		string message = string.Empty;
		
		if(_specialPrompt != OnboardingSpecialPrompt.None)
		{
			switch(_specialPrompt)
			{
				case OnboardingSpecialPrompt.Goals:
					message = LocalizationManager.GetString("OnboardingSpecialPromptGoals", "Here you’ll find goals and achievements to keep you advancing in the game. \n<b>Complete these to win rewards!</b>", "Shown in the onboarding dialog OnboardingSpecialPromptGoals");
					break;
				case OnboardingSpecialPrompt.Arena:
					message = LocalizationManager.GetString("OnboardingSpecialPromptArena", "<b>Welcome to the Events menu!</b> \nHere, you can play special game types against Norsavan, her Squad, and other players.", "Shown in the onboarding dialog OnboardingSpecialPromptArena");
					break;
				case OnboardingSpecialPrompt.TutorialNorsavanRollDice:
					message = LocalizationManager.GetString("FirstTurnRollText", "Roll your dice to score points!", "Text shown on the roll of the first turn of the tutorial");
					break;
				case OnboardingSpecialPrompt.TutorialNorsavanOnARoll:
					message = LocalizationManager.GetString("TutorialFifthTurnFinalText", "Nice work! Keep on playing and see if you can beat me!", "Final text that plays for the fifth turn of the tutorial");
					break;
			}
		}
		else
		{
			switch(onboardingStep)
			{
					case OnboardingManager.OnboardingStep.BuddiesGameInstruction:
						message = LocalizationManager.GetString("BuddiesGameInstruction", "Your friends and suggested buddies are listed below. \n<b>Choose one to play!</b>", "Shown in the onboarding dialog BuddiesGameInstruction");
						break;
					case OnboardingManager.OnboardingStep.BuddiesGamePlayTurn:
						// Several steps return their own name as plain text with no localization
						// lookup.
						message = "BuddiesGamePlayTurn";
						break;
					case OnboardingManager.OnboardingStep.BuddiesGameTapBuddies:
						message = LocalizationManager.GetString("BuddiesGameTapBuddies", "Now, let's find more people to play. \nTap \"Buddies\" below.", "Shown in the onboarding dialog BuddiesGameTapBuddies");
						break;
					case OnboardingManager.OnboardingStep.OnboardingCompleted:
						message = "OnboardingCompleted";
						break;
					case OnboardingManager.OnboardingStep.RecommendedGamesAnimateIn:
						message = "RecommendedGamesAnimateIn";
						break;
					case OnboardingManager.OnboardingStep.RecommendedGamesDismissCard:
						message = LocalizationManager.GetString("RecommendedGamesDismissCard", "Tap the \"X\" button if you don't want to play the recommended game.", "Shown in the onboarding dialog RecommendedGamesDismissCard");
						break;
					case OnboardingManager.OnboardingStep.RecommendedGamesInstruction:
						message = LocalizationManager.GetString("RecommendedGamesInstruction", "Each time you visit, I'll give you suggested games to play.", "Shown in the onboarding dialog RecommendedGamesInstruction");
						break;
					case OnboardingManager.OnboardingStep.RecommendedGamesPassCard:
						message = LocalizationManager.GetString("RecommendedGamesPassCard", "Swipe a card left to pass and come back to it later.", "Shown in the onboarding dialog RecommendedGamesPassCard");
						break;
					case OnboardingManager.OnboardingStep.RecommendedGamesPlayCard:
						message = LocalizationManager.GetString("RecommendedGamesPlayCard", "Swipe right, or press \"Play\", to start a game!.", "Shown in the onboarding dialog RecommendedGamesPlayCard");
						break;
					case OnboardingManager.OnboardingStep.RecommendedGamesPlayTurn:
						message = "RecommendedGamesPlayTurn";
						break;
					case OnboardingManager.OnboardingStep.SmartMatchGuidePlayerToLobby:
						message = LocalizationManager.GetString("SmartMatchGuidePlayerToLobby", "You will be notified when it's your turn. <b>\nTap the \"Back\" button to return home.</b>", "Shown in the onboarding dialog SmartMatchGuidePlayerToLobby");
						break;
					case OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay:
						message = LocalizationManager.GetString("SmartMatchShowStartGameOverlay", "\"Match Me\" will give you an opponent immediately.", "Shown in the onboarding dialog SmartMatchShowStartGameOverlay");
						break;
					case OnboardingManager.OnboardingStep.SmartMatchGuideBuddyTurn:
						message = LocalizationManager.GetString("SmartMatchGuideBuddyTurn", "Great job! \n<b>Now it's your FRIEND'S turn to play.</b>", "Shown in the onboarding dialog SmartMatchGuideBuddyTurn");
						break;
					case OnboardingManager.OnboardingStep.SmartMatchStartNewGame:
						message = LocalizationManager.GetString("SmartMatchStartNewGame", "Press the \"New Game\" button to start a game.", "Shown in the onboarding dialog SmartMatchStartNewGame");
						break;
					case OnboardingManager.OnboardingStep.EotoNextGamesInstruction:
						message = LocalizationManager.GetString("EotoNextGamesInstruction", "You can continue playing your other games from here.", "Shown in the onboarding dialog EotoNextGamesInstruction");
						break;
					case OnboardingManager.OnboardingStep.EotoNewGameInstruction:
						message = LocalizationManager.GetString("EotoNewGameInstruction", "You can also start games at the end of your turn.", "Shown in the onboarding dialog EotoNewGameInstruction");
						break;
					case OnboardingManager.OnboardingStep.TurnsModuleInstruction:
						message = LocalizationManager.GetString("TurnsModuleInstruction", "Games in progress will display here in the \"my games\" section.", "Shown in the onboarding dialog TurnsModuleInstruction");
						break;
			}
		}
		
		return message;
	}
}
