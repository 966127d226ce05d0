using System.Collections;
using UnityEngine;
using TorneVik.Common;

namespace Dice.Client
{
	/// <summary>
	/// Registers under its placement tag so a LoadSource, including one from a scene loaded later,
	/// can be parented under it.
	/// </summary>
	public class LoadDestination : MonoBehaviour
	{
		#pragma warning disable 649
		[SerializeField] string _placementTag = string.Empty;
		#pragma warning restore 649

		/// <summary>
		/// Holds one entry per tag. A later destination with the same tag replaces the earlier one.
		/// </summary>
		static System.Collections.Generic.Dictionary<string,LoadDestination> _activeOnLoadParents = new System.Collections.Generic.Dictionary<string, LoadDestination>();

		/// <summary>
		/// Retrieves the active instance of LoadDestination given a matching PlacementTag.  This is used
		/// by LoadSource to determine where to dock when the scene loads up.  Can search for an active 
		/// LoadDestination in the Editor.
		/// </summary>
		/// <param name="placementTag">The PlacementTag of the LoadDestination desired.</param>
		/// <returns>A LoadDestination or null.</returns>
		public static LoadDestination GetParent(string placementTag)
		{
			var result = (LoadDestination)null;

			// Outside play mode the registry may be empty, so the scene is searched and the first
			// match wins.
			if (!Application.isPlaying)
			{
				// Search in the editor
				var loadDestinationsInScene = FindObjectsOfType<LoadDestination>();

				for (int counter = 0; counter < loadDestinationsInScene.Length; ++counter)
				{
					var currentItem = loadDestinationsInScene[counter];

					if (currentItem._placementTag == placementTag)
					{
						result = currentItem;
						break;
					}
				}
			}
			else
			{
				// Leaves result null when no destination has registered the tag.
				_activeOnLoadParents.TryGetValue(placementTag, out result);
			}

			return result;
		}

		// Use when active at start
		void Awake()
		{
			_activeOnLoadParents[_placementTag] = this;
		}
	}

	public class LoadSource : MonoBehaviour 
	{
		public GameObject destroyOnLoadComplete;
		#pragma warning disable 649
		[SerializeField] bool _prewarm;
		[SerializeField, Tooltip("Should this object stay active and visible after being loaded?")] bool _stayVisibleOnLoad;
		[SerializeField] string _placementTag = string.Empty;
		#pragma warning restore 649

		void Awake()
		{
			// docking is done here because the first Update of the loading scene may happen after Awake of this scene
			BroadcastMessage("OnLoaded", SendMessageOptions.DontRequireReceiver);

			if (Dock())
			{
				if (destroyOnLoadComplete != null)
				{
					// Destroyed only when docking succeeded. Otherwise it stays.
					Destroy(destroyOnLoadComplete);
					destroyOnLoadComplete = null;
				}
			}

			// Without prewarm or stay-visible, the object is deactivated at once and its view
			// models are reported as loaded now.
			if (!_prewarm && !_stayVisibleOnLoad)
			{
				var child1s = GetComponents<RentaFen.ViewModel>();

				this.gameObject.SetActive(false); // make sure it doesn't get initialized until view calls it
				if (child1s != null)
				{
					foreach (var childVm in child1s)
					{
						CommonServiceFactory.GetService<SceneLoader>().HandleViewModelLoaded(childVm);
					}
				}
			}
		}

		public bool Dock()
		{
			var result = false;
			var dockingTarget = LoadDestination.GetParent(_placementTag);

			if (dockingTarget != null)
			{
				transform.SetParent(dockingTarget.transform, false);
				result = true;
			}

			return result;
		}

		void Start()
		{
			// A prewarmed object stays active for one frame so it can initialize, then it is
			// hidden.
			if (_prewarm)
			{
				StartCoroutine(DeactivateNextFrame());
			}
		}
		
		IEnumerator DeactivateNextFrame()
		{
			yield return null;

			var viewModel = GetComponent<RentaFen.ViewModel>();
			// A view model that stays active when out is hidden through IsVisible instead of being
			// deactivated.
			if (viewModel != null && viewModel.stayActiveWhenOut)
			{
				if (!_stayVisibleOnLoad)
				{
					viewModel.IsVisible = false;
				}
			}
			else if (!_stayVisibleOnLoad)
			{
				gameObject.SetActive(false);
			}

			if (viewModel != null)
			{
				CommonServiceFactory.GetService<SceneLoader>().HandleViewModelLoaded(viewModel);
			}
		}
	}
}
