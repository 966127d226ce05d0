using Dice.Client.Modules.Networking;
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;

/// <summary>
/// This class is a catch-all situation that decreases the instances where users appear to be in two places simultaneously. 
/// This class will now trigger a web request to the heartbeat endpoint which will time sync their game list 
/// after their app comes back in view.
/// </summary>
public class HeartbeatOnWake : MonoBehaviour
{
    private void OnApplicationPause(bool pauseStatus)
    {
        // pauseStatus false means the app is resuming. ServiceExists is checked first, so a resume
        // before the user service is registered sends nothing.
        if (!pauseStatus && CommonServiceFactory.ServiceExists<UserService>() && CommonServiceFactory.GetService<UserService>().IsLoggedIn)
        {
            NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().HeartbeatTimeSync());
        }
    }
}
