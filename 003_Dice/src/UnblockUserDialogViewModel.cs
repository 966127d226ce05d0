/*
 * Confirmation dialog asking whether to unblock a named user. ShowDialog fills the instance that
 * OnLoaded registered with the name and callbacks, then pushes it isolated on the root stack. OnOK
 * and OnCancel pop it before running their callback, if one was given.
 */
using UnityEngine;
using Dice.Client.Modules;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Common;
using System;

public class UnblockUserDialogViewModel : ViewModel
{
    private string _buddyName;
    
    public UnblockUserDialogViewModel()
    {
    }
    void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        CommonServiceFactory.GetService<Views>().UnblockUserDialog = this;
    }
    public static void ShowDialog(string buddyName, Action OnOkCallback, Action OnCancelCallback = null)
    {

        var d = CommonServiceFactory.GetService<UnblockUserDialogViewModel>();
        // Without a registered instance, nothing is shown and no callback ever runs.
        if (d != null)
        {
            d.OnOkCallback = OnOkCallback;
            d.OnCancelCallback = OnCancelCallback;
            d.BuddyName = buddyName;
            CommonServiceFactory.GetService<RootViewStack>().Push(d, isIsolated: true);
        }
    }

    public string BuddyName
    {
        get { return _buddyName; }
        set
        {
            _buddyName = value;
            RaisePropertyChanged();
        }
    }

    public Action OnOkCallback { get; set; }
    public Action OnCancelCallback { get; set; }

    public void OnOK()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
        if(OnOkCallback != null) { OnOkCallback(); }
    }

    public void OnCancel()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop();
        if(OnCancelCallback != null) { OnCancelCallback(); }
    }

    public string Title
    {
        // Null until BuddyName is set. With the fallback text, Player7 gives "Unblock Player7?".
        get { return _buddyName != null ? string.Format(LocalizationManager.GetString("UnblockUser", "Unblock {0}?", "Shown on unblock user popup"), _buddyName) : null; }
    }
}
