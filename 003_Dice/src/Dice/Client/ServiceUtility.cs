using System;
using System.Collections;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;

namespace Dice.Client
{
    public static class ServiceUtility
    {
        /// <summary>
        /// Calls the action with the registered service of type T, at once if it is registered,
        /// else on the first frame that it is; meanwhile a ServiceWaitEvent shows the wait.
        /// </summary>
        public static void WaitForService<T>(Action<T> action) where T : class
        {
            if (CommonServiceFactory.ServiceExists<T>())
            {
                action(CommonServiceFactory.GetService<T>());
            }
            else
            {
                RentaFen.MojoApplication.StartApplicationCoroutine(WaitThenCall(action));
            }
        }

        private static IEnumerator WaitThenCall<T>(Action<T> action) where T : class
        {
            DomainEvents.Raise(new ServiceWaitEvent { IsWaiting = true });
            yield return new WaitUntil(() => CommonServiceFactory.ServiceExists<T>());
            DomainEvents.Raise(new ServiceWaitEvent { IsWaiting = false });
            action(CommonServiceFactory.GetService<T>());
        }
    }
}
