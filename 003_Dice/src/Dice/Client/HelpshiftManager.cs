/*
 * Opens the Helpshift FAQ screen for a logged-in user, but only once the Android
 * write-external-storage permission is held. If the permission check passes, the FAQs open at
 * once. Otherwise the platform permission API is asked for the permission and given three
 * callbacks: a grant opens the FAQs, and both a rationale request and a denial raise the same
 * localized alert event. A user who is not logged in gets no response at all.
 */
using Dice.Client.Modules.UI;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;

using Cymetec;
using Helpshift;
using System;
using Dice.Client.Modules.Localization;

namespace Dice.Client
{
    public static class HelpshiftManager
    {
        public static void ShowHelp()
        {
            if (CommonServiceFactory.GetService<TorneVik.Client.Services.UserService>().IsLoggedIn)
            {
                if (Cymetec.CymetecPlatform.Instance.CheckPermission(Cymetec.DangerousAndroidPermission.WRITE_EXTERNAL_STORAGE))
                {
                    Helpshift.HelpshiftSdk.getInstance().showFAQs();
                }
                else
                {
                    RequestWriteExternalStoragePermissionForHelpshift();
                }
            }
        }

        /// <summary>
        /// These callbacks are overwritten on every permission request. Each one receives a string
        /// from the permission API and only writes it to the log.
        /// </summary>
        static Action<string> _permissionDeniedAction;
        static Action<string> _permissionNeedRationaleAction;
        static Action<string> _permissonGrantedAction;
        private static void RequestWriteExternalStoragePermissionForHelpshift()
        {
            // A grant opens the FAQs directly, without checking the permission again.
            _permissonGrantedAction = (callback) =>
            {
                UnityEngine.Debug.Log(callback + " permission granted ....");
                Helpshift.HelpshiftSdk.getInstance().showFAQs();
            };

            // A rationale request does not ask for the permission again. It shows the same alert
            // as a denial, so the user must call ShowHelp again to retry.
            _permissionNeedRationaleAction = (callback) =>
            {
                UnityEngine.Debug.Log(callback + " permission needs to show rationale ....");
                DomainEvents.Raise<Dice.Client.Modules.UI.AlertEvent>(new Dice.Client.Modules.UI.AlertEvent
                {
                    Title = LocalizationManager.GetString("HelpshiftPermissionNotGrantedErrorTitle", "Sorry!", "Title for error message popup when a user refuses to grant permission for Helpshift"),
                    Message = LocalizationManager.GetString("HelpshiftPermissionNotGrantedErrorMessage", "This feature is only available if you grant us required permissions!", "Display this error when a user refuses to grant permission for Helpshift")
                });
            };

            _permissionDeniedAction = (callback) =>
            {
                UnityEngine.Debug.Log(callback + " permission denied ....");
                DomainEvents.Raise<Dice.Client.Modules.UI.AlertEvent>(new Dice.Client.Modules.UI.AlertEvent
                {
                    Title = LocalizationManager.GetString("HelpshiftPermissionNotGrantedErrorTitle", "Sorry!", "Title for error message popup when a user refuses to grant permission for Helpshift"),
                    Message = LocalizationManager.GetString("HelpshiftPermissionNotGrantedErrorMessage", "This feature is only available if you grant us required permissions!", "Display this error when a user refuses to grant permission for Helpshift")
                });
            };

            // The callbacks are passed in the order granted, needs rationale, denied.
            Cymetec.CymetecPlatform.Instance.RequestPermission(Cymetec.DangerousAndroidPermission.WRITE_EXTERNAL_STORAGE, _permissonGrantedAction, _permissionNeedRationaleAction, _permissionDeniedAction);
        }
    }
}
