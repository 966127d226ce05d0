/*
 * Destroys its own GameObject as soon as it awakes, in any build.
 */
using UnityEngine;

namespace Dice.Client
{
    public class DebugBuildsOnly : MonoBehaviour
    {
        private void Awake()
        {
            Object.Destroy(this.gameObject);
        }
    }
}
