/*
 * Turns its own GameObject off _delaySeconds after each enable, so enabling it again shows it for
 * that long again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeactivateWithDelay : MonoBehaviour
{
    [SerializeField]
    private float _delaySeconds;


    void OnEnable()
    {
        StartCoroutine(Activate());
    }

    private IEnumerator Activate()
    {
        yield return new WaitForSeconds(_delaySeconds);
        gameObject.SetActive(false);
    }
}
