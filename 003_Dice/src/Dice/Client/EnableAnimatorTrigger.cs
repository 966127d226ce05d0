/*
 * Fires the Animator trigger "OnEnable" each time the object is enabled; RequireComponent makes
 * sure the Animator exists.
 */
using UnityEngine;

namespace Dice.Client
{
    [RequireComponent(typeof(Animator))]
    public class EnableAnimatorTrigger : MonoBehaviour
    {
        private void OnEnable()
        {
            this.GetComponent<Animator>().SetTrigger("OnEnable");
        }
    }
}
