using System;
using System.Collections;
using UnityEngine;

namespace Dice.Client
{
    public static class MonoBehaviourExtensions
    {
        /// <summary>
        /// Stops the coroutine held in the field, if any, and starts the routine in its place.
        /// With a condition, the routine starts only while the condition holds (else the field is
        /// left empty).
        /// </summary>
        public static void StartOrRestartCoroutine(this MonoBehaviour behaviour, ref Coroutine coroutine, IEnumerator routine, Func<bool> condition = null)
        {
            if (coroutine != null)
            {
                behaviour.StopCoroutine(coroutine);
                coroutine = null;
            }
            if (condition == null || condition())
            {
                coroutine = behaviour.StartCoroutine(routine);
            }
        }
    }
}
