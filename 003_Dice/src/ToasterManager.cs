/*
 * Queues toasts and shows them one at a time in a single view instantiated from the CustomToast
 * resource under the object tagged Toasts. Enqueueing starts the sequence when nothing is showing.
 * Each shown toast starts an expiry timer; when it fires, or when DismissToast is called, the view
 * transitions out and Next shows the following toast. When the queue is empty, Next destroys the
 * view and clears the showing flag. On Start the manager registers itself as a service and queues
 * a scratcher toast when the Scratchers inventory count does not fall.
 */
using System.Collections.Generic;
using UnityEngine;
using TorneVik.Common;
using System.Collections;
using TorneVik.Client.Services;
using Dice.Client;

[RegisteredSingleton]
public class ToasterManager : MonoBehaviour
{
	Queue<Toast> toasts;
	private GameObject _toastPrefab;
	private AchievementToastViewModel _activeToast;
	/// <summary>
	/// Seconds each toast stays up before TimedExpire starts the dismissal.
	/// </summary>
	private static int _toastTime = 5;
	
	private Coroutine _dismissCoroutine;
	
	private Coroutine _expireCoroutine;
	
	/// <summary>
	/// True from the first Next until Last. While it is true, Enqueue only adds to the queue and
	/// the running sequence picks up the new toasts.
	/// </summary>
	private bool _showing;
	
	private Toast _currentToast;
	public Toast CurrentToast {
		get { return _currentToast; }
	}

	public GameObject ToastGameObject { get; set; }

	private void Start()
	{
		toasts = new Queue<Toast>();
		CommonServiceFactory.Register(this);
		_toastPrefab = Resources.Load<GameObject>("CustomToast");
		ToastGameObject = GameObject.FindGameObjectWithTag("Toasts");

		//Register to event - if a scratcher is received then queue a toast
		DomainEvents.RegisterDomainEventHandler<InventoryItemUpdatedEvent> (evt => {

			// A falling count stops here. A rise from 2 to 5 queues a ScratcherToast for 3.
			if (evt.InventoryItem.Quantity < evt.PreviousQuantity) {
				// Not interested in the reduction in the number of a particular scratcher
				return;
			}
			if (evt.InventoryItem.CommodityKey == "Scratchers") {
				//Advise to create and queue the toast
				Enqueue(new ScratcherToast(evt.InventoryItem.Quantity - evt.PreviousQuantity));
			}
		});
	}

	public void Enqueue(params Toast[] toasts)
	{
		for (var i = 0; i < toasts.Length; i++)
		{
			this.toasts.Enqueue(toasts[i]);
		}
		if (!_showing) {
			Next();
		}
	}

	public void Enqueue(List<Toast> toasts)
	{
		foreach (var toast in toasts)
		{
			this.toasts.Enqueue(toast);
		}
		if (!_showing) {
			Next();
		}
	}

	/// <summary>
	/// With no current toast and a queued one, the first toast is shown. With both, the view moves
	/// on to the queued toast. With an empty queue, the view is torn down.
	/// </summary>
	private void Next() { 
		_showing = true;
		// Still holds the toast just dismissed, which is how a follow-on toast is told apart from
		// the first.
		var current = _currentToast;
		var next = toasts.Count == 0 ? null : toasts.Dequeue();
		if (current == null && next != null)
		{
			First(next);
		}
		else if (current != null && next != null)
		{
			Next(next);
		}
		else
		{
			Last();
		}
	}

	private void Next(Toast next) {
		_currentToast = next;
		if (_activeToast == null) {
			var toast = Instantiate(_toastPrefab);
			toast.transform.parent = ToastGameObject.transform;
			_activeToast = toast.GetComponent<AchievementToastViewModel>();
			_expireCoroutine = StartCoroutine(TimedExpire());
		} else {
			// Reuses the live view for the new toast instead of creating another one.
			_activeToast.Transition();
			_expireCoroutine = StartCoroutine(TimedExpire());
		}
			
	}

	private void First(Toast next)
	{
		_currentToast = next;
		if (_activeToast == null) {
			var toast = Instantiate(_toastPrefab);
			// Passing false keeps the prefab's local layout under the toasts container instead of
			// preserving its world position.
			toast.transform.SetParent(ToastGameObject.transform, false);
			_activeToast = toast.GetComponent<AchievementToastViewModel>();
			_activeToast.Transition(null, false);
			_expireCoroutine = StartCoroutine(TimedExpire());
		} else {
			_activeToast.Transition();
			_expireCoroutine = StartCoroutine(TimedExpire());
		}
	}

	private void Last()
	{
		if (_activeToast != null)
		{
			// Both references are cleared below so the next Enqueue creates a fresh view.
			Destroy(_activeToast.gameObject);
		}
		
		_currentToast = null;
		_activeToast = null;
		_showing = false;
	}

	public IEnumerator TimedExpire()
	{
		yield return new WaitForSeconds(_toastTime);
		_expireCoroutine = null;
		_dismissCoroutine = StartCoroutine(Dismiss());
	}

	public void DismissToast()
	{
		// Cancels the pending timeout so that it cannot start a second dismissal later.
		if (_expireCoroutine != null)
			StopCoroutine(_expireCoroutine);
		_expireCoroutine = null;
		StartCoroutine(Dismiss());
	}

	private IEnumerator Dismiss() {

		if (_dismissCoroutine != null)
			StopCoroutine(_dismissCoroutine);
		_dismissCoroutine = null;

		if (_activeToast != null) {
			_activeToast.TransitionOut();
			// Waits frame by frame until the out transition ends or the view is gone, then
			// advances the queue.
			while (_activeToast != null && _activeToast.IsTransitioning)
				yield return null;
		}
		Next();
	}
}
