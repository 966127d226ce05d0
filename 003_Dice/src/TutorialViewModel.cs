/*
 * Decides at startup whether to show the tutorial landing view and runs its entry and exit. Once
 * the shared services are initialized, DisplayTutorialCheck pushes this view for a user who is not
 * logged in, or deletes it for one who is. StartTutorial swaps in the tutorial gameboard, and Skip
 * loads the login scene and raises a skipped completion event. Both end by scheduling a delayed
 * Delete.
 */
using TorneVik.Client;
using TorneVik.Common;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using System.Collections;
using System.Collections.Generic;
using Dice.Client;

public class TutorialViewModel : ViewModel
{
    private RootViewStack _viewStack;

    private IDomainEventHandler<TorneVikServicesInitializedEvent> _initEventHandler;

    /// <summary>
    /// Static, so it is shared by all instances and is never cleared in this class; only the first
    /// DeleteWhenFinished call ever deletes anything.
    /// </summary>
    private static bool _hasScheduledDelete = false;

	private const string TutorialLandingSound = "tutorial-landing-sound";

    private void Awake()
    {
        // Registers itself with the service factory before Start runs.
        CommonServiceFactory.Register<TutorialViewModel>(this);
    }
	
    protected override void Start()
    {
        base.Start();
		// If the services are not ready yet, the check waits for their initialized event; the
		// handler is kept so Delete can unregister it.
		if(TorneVikServices.IsInitialized)
		{
			DisplayTutorialCheck();
		}
		else
		{
			_initEventHandler = DomainEvents.RegisterDomainEventHandler<TorneVikServicesInitializedEvent>(evt =>
			{
				DisplayTutorialCheck();
			});
		}
    }

    IEnumerator PushAfterRootViewIsPopulated()
    {
        // This vm's view will not be loaded before 'Start' is invoked. 
        // Therefore, pushing onto the stack will be the first vm on the stack
        // and will also declare it as the root.
        // So, wait until the stack is populated. That way the Login View will be set as root.
        yield return new WaitWhile(() => CommonServiceFactory.GetService<RootViewStack>().Count == 0);
        CommonServiceFactory.GetService<RootViewStack>().Push(this, true);
		CommonServiceFactory.GetService<AudioManager>().Play(TutorialLandingSound);
    }

    public bool DisplayTutorialCheck()
    {
        bool shouldDisplayTutorial = false;

        // A user who is not logged in sees the tutorial and is marked as not having completed
        // login; a logged-in user is marked complete and this view is removed at once.
        if (!Singleton<UserService>.Instance.IsLoggedIn)
        {
            StartCoroutine(PushAfterRootViewIsPopulated());
            CommonServiceFactory.GetService<AuthenticationManager>().HasCompletedLogin = false;
            shouldDisplayTutorial = true;
        }
        else
        {
            CommonServiceFactory.GetService<AuthenticationManager>().HasCompletedLogin = true;
            Delete();
        }

        return shouldDisplayTutorial;
    }

    public void StartTutorial()
    {
        CommonServiceFactory.GetService<AudioManager>().Stop(TutorialLandingSound);
		
        if (_viewStack == null)
        {
            _viewStack = CommonServiceFactory.GetService<RootViewStack>();
        }

        CommonServiceFactory.GetService<GameboardsLoader>().GetTutorialGameboardViewModel(gameboardView =>
        {
            // Pops this view only if it is active and on top of the view stack, then shows the
            // gameboard and flags tutorial mode.
            if (this.IsActiveAndOnTopOfViewStack()) {
                _viewStack.Pop();
            }
            gameboardView.Show(false);
            NewUserExperienceManager.IsTutorial = true;

            // The delete runs through MojoApplication's coroutine runner after a 2-second wait.
            MojoApplication.StartApplicationCoroutine(DeleteWhenFinished(this));
        });
    }

    public void Skip()
    {
        CommonServiceFactory.GetService<AudioManager>().Stop(TutorialLandingSound);
		
        CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<LoginViewModel>(
            (vm) =>
            {
                // The login view is shown only after its scene has loaded; the skipped event and
                // the flag reset below run without waiting for it.
                LoginViewModel.Show(this, null);
            });

        DomainEvents.Raise(new TutorialCompletedEvent { Skipped = true });
        NewUserExperienceManager.IsTutorial = false;

        MojoApplication.StartApplicationCoroutine(DeleteWhenFinished(this));
    }

    private void Delete()
    {
		if (_initEventHandler != null)
		{
			DomainEvents.UnregisterDomainEventHandler (_initEventHandler);
		}
		
        // The handler is unregistered before the object is destroyed, then resources are scheduled
        // for unloading.
        Destroy(gameObject);
        MojoApplication.ScheduleUnloadResources();
    }

    private static IEnumerator DeleteWhenFinished(TutorialViewModel vm)
    {
        if (!_hasScheduledDelete)
        {
            _hasScheduledDelete = true;
            // Waits 2 seconds before deleting.
            yield return new WaitForSeconds(2f);
            vm.Delete();
        }
    }
}
