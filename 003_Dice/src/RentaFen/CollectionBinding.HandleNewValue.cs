using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace RentaFen
{
	public partial class CollectionBinding
	{
		/// <summary>
		/// Brings the children in line with the collection: children of items no longer in it go
		/// (seguing out first if segueObsoleteItems), new items get a child made from their prefab
		/// and handed the item with SetData, and the children are put in the collection's order.
		/// Items are matched with the view model's comparer for the property, if it has one.
		/// </summary>
		protected IEnumerator HandleNewValue(IEnumerable collection)
		{
			// One collection at a time; a newer one waits for the one in progress.
			while (_isHandlingNewValue)
			{
				yield return null;
			}
			_isHandlingNewValue = true;

			if (!hasSoughtItemsComparer)
			{
				hasSoughtItemsComparer = true;
				// A view model may match items its own way through a property named after the bound
				// one, e.g. BuddiesListComparer for BuddiesList.
				var comparerProp = viewModel == null ? null : viewModel.GetType().GetProperty(propertyName + "Comparer", BindingFlags.Public | BindingFlags.Instance);
				if (comparerProp != null)
				{
					itemsComparer = comparerProp.GetValue(viewModel, null) as IEqualityComparer<System.Object>;
				}
				if (itemsComparer != null)
				{
					items = new Dictionary<System.Object, GameObject>(items, itemsComparer);
				}
			}

			var newItems = new List<System.Object>();
			foreach (var item in collection)
			{
				newItems.Add(item);
			}
			var newKeys = new HashSet<System.Object>(newItems, itemsComparer);

			obsoleteKeys.Clear();
			obsoleteItems.Clear();
			foreach (var pair in items)
			{
				if (!newKeys.Contains(pair.Key))
				{
					obsoleteKeys.Add(pair.Key);
					obsoleteItems.Add(pair.Value);
				}
			}

			foreach (var key in obsoleteKeys)
			{
				items.Remove(key);
			}

			foreach (var obsolete in obsoleteItems)
			{
				var vm = obsolete == null ? null : obsolete.GetComponent<ViewModel>();
				if (segueObsoleteItems && vm != null && obsolete.activeInHierarchy)
				{
					vm.TransitionOut();
					StartCoroutine(DestroyAfterTransition(vm));
				}
				else if (obsolete != null)
				{
					Destroy(obsolete);
				}
			}

			var segueIn = segueNewItems && !(segueNewItemsOnlyAddedLater && isFirstBind);
			var created = 0;
			for (int i = 0; i < newItems.Count; i++)
			{
				var item = newItems[i];
				GameObject child;
				if (!items.TryGetValue(item, out child))
				{
					var prefab = ItemPrefab(item);
					if (prefab == null)
					{
						continue;
					}

					child = Instantiate(prefab, transform, false);
					items[item] = child;

					if (insertNewItemsBeforeEnd && transform.childCount > 1)
					{
						child.transform.SetSiblingIndex(transform.childCount - 2);
					}

					if (setChildBindingTags)
					{
						foreach (var binding in child.GetComponentsInChildren<CommandBinding>(true))
						{
							if (!string.IsNullOrEmpty(binding.bindingTag))
							{
								binding.bindingTag = i.ToString();
							}
						}
					}

					if (itemsSegueRelativeTo != null)
					{
						foreach (var segue in child.GetComponentsInChildren<BounceSegue>(true))
						{
							segue.segueRelativeTo = itemsSegueRelativeTo;
						}
					}

					var vm = child.GetComponentInChildren<ViewModel>(true);
					if (vm != null)
					{
						vm.SetData(item);
					}

					if (onlyFirstActive && i > 0)
					{
						child.SetActive(false);
					}
					else if (segueIn && vm != null)
					{
						child.SetActive(false);
						vm.Transition();
					}

					created++;
					if (maxItemsToInstantiatePerFrame > 0 && created % maxItemsToInstantiatePerFrame == 0)
					{
						yield return null;
					}
				}
				else if (itemsComparer != null)
				{
					// An item equal to an earlier one, under the comparer, takes its place, and the
					// child gets its newer data.
					items.Remove(item);
					items[item] = child;
					var vm = child.GetComponentInChildren<ViewModel>(true);
					if (vm != null)
					{
						vm.SetData(item);
					}
				}

				// Inserted before the end, children keep their places among the static ones.
				if (!insertNewItemsBeforeEnd && child != null)
				{
					child.transform.SetSiblingIndex(i);
				}
			}

			isFirstBind = false;
			_isHandlingNewValue = false;
		}
	}
}
