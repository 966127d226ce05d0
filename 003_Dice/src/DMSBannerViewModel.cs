/*
 * Serves the DMS lobby banner: its localized title, subtitle and button text, a background sprite
 * set on the component, and an open action that hands off to whichever parent object handles the
 * lobby.
 */
using Dice.Client.Modules.Localization;
using UnityEngine;
using RentaFen;
using Dice.Client.Modules.UI;
using UnityEngine.UI;

public class DMSBannerViewModel : ViewModel, IEventBanner
{
    /// <summary>
    /// Public so that Unity serializes it and it can be assigned in the Inspector;
    /// EventBackgroundSprite only reads it.
    /// </summary>
    public Sprite _eventBackgroundSprite;

    public DMSBannerViewModel()
    {
    }

    // Text Properties
    public string EventTitle
    {
        get
        {
            return LocalizationManager.GetString("DMSEventCellTitle", "norsavan's <font=\"NexaBlack\"><size=40>squad</font>", "The title of the dms Lobby cell in the main menu and banner in Events/Rewards");
        }
    }

    public string EventSubtitle
    {
        get
        {
            return LocalizationManager.GetString("DMSEventCellSubtitle", "Play Norsavan and friends in rapid-fire gameplay to win custom dice, diamonds, and XP.", "Subtitle of the dms lobby cell in the arenas tab");
        }
    }

    public string EnterButtonText
    {
        get
        {
            return LocalizationManager.GetString("EnterLobbyText", "Enter Lobby", "Text to enter a lobby");
        }
    }

    public Sprite EventBackgroundSprite
    {
        get
        {
            return _eventBackgroundSprite;
        }
    }

    public void OpenEvent()
    {
        // Calls ShowDmsLobby on this object and on each ancestor that has it; DontRequireReceiver
        // keeps Unity from logging an error when none does.
        SendMessageUpwards("ShowDmsLobby", SendMessageOptions.DontRequireReceiver);
    }

    public bool EnableEnterButton
    {
        get
        {
            return true;
        }
    }
}
