/*
 * Data-free domain event; its type alone marks that the purchase-thanks prompt was dismissed.
 */
using TorneVik.Common;

public class PurchaseThanksPromptDismissEvent : IDomainEvent {

	public PurchaseThanksPromptDismissEvent ()
	{
	}
}
