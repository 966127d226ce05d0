/*
 * Deactivates its GameObject a serialized number of seconds after each enable.
 */
using System.Collections;
using UnityEngine;

public class DisableAfter : MonoBehaviour
{
    [SerializeField]
    private float _disableAfterSeconds;

    void OnEnable()
    {
        // Unity stops coroutines when the GameObject is deactivated, so every re-enable starts a
        // fresh countdown.
        StartCoroutine(DisableDeferred());
    }

    private IEnumerator DisableDeferred()
    {
        yield return new WaitForSeconds(_disableAfterSeconds);
        gameObject.SetActive(false);
    }
}
