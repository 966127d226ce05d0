/*
 * Moves this UI object into a named docking port chosen by screen orientation, at Start and on
 * each ScreenLayoutChangedEvent, and does nothing when the orientation hasn't changed since the
 * last dock. Ports are OrientationDockingPort objects matched on name and landscape flag, looked
 * up through FindObjectsOfType and cached once found. Docking takes the object's ViewModel out of
 * RootViewStack, stretches it over the port, copies the port's layer down the whole hierarchy,
 * tells the port's ViewModelVisibilityGroup, and hides the ViewModel in portrait unless
 * _stayActiveInPortrait is set.
 */
using UnityEngine;
using System.Collections.Generic;
using TorneVik.Common;
using TorneVik.Client.Services;
using System.Linq;
using RentaFen;
using UnityEngine.UI;

namespace Dice.Client
{
	/// <summary>
	/// moves an object to a orientation docking port (container object) when orientation changes
	/// </summary>
	public class OrientationDocker : MonoBehaviour
	{
		[SerializeField]
		private string _dockingPortName;

		[SerializeField]
		private bool _stayActiveInPortrait;

		private RectTransform _landscapeDockingPort;
		private RectTransform _portraitDockingPort;

		private RectTransform _rectTransform;

		/// <summary>
		/// Starts false, so a Start in portrait docks nothing and the object stays where it was
		/// placed.
		/// </summary>
		private bool _isLandscape;
		private IDomainEventHandler<ScreenLayoutChangedEvent> _layoutChangedHandler;

		private void Start()
		{
			_rectTransform = GetComponent<RectTransform>();
			Dock();

			_layoutChangedHandler = DomainEvents.RegisterDomainEventHandler<ScreenLayoutChangedEvent>(evt => Dock());
		}

		private void OnDestroy()
		{
			DomainEvents.UnregisterDomainEventHandler(_layoutChangedHandler);
		}

		/// <summary>
		/// calcs min anchor y value so that it appears after (above) a bannerad if available in the scene
		/// </summary>
		/// <returns>The anchor for ads.</returns>
		private Vector2 ComputeMinAnchorForAds()
		{
			// Returns 120 canvas units as a fraction of the core canvas height: a height of 1920
			// gives an anchor y of 0.0625.
			Vector2 result = new Vector2(0, 120 / CommonServiceFactory.GetService<RootCanvasInfoService>().CoreCanvasSizeDelta.y);
			return result;
		}

		private void Dock()
		{
			bool isLandscape = CommonServiceFactory.GetService<ScreenManager>().IsLandscape;

			if (_isLandscape != isLandscape)
			{
				RectTransform dockingPort = isLandscape ? LandscapeDockingPort : PortraitDockingPort;

				// _isLandscape is still updated below, so a missing port isn't searched for again
				// until the orientation flips away and back.
				if (dockingPort == null)
				{
					Debug.LogWarning("OrientationDocker can't find a port named [" + _dockingPortName + "] to dock into", this);
				}
				else
				{
					RootViewStack rootViewStack = CommonServiceFactory.GetService<RootViewStack>();

					ViewModel viewModel = GetComponent<ViewModel>();
					if (viewModel != null)
					{
						rootViewStack.Remove(viewModel);
					}

					_rectTransform.SetParent(dockingPort);
					// Sibling index 0 puts it first under the port, so UI drawn in hierarchy order
					// renders it behind the port's other children.
					_rectTransform.SetSiblingIndex(0);

					Vector2 anchorMin = Vector2.zero;

					_rectTransform.anchorMin = anchorMin;
					_rectTransform.anchorMax = Vector2.one;

					// With anchors at 0 and 1, a zero size delta makes the object fill the port
					// exactly.
					_rectTransform.sizeDelta = Vector2.zero;
					_rectTransform.localScale = Vector3.one;

					SetLayer(gameObject, dockingPort.gameObject.layer);

					ViewModelVisibilityGroup vmvg = dockingPort.GetComponent<ViewModelVisibilityGroup>();
					if (vmvg != null)
					{
						vmvg.HandleChildAdded(gameObject);
					}

					// Only done for portrait; the landscape dock leaves the ViewModel's visibility
					// as it was.
					if (!isLandscape && viewModel != null && !_stayActiveInPortrait)
					{
						viewModel.IsVisible = false;
					}
				}

				_isLandscape = isLandscape;
			}
		}

		/// <summary>
		/// set the layer on the docked object and all its kids
		/// </summary>
		/// <param name="go">Go.</param>
		private void SetLayer(GameObject go, int layer)
		{
			go.layer = layer;

			foreach (Transform t in go.transform.Children())
			{
				SetLayer(t.gameObject, layer);
			}
		}

		private RectTransform LandscapeDockingPort
		{
			get
			{
				// A failed search leaves the field null, so the next call searches again.
				if (_landscapeDockingPort == null)
				{
					_landscapeDockingPort = FindDockingPort(_dockingPortName, true);
				}

				return _landscapeDockingPort;
			}
		}

		private RectTransform PortraitDockingPort
		{
			get
			{
				if (_portraitDockingPort == null)
				{
					_portraitDockingPort = FindDockingPort(_dockingPortName, false);
				}

				return _portraitDockingPort;
			}
		}

		private RectTransform FindDockingPort(string portName, bool landscape)
		{
			RectTransform result = null;

			// Takes the first match when several ports share a name and orientation, and returns
			// null when none is found.
			OrientationDockingPort port = FindObjectsOfType<OrientationDockingPort>().FirstOrDefault(x => x.DockingPortName == portName && x.IsLandscape == landscape);

			if (port != null)
			{
				result = port.GetComponent<RectTransform>();
			}

			return result;
		}
	}
}
