/*
 * Destroys the GameObject carrying this component once a serialized number of seconds has passed.
 */
using System.Collections;
using UnityEngine;

public class DestroyLater : MonoBehaviour
{
    [SerializeField]
    private float _secondsToLive;

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine, so the wait does not block the frame.
    /// </summary>
    private IEnumerator Start()
    {
        yield return new WaitForSeconds(_secondsToLive);
        Destroy(this.gameObject);
    }
}
