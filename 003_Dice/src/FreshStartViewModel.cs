/*
 * Hides its own game object 2.5 seconds after each activation. OnEnable resets the counter, and
 * Update adds frame time until the wait has elapsed.
 */
using RentaFen;
using UnityEngine;
using TorneVik.Common;

public class FreshStartViewModel : ViewModel
{
    private float waitTimer = 0f;
    private float timeToWait = 2.5f;

    private void OnLoaded()
    {
        CommonServiceFactory.Register<FreshStartViewModel>(this);
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        waitTimer = 0f;
    }

    private void Update()
    {
        waitTimer += Time.deltaTime;
        if (waitTimer >= timeToWait)
        {
            gameObject.SetActive(false);
        }
    }
}
