using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TorneVik.Common;

namespace RentaFen
{
	public class MixedCollectionBinding : CollectionBinding
	{
		[Tooltip("The prefabs that will be instantiated for each item in the bound collection, if that type has an appropriate MixedCollectionBindingType attribute.")]
		public GameObject[] allowableItems;

		private Dictionary<Type, GameObject> _itemLookup;

		/// <summary>
		/// Awake runs before Start, so the lookup and fallback prefab exist before the base Start
		/// checks ItemPrefab.
		/// </summary>
		private void Awake()
		{
			_itemLookup = new Dictionary<Type, GameObject>();

			if (itemPrefab == null)
			{
				// When itemPrefab is unset, allowableItems must not be empty, or First throws.
				itemPrefab = allowableItems.First();
			}

			foreach (GameObject go in allowableItems)
			{
				var supportedTypes = FindSupportedTypes(go);

				foreach (var t in supportedTypes)
				{
					// Add throws if two prefabs claim the same type, so each type must belong to
					// one prefab.
					_itemLookup.Add(t, go);
				}
			}
		}

		protected override GameObject ItemPrefab(object val)
		{
			if (val == null)
			{
				return itemPrefab;
			}

			GameObject go;

			// Matches the exact runtime type only; a subclass does not match its base type's
			// entry.
			if (_itemLookup.TryGetValue(val.GetType(), out go) == false)
			{
				Debug.LogWarning("CollectionBinding has tried to fetch a prefab for a type it does not support: " + val.GetType().Name);
				return itemPrefab;
			}

			return go;
		}

		/// <summary>
		/// Will find the types within the given GameObject based on it's ViewModel's supported types
		/// Returns a empty collection if no supported types can be found.
		/// </summary>
		/// <param name="item">The GameObject to search for a ViewModel component.</param>
		public static IEnumerable<System.Type> FindSupportedTypes(GameObject item)
		{
			if (item == null)
			{
				return Enumerable.Empty<Type>();
			}

			var vm = item.GetComponentInChildren<ViewModel>(true);

			if (vm == null)
			{
				return Enumerable.Empty<Type>();
			}

			// The ViewModel within the item cannot support any types it doesnt have a SetData method to accept
			var setData = vm.GetType().GetMethod("SetData");

			if (setData == null)
			{
				return Enumerable.Empty<Type>();
			}

			var supportedTypes = Attribute.GetCustomAttribute(setData, typeof(SupportedDataTypes)) as SupportedDataTypes;

			if (supportedTypes == null)
			{
				return Enumerable.Empty<Type>();
			}

			return supportedTypes.bindingTypes.AsEnumerable();
		}
	}
}
