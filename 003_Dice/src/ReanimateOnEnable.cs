/*
 * On every enable, restarts the named Animator state from its first frame.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ReanimateOnEnable : MonoBehaviour
{
    public string stateName;

    protected virtual void OnEnable()
    {
        GetComponent<Animator>().Play(stateName, -1, 0);
    }
}
