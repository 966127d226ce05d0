/*
 * Writes this GameObject's name to the Unity console each time the component is enabled and each
 * time it is disabled.
 */
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;

namespace Dice.Client
{
    public class EnablementLogger : MonoBehaviour
    {
        void OnEnable()
        {
            Debug.Log("ENABLEMENT ENABLED: " + gameObject.name);
        }

        void OnDisable()
        {
            Debug.Log("ENABLEMENT DISABLED: " + gameObject.name);
        }
    }
}
