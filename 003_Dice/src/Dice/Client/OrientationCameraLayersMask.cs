/*
 * Switches the attached camera's culling mask between two inspector-set layer masks. It picks the
 * landscape mask when ScreenManager reports landscape, at Start and again on each
 * ScreenLayoutChangedEvent until the object is destroyed.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	[RequireComponent(typeof(Camera))]
	public class OrientationCameraLayersMask : MonoBehaviour
	{

		[SerializeField] LayerMask _portraitMask;
		[SerializeField] LayerMask _landscapeMask;
		private Camera _camera;
		private IDomainEventHandler<ScreenLayoutChangedEvent> _layoutChangedHandler;

		// Use this for initialization
		void Start ()
		{
			_camera = GetComponent<Camera>();
			this.UpdateMask();
			_layoutChangedHandler = DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>((evt) => 
			{
				this.UpdateMask();
			});
		}

		void OnDestroy ()
		{
			// Unregistering stops later layout events from calling UpdateMask on a destroyed
			// camera.
			DomainEvents.UnregisterDomainEventHandler(_layoutChangedHandler);
		}
		
		private void UpdateMask()
		{
			if (CommonServiceFactory.GetService<ScreenManager>().IsLandscape)
			{
				_camera.cullingMask = _landscapeMask.value;
			}
			else
			{
				_camera.cullingMask = _portraitMask.value;
			}
		}
	}
}
