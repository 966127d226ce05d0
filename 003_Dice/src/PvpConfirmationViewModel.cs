/*
 * Confirms starting a new game with a named player. OnLoaded registers the instance in Views. The
 * static Show fills in the username and OK callback on that instance, refreshes it and pushes it.
 * Show does nothing when no instance is registered. Both buttons pop the dialog, and only OK runs
 * the callback.
 */
using System;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine.UI;
using Dice.Client.Modules.Localization;

public class PvpConfirmationViewModel : ViewModel
{
    protected virtual void OnLoaded()
    {
        CommonServiceFactory.GetService<Views>().PvpConfirmationViewModel = this;
    }

    public static void Show(string username, Action OnOkCallback)
    {
        var viewModel = CommonServiceFactory.GetService<Views>().PvpConfirmationViewModel;
        if (viewModel != null)
        {
            viewModel.OnOkCallback = OnOkCallback;
            viewModel.Username = username;
            viewModel.RaiseAllPropertiesChanged();
            CommonServiceFactory.GetService<RootViewStack>().Push(viewModel);
        }
    }
    
    public Action OnOkCallback { get; set; }

    public string Username { get; set; }

    /// <summary>
    /// The "~" in the localized message is filled with Username by LeanFormat.
    /// </summary>
    public string ChallengeText => LocalizationManager.GetString("UsernameSearchConfirmDialogMessagev2", "Would you like to start a new game with ~?", "Shown as the message of the confirm dialog to accept a match").LeanFormat(Username);

    public void OnOk()
    {
        // The dialog is popped before the callback runs, so anything the callback pushes lands on
        // the stack without this dialog beneath it.
        CommonServiceFactory.GetService<RootViewStack>().Pop();
        
        if (OnOkCallback != null)
            OnOkCallback();
    }

    public void OnCancel()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
    }
}
