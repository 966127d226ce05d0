using UnityEngine;

/// <summary>
/// Fades this object in as it is dragged away from where it started, and tells its components
/// (OnClosestTargetDidChange) which target it is being dragged towards.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class ChangeAlphaWithDragDistance : MonoBehaviour
{
    public Transform[] Targets;
    public float FullAlphaDistance = 100f;

    private CanvasGroup _canvasGroup;
    private Vector3 _startPosition;
    private Transform _closestTarget;

    private void Start()
    {
        _canvasGroup = GetComponent<CanvasGroup>();
        _startPosition = transform.position;
    }

    private void Update()
    {
        _canvasGroup.alpha = Mathf.Clamp01(Vector3.Distance(transform.position, _startPosition) / FullAlphaDistance);
        if (Targets == null)
        {
            return;
        }

        Transform closest = null;
        foreach (var target in Targets)
        {
            if (target != null && (closest == null || Vector3.Distance(transform.position, target.position) < Vector3.Distance(transform.position, closest.position)))
            {
                closest = target;
            }
        }
        if (closest != _closestTarget)
        {
            _closestTarget = closest;
            SendMessage("OnClosestTargetDidChange", closest, SendMessageOptions.DontRequireReceiver);
        }
    }
}
