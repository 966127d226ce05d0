/*
 * Loads prefabs from Resources and parents them under this object once featureName is enabled.
 * Awake tries immediately. If prefabs remain, each FeaturesUpdatedEvent retries, or sets a flag
 * for OnEnable while the object is inactive. After one successful pass, nothing more is created.
 */
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class InstantiateIfFeature : MonoBehaviour
{
    [System.Serializable]
    public class PrefabResource
    {
        public string prefabPath;
        public bool SetChildIndex;
        public int ChildIndex;
    }

    public string featureName;
#pragma warning disable 649
    [SerializeField] List<PrefabResource> _featurePrefabs = new List<PrefabResource>();
#pragma warning restore 649

    public List<PrefabResource> FeaturePrefabs
    {
        get { return _featurePrefabs; }
    }

    bool _haveFeaturesChanged;
    bool _hasInstantiated;
    /// <summary>
    /// This reference is kept only so OnDestroy can unregister it; the handler stays registered
    /// after instantiation, and later events reach Instantiate and do nothing.
    /// </summary>
    IDomainEventHandler<FeaturesUpdatedEvent> _featuresUpdatedHandler;

    void Awake()
    {
        Instantiate();

        // The update handler is registered only when prefabs are configured and not yet instantiated, and it is removed in
        // OnDestroy.
        if (!HasInstantiatedAll)
        {
            _featuresUpdatedHandler = DomainEvents.RegisterDomainEventHandler<FeaturesUpdatedEvent>(evt =>
            {
                if (isActiveAndEnabled)
                {
                    Instantiate();
                }
                else
                {
                    _haveFeaturesChanged = true;
                }
            });
        }
    }

    /// <summary>
    /// True when no prefabs are configured or they have already been instantiated.
    /// </summary>
    protected bool HasInstantiatedAll
    {
        get { return _featurePrefabs.Count == 0 || _hasInstantiated; }
    }

    void OnEnable()
    {
        if (_haveFeaturesChanged)
        {
            Instantiate();
        }
    }

    void OnDestroy()
    {
        if (_featuresUpdatedHandler != null)
        {
            DomainEvents.UnregisterDomainEventHandler(_featuresUpdatedHandler);
        }
    }

    protected virtual void Instantiate()
    {
        if (!HasInstantiatedAll && Singleton<FeatureService>.Instance.HasFeature(featureName))
        {
            foreach (var prefab in _featurePrefabs)
            {
                // Called with an argument, this resolves to Unity's Object.Instantiate rather than
                // the parameterless method of this class.
                GameObject gameObject = Instantiate(Resources.Load<GameObject>(prefab.prefabPath));
                // Passing worldPositionStays as false keeps the prefab's local position, rotation
                // and scale under the new parent.
                gameObject.transform.SetParent(transform, false);

                if (prefab.SetChildIndex)
                {
                    // Indices are applied in list order, so a later prefab can shift an earlier
                    // one; a ChildIndex of 0 places this prefab first among its siblings.
                    gameObject.transform.SetSiblingIndex(prefab.ChildIndex);
                }
            }
            _hasInstantiated = true;
        }

        // The flag is reset even when the feature is off, so OnEnable tries again only after
        // another update event.
        _haveFeaturesChanged = false;
    }
}
