/*
 * Horizontal carousel that slides a GridLayoutGroup of MarqueeItem children so one item sits on a
 * focus target. Add and Remove only schedule a rescan of child items, which waits for Init to size
 * the cells and fetch the canvas service, then rebuilds the index list and focuses an item. Drags
 * from items move the content directly; releasing either snaps to the nearest item or, when fast,
 * steps to a neighbour. Focus changes animate through MoveToFocus, and with _infiniScroll the
 * items at the ends are rotated to the other side so scrolling never runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RentaFen;
using System.Linq;
using UnityEngine.UI;
using TorneVik.Client.Services;
using TorneVik.Common;

namespace Dice.Client
{
	public class Marquee : MonoBehaviour
	{
		/// <summary>
		/// Snapping stops once the focused item is within this horizontal distance of the focus
		/// target.
		/// </summary>
		private const float FocusDistanceEpsilon = 0.01f;
		/// <summary>
		/// Drag speed in canvas units per second at or above which releasing steps to a neighbour
		/// instead of snapping back.
		/// </summary>
		private const float MinDragSpeedForceAdvance = 200f;
		[SerializeField]
		[Tooltip("Fixed h:w aspect ratio for marquee items")]
		private float _fixedImageAspectRatio = 2.663889f;

		[SerializeField]
		private GridLayoutGroup _contentRoot;

		[SerializeField]
		private RectTransform _focusTarget;

		[SerializeField] // when true will leverage nearby items when swiping all the way to the start/end
		private bool _infiniScroll;

		[SerializeField]
		private float _autoAdvanceSeconds; // in seconds only 0 disables auto advance

		/// <summary>
		/// Items in sibling order; each item's MarqueeIndex equals its position here, kept by
		/// HandleItemsUpdated and ReindexItems.
		/// </summary>
		private List<MarqueeItem> _marqueeItems = new List<MarqueeItem>();
		private MarqueeItem _focusedItem;
		/// <summary>
		/// Started through MojoApplication, so it is stopped through MojoApplication as well.
		/// </summary>
		private Coroutine _moveToFocusRoutine;
		private RectTransform _contentRootTransform;
		/// <summary>
		/// Non-null while a rescan is pending, so several Add or Remove calls in one frame share
		/// one rescan.
		/// </summary>
		private Coroutine _itemsAddedRoutine;
		private float _dragSpeed;
		private bool _hasInitialized;
		private RootCanvasInfoService _rootCanvasInfo;
		/// <summary>
		/// Countdown read by AutoAdvance; HandleDrag resets it so touching the marquee delays the
		/// next automatic step.
		/// </summary>
		private float _secondsUntilAutoAdvance;
		private bool _recomputeCellSize;

		private void Awake()
		{
			_contentRootTransform = _contentRoot.GetComponent<RectTransform>();

			// Coroutines can't be started on an inactive object, so the resize is deferred to
			// OnEnable through _recomputeCellSize.
			DomainEvents.RegisterDomainEventHandler<BannerAdContainerChangedLayoutEvent>(evt => {
				if (isActiveAndEnabled)
				{
					StartCoroutine(ComputeCellSize());
				}
				else
				{
					_recomputeCellSize = true;
				}	
			});
		}

		private void OnEnable()
		{
			if (!_hasInitialized)
			{
				StartCoroutine(Init());
			}
			else if (_recomputeCellSize)
			{
				StartCoroutine(ComputeCellSize());
			}
			// A rescan pending when disabled was stopped with the object; schedule it again.
			if (_itemsAddedRoutine != null)
			{
				_itemsAddedRoutine = StartCoroutine(HandleItemsUpdated());
			}
            if (_autoAdvanceSeconds > 0)
            {
                StartCoroutine(AutoAdvance());
            }
		}

		public void Add(MarqueeItem item)
		{
            // Add and Remove ignore which item changed, because the rescan rereads every child
            // MarqueeItem.
            if (_itemsAddedRoutine == null && isActiveAndEnabled)
			{
				_itemsAddedRoutine = StartCoroutine(HandleItemsUpdated());
			}
		}

		public void Remove(MarqueeItem item)
		{
			if (_itemsAddedRoutine == null && isActiveAndEnabled)
			{
				_itemsAddedRoutine = StartCoroutine(HandleItemsUpdated());
			}
		}

		private IEnumerator HandleItemsUpdated()
		{
			// Waits for Init so cell size and the canvas service exist, then one more frame so the
			// hierarchy reflects the change.
			yield return new WaitUntil(() => _hasInitialized);

			yield return null;

			_marqueeItems.Clear();

			int i = 0;
			foreach (MarqueeItem item in GetComponentsInChildren<MarqueeItem>())
			{
				_marqueeItems.Add(item);
				item.MarqueeIndex = i++;
			}

			StartCoroutine(FocusItemAfterSetup());

			_itemsAddedRoutine = null;
		}

		public void HandleDrag(MarqueeItem item, Vector2 delta)
		{
			// either start drag or adjust position while drag is occurring
			// stop the coroutine that was pulling us to focus
			if (_moveToFocusRoutine != null)
			{
				MojoApplication.StopApplicationCoroutine(_moveToFocusRoutine);
				_moveToFocusRoutine = null;
			}

			// Pointer deltas are in screen pixels; converting to canvas units keeps the content
			// under the finger at any canvas scale.
			delta = _rootCanvasInfo.TransformScreenDeltaToCanvas(delta);

			Vector3 pos = _contentRootTransform.anchoredPosition;
			pos.x += delta.x;
			_contentRootTransform.anchoredPosition = pos;

			// Example: 5 canvas units in a 0.016 s frame gives 312.5, above 200, so releasing now
			// forces a step.
			_dragSpeed = delta.x / Time.deltaTime;
			_secondsUntilAutoAdvance = _autoAdvanceSeconds;
		}

		public void HandleEndDrag(MarqueeItem item)
		{
			if (Mathf.Abs(_dragSpeed) >= MinDragSpeedForceAdvance)
			{
				// Positive speed means the content moved right, bringing the previous item toward
				// the target.
				if (_dragSpeed > 0)
				{
					FocusPreviousItem();
				}
				else
				{
					FocusNextItem();
				}
			}
			else
			{
				// go back to pre-drag focus
				MarqueeItem focusedItem = FindFocusedItem();
				if (focusedItem != null)
				{
					FocusItem(focusedItem);
				}
			}
		}

		public void FocusNextItem()
		{
			if (_focusedItem != null)
			{
				int nextFocusIndex = _focusedItem.MarqueeIndex + 1;
				// Wraps past the last item to index 0; with 3 items, index 2 goes to 0.
				if (nextFocusIndex == _marqueeItems.Count)
				{
					nextFocusIndex = 0;
				}

				FocusItem(_marqueeItems[nextFocusIndex]);
			}
		}

		public void FocusPreviousItem()
		{
			if (_focusedItem != null)
			{
				int nextFocusIndex = _focusedItem.MarqueeIndex - 1;
				if (nextFocusIndex == -1)
				{
					nextFocusIndex = _marqueeItems.Count - 1;
				}

				FocusItem(_marqueeItems[nextFocusIndex]);
			}
		}

		public void FocusItem(MarqueeItem item)
		{
			if (_infiniScroll)
			{
				if (_focusedItem != null)
				{
					// Example with 5 items: moving from index 2 to 3 (at least 5 - 2) rotates the
					// first item to the end, so the target becomes index 2 again with items on
					// both sides.
					if (item.MarqueeIndex > _focusedItem.MarqueeIndex)
					{
						// moving to the end
						if (item.MarqueeIndex >= _marqueeItems.Count - 2)
						{
							ShuffleToEnd();
						}
					}
					else if (item.MarqueeIndex <= 1)
					{
						// moving to the beginning
						ShuffleToStart();
					}
				}
			}

			_focusedItem = item;

			if (_moveToFocusRoutine != null)
			{
				MojoApplication.StopApplicationCoroutine(_moveToFocusRoutine);
			}
			_moveToFocusRoutine = MojoApplication.StartApplicationCoroutine(MoveToFocus());
		}

		private void ShuffleToEnd()
		{
			MarqueeItem firstItem = _marqueeItems[0];

			if (firstItem != null && firstItem.transform != null)
			{
				// Reordering the transform moves it in the grid; the list and indices are then
				// updated to match.
				firstItem.transform.SetSiblingIndex(_marqueeItems.Count - 1);
				_marqueeItems.RemoveAt(0);
				_marqueeItems.Add(firstItem);

				ReindexItems();

				// move elements back, preventing visual shift to the sibling index change
				Vector2 pos = _contentRootTransform.anchoredPosition;
				// Example: with a 266 wide cell and 10 spacing, the content moves 276 units to
				// cancel the one-slot shift.
				pos.x += _contentRoot.cellSize.x + _contentRoot.spacing.x;
				_contentRootTransform.anchoredPosition = pos;

				// resetting the grid layout prevents pops as layout groups update
				_contentRoot.enabled = false;
				_contentRoot.enabled = true;

				Canvas.ForceUpdateCanvases();
			}
		}

		private void ShuffleToStart()
		{
			MarqueeItem lastItem = _marqueeItems[_marqueeItems.Count - 1];

			if (lastItem != null && lastItem.transform != null)
			{
				lastItem.transform.SetSiblingIndex(0);
				_marqueeItems.RemoveAt(_marqueeItems.Count - 1);
				_marqueeItems.Insert(0, lastItem);

				ReindexItems();

				// move elements back, preventing visual shift to the sibling index change
				Vector2 pos = _contentRootTransform.anchoredPosition;
				pos.x -= _contentRoot.cellSize.x + _contentRoot.spacing.x;
				_contentRootTransform.anchoredPosition = pos;

				// resetting the grid layout prevents pops as layout groups update
				_contentRoot.enabled = false;
				_contentRoot.enabled = true;

				Canvas.ForceUpdateCanvases();
			}
		}

		private void ReindexItems()
		{
			for (int i = 0; i < _marqueeItems.Count; i++)
			{
				_marqueeItems[i].MarqueeIndex = i;
			}
		}

		private IEnumerator MoveToFocus()
		{
			// Waits a frame so shuffles and cell resizes are applied before positions are read.
			yield return null;

			if (_focusedItem != null && _focusedItem.transform != null && _focusTarget != null)
			{
				// World-space gap between item and target; moving the content by its negative
				// lines them up.
				Vector3 offset = _focusedItem.transform.position - _focusTarget.position;

				Vector3 contentPos = _contentRootTransform.position;
				Vector3 desiredContentPos = contentPos - offset;

				// do as long as lerping doesn't land us close enough 
				float speed = 0;
				while (Mathf.Abs(desiredContentPos.x - contentPos.x) > FocusDistanceEpsilon)
				{
					// Eases toward the goal with 0.1 s smoothing; speed carries the velocity
					// between frames.
					contentPos.x = Mathf.SmoothDamp(contentPos.x, desiredContentPos.x, ref speed, 0.1f);

					Vector3 origContentRootTransform = _contentRootTransform.position;
					_contentRootTransform.position = new Vector3(contentPos.x, origContentRootTransform.y, origContentRootTransform.z);

					yield return null;

					// Recomputed each frame because the item's position may change while the
					// animation runs.
					offset = _focusedItem.transform.position - _focusTarget.position;
					contentPos = _contentRootTransform.position;
					desiredContentPos = contentPos - offset;
				}
			}

			_moveToFocusRoutine = null;
		}

		private MarqueeItem FindFocusedItem()
		{
			MarqueeItem focusedItem = null;
			Vector3 focusPos = _focusTarget.position;
			float closestDist = float.MaxValue;

			for (int i = 0; i < _marqueeItems.NullSafeCount(); i++)
			{
				MarqueeItem item = _marqueeItems[i];

				if (item != null && item.transform != null)
				{
					// Squared distance ranks items the same as distance without a square root; an
					// empty list returns null.
					float dist = (_marqueeItems[i].transform.position - focusPos).sqrMagnitude;
					if (dist < closestDist)
					{
						closestDist = dist;
						focusedItem = _marqueeItems[i];
					}
				}
			}

			return focusedItem;
		}

		private IEnumerator AutoAdvance()
		{
            if (_autoAdvanceSeconds > 0)
			{
            	while (true) // will continue until disabled
				{
					// Each cycle restarts the full wait, and a drag resets it mid-count.
					_secondsUntilAutoAdvance = _autoAdvanceSeconds;
					while (_secondsUntilAutoAdvance > 0)
					{
						_secondsUntilAutoAdvance -= Time.deltaTime;
						yield return null;
					}

					FocusNextItem();
				}
			}
		}

		private IEnumerator Init()
		{
			_rootCanvasInfo = CommonServiceFactory.GetService<RootCanvasInfoService>();

			// Cells are sized before _hasInitialized turns true, so a waiting rescan sees final
			// cell sizes.
			yield return StartCoroutine(ComputeCellSize());

			_hasInitialized = true;
		}

		private IEnumerator FocusItemAfterSetup()
		{
			yield return new WaitUntil(() => _marqueeItems.Count > 0);

			if (_marqueeItems.Count >= 5 && _infiniScroll)
			{
				// Fix the initial position of items for infini scroll marquees with 5 or more items
				// Assumes we start in the center position
				FocusItem(_marqueeItems[2]);
			}
			else
			{
				MarqueeItem focusedItem = FindFocusedItem();
				if (focusedItem != null)
				{
					FocusItem(focusedItem);
				}
			}
		}

		private IEnumerator ComputeCellSize()
		{
			// Two frames let this RectTransform's size update after enabling or a banner layout
			// change before its height is read.
			yield return null;
			yield return null;

			RectTransform xform = GetComponent<RectTransform>();
			// Cells take the full height with width scaled by the aspect ratio: a height of 100
			// gives cells 266.39 wide.
			_contentRoot.cellSize = new Vector2(_fixedImageAspectRatio * xform.rect.height, xform.rect.height);

			MarqueeItem focusedItem = FindFocusedItem();
			if (focusedItem != null)
			{
				FocusItem(focusedItem);
			}
		}
	}
}
