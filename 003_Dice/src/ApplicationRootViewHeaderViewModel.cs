/*
 * Raises a UX analytics click event for the lobby header, with a different card type for each
 * header element.
 */
using RentaFen;
using UnityEngine;

public class ApplicationRootViewHeaderViewModel : ViewModel
{
		/// <summary>
		/// A single event instance is reused by every Track method; only CardType changes between
		/// raises, so ScreenType, ModuleName and ActionType stay fixed.
		/// </summary>
		private Dice.Client.Analytics.UXV5AnalyticsEvent _analyticsEvent = new Dice.Client.Analytics.UXV5AnalyticsEvent()
		{
				ScreenType = "main_lobby",
				ModuleName = "banner",
				ActionType = "click"
		};

    /// <summary>
    /// Each Track method sets CardType and then raises the shared event; they differ only in the
    /// card string, e.g. "profile" here.
    /// </summary>
    public void TrackAvatarAnalytics()
		{
				_analyticsEvent.CardType = "profile";
				TorneVik.Client.Services.DomainEvents.Raise(_analyticsEvent);
		}

    public void TrackBonusRollsAnalytics()
		{
				_analyticsEvent.CardType = "bonus_rolls";
				TorneVik.Client.Services.DomainEvents.Raise(_analyticsEvent);
		}

    public void TrackDiamondsAnalytics()
		{
				_analyticsEvent.CardType = "diamonds";
				TorneVik.Client.Services.DomainEvents.Raise(_analyticsEvent);
		}

    public void TrackInboxAnalytics()
		{
				_analyticsEvent.CardType = "inbox";
				TorneVik.Client.Services.DomainEvents.Raise(_analyticsEvent);
		}

    public void TrackNewGameAnalytics()
		{
				_analyticsEvent.CardType = "new_game";
				TorneVik.Client.Services.DomainEvents.Raise(_analyticsEvent);
		}

    public void TrackSendGiftsAnalytics()
		{
				_analyticsEvent.CardType = "send_gifts";
				TorneVik.Client.Services.DomainEvents.Raise(_analyticsEvent);
		}

    public void TrackSettingsAnalytics()
		{
				_analyticsEvent.CardType = "settings";
				TorneVik.Client.Services.DomainEvents.Raise(_analyticsEvent);
		}

		public void TrackScratchersAnalytics()
		{
				_analyticsEvent.CardType = "scratchers";
				TorneVik.Client.Services.DomainEvents.Raise(_analyticsEvent);
		}

    public void TrackHelpAnalytics()
		{
				_analyticsEvent.CardType = "help";
				TorneVik.Client.Services.DomainEvents.Raise(_analyticsEvent);
		}
}
