/*
 * Plays the mystery-dice reveal animation for a recurring-challenge gift, using a prefab instance
 * that is created once and reused. Show opens the view and marks the reveal as showing; domain
 * events from the animation toggle the hand prefab and, at the end, hide everything and preload
 * the gift screen.
 */
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;
using RentaFen;


public class RecurringChallengeMysteryDiceSequenceViewModel : ViewModel
{
   [SerializeField]
   private GameObject _dicePrefab;

   [SerializeField]
	private GameObject _handPrefab;

	private RecurringChallengeGiftCompleteManager _recurringChallengeGiftCompleteManager;

    private GameObject _mysteryDiceReveal;

   public RecurringChallengeMysteryDiceSequenceViewModel()
   {

   }


    protected virtual void OnLoaded()
    {
		CommonServiceFactory.GetService<Views>().RecurringChallengeMisteryDiceSequenceViewModel = this;
    }

	protected override void Start()
	{
		base.Start();
		_recurringChallengeGiftCompleteManager = CommonServiceFactory.GetService<RecurringChallengeGiftCompleteManager>();
		_handPrefab.SetActive(false);

		// At the end of the animation this closes the view, clears the showing flag, hides the
		// reveal instance and preloads the gift view.
		DomainEvents.RegisterDomainEventHandler((MisteryDiceRevealAnimationReadyForRemovalEvent evt) =>
		{
			TransitionOut();
			_recurringChallengeGiftCompleteManager.MisteryDiceRevealAnimationShowing = false;
			_mysteryDiceReveal.SetActive(false);
			CommonServiceFactory.GetService<Views>().RChallengeGiftViewModel.PreLoadScreen();
		});

		// The hand is visible only between the dice-show and explosion events of the animation.
		DomainEvents.RegisterDomainEventHandler((MysteryDiceRevealAnimationDiceShowEvent evt) =>
		{
			_handPrefab.SetActive(true);
		});

		DomainEvents.RegisterDomainEventHandler((MisteryDiceRevealAnimationExplosionEvent evt) =>
		{
			_handPrefab.SetActive(false);
		});
	}

   public void Show()
   {
      Transition(null, false);

      // The manager is resolved here too, in case Show runs before Start.
      if (_recurringChallengeGiftCompleteManager == null)
      {
	      _recurringChallengeGiftCompleteManager = CommonServiceFactory.GetService<RecurringChallengeGiftCompleteManager>();
      }

	  _recurringChallengeGiftCompleteManager.MisteryDiceRevealAnimationShowing = true;

	  if (_mysteryDiceReveal == null)
      {
	      _mysteryDiceReveal = Instantiate(_dicePrefab);
      }

      _mysteryDiceReveal.SetActive(true);
      
   }

}
