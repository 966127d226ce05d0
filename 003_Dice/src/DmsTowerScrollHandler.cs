using UnityEngine;
using TorneVik.Client.Services;
using UnityEngine.UI;

[RequireComponent(typeof(ScrollRect))]
public class DmsTowerScrollHandler : MonoBehaviour 
{
    private bool _applyScrollWhenReady;

	/// <summary>
	/// Scrolls to the top once per new tower. NewTowerSetEvent arms the flag and the next
	/// TowerViewReadyEvent consumes it; later ready events leave the position alone.
	/// </summary>
	void Awake () 
    {
        _applyScrollWhenReady = true;
        DomainEvents.RegisterDomainEventHandler<DMSTowerViewModel.NewTowerSetEvent>(evt => {
            _applyScrollWhenReady = true;
        });
        DomainEvents.RegisterDomainEventHandler<DMSTowerViewModel.TowerViewReadyEvent>(evt => {
            if (_applyScrollWhenReady) {
                GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
                _applyScrollWhenReady = false;
            }
        });
	}
}
