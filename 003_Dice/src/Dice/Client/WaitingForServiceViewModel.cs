/*
 * Runs Transition when a ServiceWaitEvent starts waiting while this view is inactive, and
 * TransitionOut when waiting ends while it is active.
 */
using RentaFen;
using TorneVik.Client.Services;

namespace Dice.Client
{
	public class WaitingForServiceViewModel : ViewModel
	{
		public WaitingForServiceViewModel()
		{
		}

		protected override void Start()
		{
			base.Start();

			DomainEvents.RegisterDomainEventHandler((ServiceWaitEvent evt) =>
			{
				if (evt.IsWaiting)
				{
					if (!isActiveAndEnabled)
						Transition();
				}
				else
				{
					if (isActiveAndEnabled)
						TransitionOut();
				}
			});

			gameObject.SetActive(false);
		}
	}
}
