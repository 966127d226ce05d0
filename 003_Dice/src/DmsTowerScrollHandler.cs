/*
 * Scrolls the attached ScrollRect to the top the first time a tower view reports ready after
 * startup or after each new tower is set. A flag is armed by the NewTowerSetEvent handler and
 * consumed by the TowerViewReadyEvent handler, so later ready events for the same tower leave the
 * scroll position alone.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class DmsTowerScrollHandler : MonoBehaviour 
{
    private bool _applyScrollWhenReady;
    private IDomainEventHandler<DMSTowerViewModel.NewTowerSetEvent> _newTowerSetHandler;
    private IDomainEventHandler<DMSTowerViewModel.TowerViewReadyEvent> _towerViewReadyHandler;

	void Awake () 
    {
        // The flag is armed here so the very first ready event also scrolls, even before any
        // NewTowerSetEvent arrives.
        _applyScrollWhenReady = true;
        _newTowerSetHandler = DomainEvents.RegisterDomainEventHandler<DMSTowerViewModel.NewTowerSetEvent>(evt => {
            _applyScrollWhenReady = true;
        });
        _towerViewReadyHandler = DomainEvents.RegisterDomainEventHandler<DMSTowerViewModel.TowerViewReadyEvent>(evt => {
            if (_applyScrollWhenReady) {
                // A vertical normalized position of 1 is the top of a ScrollRect.
                GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                _applyScrollWhenReady = false;
            }
        });
	}

    void OnDestroy()
    {
        // Both handlers capture this component, so they are unregistered when it is destroyed.
        DomainEvents.UnregisterDomainEventHandler(_newTowerSetHandler);
        DomainEvents.UnregisterDomainEventHandler(_towerViewReadyHandler);
    }
}
