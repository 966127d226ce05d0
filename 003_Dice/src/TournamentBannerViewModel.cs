/*
 * Supplies the tournament banner through IEventBanner. Title, subtitle and button text come from
 * localization with built-in fallback strings. The background sprite comes from a public field,
 * and HasSeason reports whether TournamentManager has an active season. OpenEvent sends
 * ShowTournamentLobby up the transform hierarchy without requiring a receiver, so nothing happens
 * if no parent handles it.
 */
using UnityEngine;

using Dice.Client.Modules.UI;
using Dice.Client.Modules.Localization;

using TorneVik.Client.Services;

using TorneVik.Common;
using Dice.Client.Analytics;

public class TournamentBannerViewModel : RentaFen.ViewModel, IEventBanner
{
    /// <summary>
    /// This field is public so it can be assigned from outside, such as in the Unity inspector;
    /// EventBackgroundSprite returns it unchanged.
    /// </summary>
    public Sprite _eventBackgroundSprite;

    public TournamentBannerViewModel()
    {

    }

    #region IEventBanner
    public string EventTitle { get { return LocalizationManager.GetString("TournamentEventCellTitle","norsavan's\n<font=\"NexaBlack\"><size=40>tournaments</font>", "The title of the tournament Lobby cell in the Arenas tab");} }
    public string EventSubtitle { get { return LocalizationManager.GetString("TournamentEventCellSubtitle", "Climb your way up to the top of the Dice with Norsavan leaderboards.", "Subtitle of the tournament cell in the arenas tab"); } }
    public string EnterButtonText { get { return LocalizationManager.GetString("EnterLobbyText", "Enter Lobby", "Text to enter a lobby"); } }
    public Sprite EventBackgroundSprite {  get { return _eventBackgroundSprite; } }
    public bool HasSeason
    {
        get
        {
            return CommonServiceFactory.GetService<TournamentManager>().ActiveSeason != null;
        }
    }

    public void OpenEvent()
    {
        SendMessageUpwards("ShowTournamentLobby", SendMessageOptions.DontRequireReceiver);
    }
    #endregion

    #region Properties
    public bool EnableEnterButton
    {
        get
        {
            // The enter button is enabled in every state.
            return true;
        }
    }
    #endregion
}
