// Stands in for the Cymetec platform SDK's CymetecPlatform (ads, experiments, push, permissions, deep links,
// notifications, tracking): ads never fill, experiments are loaded and hold their defaults, no device id arrives,
// notifications and push tokens arrive only as the device hands them on (Deliver, ReceivePushToken), permissions are
// denied, no link comes in, and tracking calls do nothing.
using System;
using System.Collections.Generic;

// Callers subscribe to the events below; nothing here ever raises some of them.
#pragma warning disable CS0067

namespace Cymetec
{
    public class CymetecPlatform
    {
        public static CymetecPlatform Instance { get; } = new CymetecPlatform();

        public static bool ShouldTrackInstall { get; set; } = true;

        public PlatformAdsManager AdsManager { get; } = new PlatformAdsManager();

        public ExperimentService experimentsService { get; } = new ExperimentService();

        public event Action OnVariablesLoaded;

        public event Action<string> OnPushTokenReceived;

        public event Action<Uri> OnDeepLinkRequested;

        public event Action<Dictionary<string, object>> OnRemoteNotificationDataReceived;

        public event Action<Dictionary<string, object>> OnNotificationReceived;

        public string PushToken { get; set; }

        public string DeviceToken
        {
            get { return null; }
        }

        public string GooglePlayAdId
        {
            get { return null; }
        }

        public bool CheckPermission(DangerousAndroidPermission permission)
        {
            return false;
        }

        /// <summary>Always answers through denied, with the permission's name.</summary>
        public void RequestPermission(DangerousAndroidPermission permission, Action<string> granted, Action<string> needRationale, Action<string> denied)
        {
            denied?.Invoke(permission.ToString());
        }

        public void SetReadyForDeepLinks()
        {
        }

        public void SetReadyForRemoteNotificationData()
        {
        }

        /// <summary>The OS delivers a notification: opened (tapped by the user) or received while the app runs.</summary>
        public void Deliver(Dictionary<string, object> payload, bool opened)
        {
            (opened ? OnRemoteNotificationDataReceived : OnNotificationReceived)?.Invoke(payload);
        }

        /// <summary>The OS hands the app a new push token.</summary>
        public void ReceivePushToken(string token)
        {
            PushToken = token;
            OnPushTokenReceived?.Invoke(token);
        }

        public void SetNotificationsSoundEnabled(bool enabled)
        {
        }

        public void ScheduleLocalPushNotification(string message, int secondsDelay)
        {
        }

        public void ClearLocalPushNotifications()
        {
        }

        public void TrackAppOpen()
        {
        }

        public void TrackCustomEvent(string eventName, params object[] keysAndValues)
        {
        }

        public void TrackConnect(string network, string firstName, string lastName, CymetecPlatformEnums.Gender gender,
            int birthdayYear, int birthdayMonth, int birthdayDay, string userId, string email)
        {
        }
    }
}
