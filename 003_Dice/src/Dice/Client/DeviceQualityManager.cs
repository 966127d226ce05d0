/*
 * Reports device traits as two static flags; both properties return false unconditionally, so
 * callers always take the non-iPad, non-crippled path.
 */
using UnityEngine;
using TorneVik.Services.Networking;

namespace Dice.Client
{
    public class DeviceQualityManager
    {
        public static bool IsCrippledDevice
        {
            get
            {
                return false;
            }
        }

        public static bool IsIPad
        {
            get
            {
                bool isIPad = false;

                return isIPad;
            }
        }
    }
}
