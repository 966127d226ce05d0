/*
 * Spins the object continuously around its local axes at the serialized degrees per second, scaled
 * by Time.deltaTime.
 */
using System.Collections;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;


namespace Dice.Client
{
    public class Rotor : MonoBehaviour
    {
        [SerializeField] private Vector3 _localDegreesPerSecond;

        void OnEnable()
        {
            // Disabling the object stops its coroutines, so each enable starts exactly one fresh
            // loop.
            StartCoroutine( Run() );
        }

        IEnumerator Run()
        {
            while (true)
            {
                yield return null;
                this.transform.localEulerAngles += _localDegreesPerSecond * Time.deltaTime;
            }
        }
    }
}
