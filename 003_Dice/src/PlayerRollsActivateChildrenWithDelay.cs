using UnityEngine;
using TorneVik.Client.Services;
using RentaFen;

public class PlayerRollsActivateChildrenWithDelay : ActivateChildrenWithDelay
{
    [SerializeField]
    private int _dieIndex;
    private bool _staggeredActivationEnabled = true;

    /// <summary>
    /// On each roll event, when this object is active and HeldDice at _dieIndex is 0, the delayed
    /// activation replays. _dieIndex must be a valid index into HeldDice.
    /// </summary>
    protected virtual void Awake()
    {
        DomainEvents.RegisterDomainEventHandler<PlayerRollsSkipAnimEvent>(
            (evt) =>
            {
                _staggeredActivationEnabled = !evt.SkipRollAnimation;

                if (gameObject.activeInHierarchy && evt.HeldDice[_dieIndex] == 0)
                {
                    // as there is a predefined order of activation in other cases, we need to mimicking it here.
                    // deactivate active children without an enabled activation binding and restart the delayed activation.
                    for (int i = transform.childCount - 1; i >= 0; i--)
                    {
                        GameObject childGO = transform.GetChild(i).gameObject;
                        // When the animation is skipped, no child is reset here.
                        if (!evt.SkipRollAnimation && childGO.activeInHierarchy)
                        {
                            ActiveBinding actBinding = childGO.GetComponent<ActiveBinding>();
                            if (actBinding == null || !actBinding.enabled)
                                childGO.SetActive(false);
                            else
                                actBinding.ForceUpdate();

                            StartCoroutine(ActivateChildren());
                        }
                    }
                }
            }
        );
    }

    /// <summary>
    /// While skipping, all children appear immediately, and bound children set themselves.
    /// </summary>
    protected override void OnEnable()
    {
        if (_staggeredActivationEnabled)
            base.OnEnable();
        else // when staggered activation is not used, we should make the bindings handle the situation
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                ActiveBinding actBinding = transform.GetChild(i).GetComponent<ActiveBinding>();
                if (actBinding == null || !actBinding.enabled)
                    transform.GetChild(i).gameObject.SetActive(true);
                else
                    actBinding.ForceUpdate();
            }
        }

    }
}
