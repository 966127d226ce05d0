/*
 * Unity component that, when its Start runs, registers itself with CommonServiceFactory as the
 * LocalizeDirectManager service.
 */
using TorneVik.Client.Services;
using UnityEngine;
using TorneVik.Common;

namespace Dice.Client
{
    [RegisteredSingleton]
    public class LocalizeDirectManager : MonoBehaviour
    {
        #region MonoBehaviour

        void Start()
        {
            CommonServiceFactory.Register<LocalizeDirectManager>(this);
        }
        #endregion
    }
}
