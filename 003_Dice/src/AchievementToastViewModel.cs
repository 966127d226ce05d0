/*
 * Backs the toast prefab's view. On each enable it copies the toast that ToasterManager holds as
 * current and exposes its fields to bindings, with empty text or null when there is none. It also
 * provides the toast's button actions: rematch, open a scratcher, open the events rewards page,
 * dismiss, and tap to open achievements. The _hasNavigated flag allows only one navigation for
 * each shown toast and then also blocks Dismiss. Dismiss hands control back to ToasterManager,
 * which plays the out transition and moves on to the next queued toast.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using TorneVik.Common;
using Dice.Client.Modules.UI;
using UnityEngine.UI;
using Dice.Client;
using RentaFen;
using Dice.Client.Modules.Game;
using TorneVik.Client.Services;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.Localization;

public class AchievementToastViewModel : ViewModel
{
	private ToastType _currentType = ToastType.NotSet;
	/// <summary>
	/// Set by the first navigation action and cleared only in OnEnable when a toast is present.
	/// While it is set, further navigation and Dismiss do nothing.
	/// </summary>
	private bool _hasNavigated;
		
	public int CurrentTypeValue { get { return (int)_currentType; } }

	private ToasterManager _toastManager;

	private Toast _currentToast;

	public string Title
	{
		get { return _currentToast != null ? _currentToast.Title : string.Empty; }
	}

	public string Name
	{
		get { return _currentToast != null ? _currentToast.Name : string.Empty; }
	}

	public string Description
	{
		get { return _currentToast != null ? _currentToast.Description : string.Empty; }
	}

	public string PrizeCount
	{
		get { return _currentToast != null ? _currentToast.PrizeCount.ThousandsFormattedString() : string.Empty; }
	}

	public Sprite PrizeTexture
	{
		get { return _currentToast != null ? _currentToast.PrizeTexture : null; }
	}

	// Use this for initialization
	void Awake ()
	{
		_toastManager = CommonServiceFactory.GetService<ToasterManager>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// ToasterManager sets CurrentToast before it instantiates or transitions this view, so the
		// snapshot taken here is the toast to display.
		_currentToast = _toastManager.CurrentToast;
		if (_currentToast != null) {
			_currentType = _currentToast.ToastType;
			_hasNavigated = false;
		} else {
			_currentType = ToastType.NotSet;
		}

		// Raised after the snapshot so the getters above are read again against the new toast.
		RaisePropertyChanged();
	}


	private void Rematch() {
		// Acts only for a ranked game over toast and only once per shown toast. The cast to
		// RankedGameOverToast depends on that type check.
		if(!_hasNavigated && _currentType == ToastType.RankedGameOver && _currentToast != null) {
			_hasNavigated = true;
			//The reason we did not use the CreatePvpNPCGame flow is because this flow would only enable a player to play against an NPC and
			//this CreatePvpNPCGame does not attaches a user Id to the request. In case of attempting to rematch against player in the tournament this will therefore
			//fail and always generate a new NPC game.
			var gameRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().CreatePvpBuddyGame(((RankedGameOverToast)_currentToast).GameDto.OpponentUserId, StartContext.Tournament, false, gameResponse 
				=> {
					
					// A creation error raises an alert. On success the created game is downloaded
					// and then shown on the PvP gameboard view. A download error or a null game
					// raises a different alert.
					if (gameResponse.Error != null) {
						
						Debug.LogError("Error creating game from API: " + gameResponse.Error);
						DomainEvents.Raise(new AlertEvent() { Title = LocalizationManager.GetString("GameNotFoundErrorTitle", "Game Not Found", "Shown when a game has failed to be created when requesting a random game"), 
							Message = LocalizationManager.GetString("GameNotFoundErrorMessage", "We could not find a game at this time. Please try again in a moment.", "Shown when a game has failed to be created when requesting a random game") });
						
					} else if (gameResponse.Data != null) {

						CommonServiceFactory.GetService<GamesManager>().DownloadGame(gameResponse.Data.Game.GameId, (error, game) => {
							if (error != null || game == null) {
								DomainEvents.Raise(new AlertEvent() { Title = LocalizationManager.GetString("OpenGameErrorTitle"), Message = LocalizationManager.GetString("OpenGameErrorMessage") });
							} else {
									
								CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(gameboardView => {
										
									gameboardView.Game = game;
									gameboardView.Show();
								});
							}
						});
					
					} else
						Debug.LogError("Got response with null data");
				});

			// The request above is only built; nothing is sent until it is queued here.
			NetworkService.QueueNetworkRequest(gameRequest);
		}
	}

	public void Scratch()
	{
		if (!_hasNavigated) {
			_hasNavigated = true;
			CommonServiceFactory.GetService<ScratchersManager>().PresentScratcher();
		}
		Dismiss();	
	}

	public void EventsPage()
	{
		if (!_hasNavigated) {
			_hasNavigated = true;
			// The page is pushed only if it is a ViewModel. If the cast fails, nothing opens but
			// _hasNavigated stays set.
			var page = CommonServiceFactory.GetService<Views>().EventsRewardsView as ViewModel;
			if (page != null)
			{
				CommonServiceFactory.GetService<RootViewStack>().Push(page, false, true);
			}
		}
	}

	public void Dismiss()
	{
		// Ignored while the view is transitioning or after a navigation action. Otherwise
		// ToasterManager cancels the expiry timer, transitions the view out and advances its
		// queue.
		if (_toastManager != null && !IsTransitioning && !_hasNavigated)
			_toastManager.DismissToast();
	}

	public void OnTapToast()
	{
        // Acts only when the application root view exists and onboarding is not running.
        if (CommonServiceFactory.ServiceExists<ApplicationRootViewModel>() && !CommonServiceFactory.GetService<OnboardingManager>().OnboardingInProgress)
            StartCoroutine(ShowAchievements());
    }

    private IEnumerator ShowAchievements()
    {
        // Pops the stack back to the application root and switches it to the Goals screen.
        CommonServiceFactory.GetService<RootViewStack>().Pop(CommonServiceFactory.GetService<ApplicationRootViewModel>());
        CommonServiceFactory.GetService<ApplicationRootViewModel>().ActivePage = ApplicationRootViewModel.RootScreens.Goals;
        // Waits one frame after the page switch before the goals view is fetched and asked to show
        // achievements.
        yield return null;
        var goalsView = CommonServiceFactory.GetService<GoalsViewModel>();
        goalsView.ShowAchievements();
    }
}
