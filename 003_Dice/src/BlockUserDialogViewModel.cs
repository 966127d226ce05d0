/*
 * Confirmation dialog asking whether to block a named user. The static ShowDialog takes the
 * instance that OnLoaded registered and stores the name, the OK callback and the optional cancel
 * callback on it. It then pushes the instance as an isolated view on the root stack. OnOK and
 * OnCancel pop the dialog first, then run their callback if one was given.
 */
using UnityEngine;
using Dice.Client.Modules;
using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Common;
using System;

public class BlockUserDialogViewModel : ViewModel
{
    private string _buddyName;
    
    public BlockUserDialogViewModel()
    {
    }
    void OnLoaded()
    {
        CommonServiceFactory.Register(this);
        CommonServiceFactory.GetService<Views>().BlockedUserDialog = this;
    }
    public static void ShowDialog(string buddyName, Action OnOkCallback, Action OnCancelCallback = null)
    {

        var d = CommonServiceFactory.GetService<BlockUserDialogViewModel>();
        // If OnLoaded has not registered an instance yet, the call does nothing and neither
        // callback ever runs.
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
        // Null until a name is set. With the fallback text, the name Player7 gives "Block
        // Player7?".
        get { return _buddyName != null ? string.Format(LocalizationManager.GetString("BlockUser", "Block {0}?", "Shown on block user popup"), _buddyName) : null; }
    }
}
