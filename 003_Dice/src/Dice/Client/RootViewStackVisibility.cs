/*
 * Shows this object's child renderers only while the view model above it is the new top view named
 * by a root view change event.
 */
using Dice.Client.Modules.UI;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	public class RootViewStackVisibility : MonoBehaviour
	{
		private RentaFen.ViewModel _attachedViewModel;
		private Renderer[] _renderers;
		private IDomainEventHandler<RootViewChangedEvent> _rootViewChangedHandler;

		void Start()
		{
			// Renderers are collected once here, so any added later are never toggled.
			_renderers = GetComponentsInChildren<Renderer>();
			_rootViewChangedHandler = DomainEvents.RegisterDomainEventHandler<RootViewChangedEvent>( (e) => {
				if (_attachedViewModel == null)
				{
					// Looked up on the first event and cached for later ones.
					_attachedViewModel = GetComponentInParent<RentaFen.ViewModel>();
				}
				for (var i = 0; i < _renderers.Length; i++)
					_renderers[i].enabled = e.NewView == _attachedViewModel;
			});
		}

		void OnDestroy()
		{
			DomainEvents.UnregisterDomainEventHandler( _rootViewChangedHandler );
		}
	}
}
