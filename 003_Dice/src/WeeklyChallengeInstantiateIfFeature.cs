/*
 * Creates the feature's prefabs under this object only once the weekly challenge manager reports
 * ready, and keeps the position driver hidden until then. If the manager is already ready, the
 * handler runs directly. Otherwise it is subscribed to property changes, and it unsubscribes
 * itself after creating the prefabs or when no challenge is available.
 */
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;

public class WeeklyChallengeInstantiateIfFeature : InstantiateIfFeature
{
    private WeeklyChallengeManager _wcManager;
    /// <summary>
    /// Guards against creating the prefabs twice if both the direct call and the event fire.
    /// </summary>
    private bool _hasInstantiated;

    [SerializeField]
    private GameObject _wcPositionDriver;

    protected override void Instantiate()
    {
        if (!_hasInstantiated && Singleton<FeatureService>.Instance.HasFeature(featureName))
        {
            _wcPositionDriver.SetActive(false);
            _wcManager = CommonServiceFactory.GetService<WeeklyChallengeManager>();
            if (_wcManager.IsReady)
            {
                InstantiateOnPropertyChanged("WeeklyChallengeReady");
            }
            else
            {
                _wcManager.OnPropertyChanged += InstantiateOnPropertyChanged;
            }
        }
    }

    private void InstantiateOnPropertyChanged(string propertyName)
    {
        if (propertyName == "WeeklyChallengeReady" && !HasInstantiatedAll && !_hasInstantiated)
        {
            _hasInstantiated = true;
            foreach (var prefabResource in FeaturePrefabs)
            {
                 var go = Instantiate(Resources.Load<GameObject>(prefabResource.prefabPath));
                 // Passing false keeps the prefab's local layout instead of its world position.
                 go.transform.SetParent(this.transform, false);
                _wcPositionDriver.SetActive(true);
                 if (prefabResource.SetChildIndex)
                 {
                     go.transform.SetSiblingIndex(prefabResource.ChildIndex);     
                 }
                 _wcManager.OnPropertyChanged -= InstantiateOnPropertyChanged;           
            }
        }
        else if (propertyName == "WeeklyChallengeNoChallengeAvailable")
        {
            // With no challenge, the driver stays hidden and no prefabs are created.
            _wcPositionDriver.SetActive(false);
            _wcManager.OnPropertyChanged -= InstantiateOnPropertyChanged;
        }
    }
}
