/*
 * Once the feature service has refreshed, destroys this game object if the feature named in
 * _featureName is not enabled.
 */
using System.Collections;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class DeleteIfNoFeature : MonoBehaviour
{
#pragma warning disable 649
    [SerializeField] string _featureName;
#pragma warning restore 649

    void Awake()
    {
        StartCoroutine(DestroyWhenFeaturesReady());
    }

    private IEnumerator DestroyWhenFeaturesReady()
    {
        // If the service has already refreshed, the coroutine never yields, so the check and any
        // Destroy happen inside Awake.
        if (!Singleton<FeatureService>.Instance.HasRefreshed)
        {
            yield return new WaitUntil(() => Singleton<FeatureService>.Instance.HasRefreshed);
        }
        
        if (!Singleton<FeatureService>.Instance.HasFeature(_featureName))
        {
            Destroy(gameObject);
        }
    }
}
