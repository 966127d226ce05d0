using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RentaFen
{
	/// <summary>
	/// A collection binding manages the presence of child GameObjects inside it
	/// based on the items in the associated collection object.
	/// </summary>
	public partial class CollectionBinding : PropertyBinding
	{
		protected System.Collections.Generic.IEqualityComparer<System.Object> itemsComparer = null;
		protected bool hasSoughtItemsComparer = false;

		/// <summary>
		/// Holds only the latest collection received while inactive; a newer one replaces an older
		/// one that was never applied.
		/// </summary>
		protected System.Collections.IEnumerable _pendingValue;
		protected bool _hasStarted = false;
		protected bool _isHandlingNewValue = false;

		[Tooltip("The prefab that will be instantiated for each item in the bound collection")]
		public GameObject itemPrefab;
		[Tooltip("When items are removed from the collection, should they segue away with animation or simply disappear?")]
		public bool segueObsoleteItems;
		[Tooltip("When items are added to the collection, should they segue in with animation or simply appear?")]
		public bool segueNewItems;
		[Tooltip("If using segue new items, should this only apply to items added after the initial load?")]
		public bool segueNewItemsOnlyAddedLater = false;
		[Tooltip("Should only the 1st item in the collection initially be an active GameObject, with all others initially inactive?")]
		public bool onlyFirstActive = false;
		[Tooltip("When instantiating new items, should they be inserted just before the last child? This is useful for inserting between static spacers, for example.")]
		public bool insertNewItemsBeforeEnd = false;
		[Tooltip("If instantiated children have binding tags, set them to their index within the collection?")]
		public bool setChildBindingTags = false;
		[Tooltip("When new items are received from a ViewModel, spread their creation out across multiple frames by, at most, this amount per frame")]
		public int maxItemsToInstantiatePerFrame;
		[Tooltip("If specified, then each instantiated item will have its Segue components set to segue relative to this RectTransform")]
		public RectTransform itemsSegueRelativeTo = null;
		protected Dictionary<System.Object, GameObject> items = new Dictionary<System.Object, GameObject>();
		protected List<System.Object> obsoleteKeys = new List<System.Object>();
		protected List<GameObject> obsoleteItems = new List<GameObject>();
		protected bool isFirstBind = true;

		protected override void Start()
		{
			base.Start();

			if (ItemPrefab() == null)
			{
				Debug.LogWarning("CollectionBinding has no itemPrefab assigned so it won't do anything", this);
			}

			// OnEnable runs before Start on first activation and skips its servicing then, so
			// Start applies any stored value.
			_hasStarted = true;
			ServicePendingData();
		}

		/// <summary>
		/// Applies a collection that arrived while this object was inactive, since StartCoroutine
		/// cannot run then.
		/// </summary>
		protected virtual void OnEnable()
		{
			if (_hasStarted)
			{
				ServicePendingData();
			}
		}

		private void OnDisable()
		{
			// Clears the in-progress flag so it does not stay set when deactivation cuts off a
			// running HandleNewValue coroutine.
			_isHandlingNewValue = false;
		}

		/// <summary>
		/// Subclasses may pick a prefab per item; this version ignores val and always returns
		/// itemPrefab.
		/// </summary>
		protected virtual GameObject ItemPrefab(System.Object val = null)
		{
			return itemPrefab;
		}

		protected override void ReceiveValue(System.Object val)
		{
			IEnumerable collection = val as IEnumerable;

			if (collection == null)
			{
				Debug.LogWarning("CollectionBinding is bound to a property that isn't enumerable and will be ignored", this);
				return;
			}

			// PERF - This property is usually going to be called a LOT by nature of the CollectionBinding - once per item in the collection.
			// Is there a way to have the property only called once per collection in the ViewModel, or something like that?
			if (isActiveAndEnabled)
			{
				// Handling runs as a coroutine so that creation can be spread over frames.
				StartCoroutine(HandleNewValue(collection));
			}
			else
			{
				// Applied by ServicePendingData on the next OnEnable, or in Start.
				_pendingValue = collection;
			}
		}

		/// <summary>
		/// Waits for the view model's transition to end, plus one more frame, before destroying its
		/// GameObject.
		/// </summary>
		protected IEnumerator DestroyAfterTransition(ViewModel vm)
		{
			while (vm.IsTransitioning)
			{
				yield return null;
			}
			yield return null;
			vm.DestroyGameObject();
		}

		/// <summary>
		/// Services the received pending data that we stored from ReceiveValue when the CollectionBinding wasn't running in the Unity scene.
		/// Clears the pending data after the collection HandleNewValue coroutine is initiated
		/// </summary>
		protected virtual void ServicePendingData()
		{
			if (_pendingValue != null)
			{
				StartCoroutine(HandleNewValue(_pendingValue));
				// Cleared once the coroutine starts, so the same collection is not handled again
				// on a later enable.
				_pendingValue = null;
			}
		}
	}
}
