/*
 * Keeps the app's navigation as a stack of view entries, seeded with the main menu once the Views
 * service provides it. Views are pushed, popped, swapped or removed, and each change drives their
 * transitions. Most changes raise a RootViewChangedEvent with the new top view and depth. Isolated
 * entries are layered over the current view without transitioning it out, and are cleared when a
 * normal view is pushed over them. Update maps the hardware back key to dismissing an alert,
 * raising a back event, popping, or asking to exit at the root.
 */
using System.Collections;
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;


[RegisteredSingleton]
public class RootViewStack : MonoBehaviour
{
	/// <summary>
	/// The bottom entry is the main menu, pushed with AllowBack false. Popping never removes the
	/// last entry, but Remove can.
	/// </summary>
	private Stack<ViewEntry> _viewModels = new Stack<ViewEntry>();

    private AlertManager _alertManager;

	void Awake ()
	{
		CommonServiceFactory.Register(this);
	}

	// Use this for initialization
	IEnumerator Start ()
	{

		// Until the main menu exists the stack is empty and Current returns null.
		yield return new WaitWhile(() => CommonServiceFactory.GetService<Views>().MainMenu == null);
		var mainMenu = CommonServiceFactory.GetService<Views>().MainMenu;
		_viewModels.Push(new ViewEntry { View = mainMenu, AllowBack = false });
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Fetched on the first Update and then cached.
		if (_alertManager == null)
		{
			_alertManager = CommonServiceFactory.GetService<AlertManager>();
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (_alertManager.AlertVisible)
            {
                _alertManager.DismissCurrentAlert();
            }
            else if (CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>().IsVisible)
            {
                DomainEvents.Raise(new HardwareBackEvent());
            }
			else if (!CommonServiceFactory.GetService<OnboardingManager>().OnboardingInProgress)
			{
	            if (!CommonServiceFactory.GetService<NewUserExperienceManager>().IsVisible || NewUserExperienceManager.AllowHardwareBack)
	            {
		            // The depth is compared after raising the back event. If a handler changed the
		            // stack, that handler consumed the press and the default pop is skipped.
		            int count = _viewModels.Count;
		            DomainEvents.Raise(new HardwareBackEvent());
		            if (count != _viewModels.Count)
		            {
						return;
					}
	                // Above the root, the top view pops only if it allows back and is not
	                // navigation-locked. At the root, an exit confirmation is shown instead.
	                if (_viewModels.Count > 1)
	                {
	                    var curView = _viewModels.Peek();
	                    if (curView.AllowBack)
	                    {
	                        if (curView.View == null || !curView.View.IsNavigationLocked)
	                        {
	                            Pop(null);
	                        }
	                    }
	                }
	                else
	                {
	                    DomainEvents.Raise(new AlertEvent
	                        {
	                            Title = LocalizationManager.GetString("ExitApplicationTitle", "Exit?", "The title of the exit popup"),
	                            Message = LocalizationManager.GetString("ExitApplicationBody", "Would you like to exit?", "The body of the exit popup"),
	                            ActionLabel = LocalizationManager.GetString("ExitYes", "Exit", "The yes button label for the exit popup"),
	                            DeclineLabel = LocalizationManager.GetString("ExitNo", "Cancel", "The no button label for the exit popup" ),
	                            OnAccept = () =>
	                            {
	                                // On Android, accepting sends the activity to the background
	                                // with moveTaskToBack instead of quitting.
	                                if (Application.platform == RuntimePlatform.Android)
	                                {
	                                    AndroidJavaClass unityActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
	                                    AndroidJavaObject activity = unityActivity.GetStatic<AndroidJavaObject>("currentActivity");
	                                    activity.Call<bool>("moveTaskToBack", true);

									}
	                            },
	                            OnDismiss = () => { },
	                            IsConfirm = true
	                        });
	                }
	            }
			}
        }
	}

	public ViewModel Current
	{
		get
		{
			ViewModel ret = null;
			if (_viewModels.Count > 0)
			{
				var top = _viewModels.Peek();
				ret = top.View;
			}
			return ret;
		}
	}
	
	public void Push(ViewModel destination, bool isIsolated = false, bool allowBack = true)
	{
		Push(destination, isIsolated, allowBack, false);
	}

	IEnumerator RemoveIsolatedSource(ViewEntry isolatedSource, ViewModel destination)
	{
		// Waits one frame, then until the destination stops transitioning, before calling
		// TransitionOut(false) on the isolated view.
		yield return null;
		yield return new WaitWhile(() => destination.IsTransitioning);
		isolatedSource.View.TransitionOut(false);
	}

	/// <summary>
	/// A push is ignored if the destination is mid-transition or already on top, or if the top view
	/// is modal and the push is not isolated. An isolated push transitions only the destination in
	/// and leaves the source beneath it.
	/// </summary>
	public void Push(ViewModel destination, bool isIsolated, bool allowBack, bool ignoreOngoingTransition)
	{
		if (!destination.IsTransitioning && destination != Current)
		{
			if (_viewModels.Count > 0)
			{
				var sourceView = _viewModels.Peek().View;
				if (sourceView.IsModal && !isIsolated)
				{
					return;
				}
				if (isIsolated)
				{
					destination.Transition(null);
				}
				else
				{
					// Unless ignoreOngoingTransition is set, as by Swap and SwapTo, a push during
					// the source's transition is dropped.
					if (!ignoreOngoingTransition && sourceView.IsTransitioningInHierarchy) return;
					var sourceEntry = _viewModels.Peek();
					if (sourceEntry.IsIsolated)
					{
						// Each isolated entry on top is popped at once and transitioned out later
						// by RemoveIsolatedSource. The destination then transitions in on its own.
						// The loop relies on a non-isolated entry, such as the main menu, lying
						// beneath them.
						while (sourceEntry.IsIsolated)
						{
							StartCoroutine(RemoveIsolatedSource(sourceEntry, destination));
							_viewModels.Pop();
							sourceEntry = _viewModels.Peek();
						}
						destination.Transition(null);
					}
					else
					{
						sourceView.TransitionTo(destination);
					}
				}
			}
			_viewModels.Push(new ViewEntry{View = destination, IsIsolated = isIsolated, AllowBack = allowBack});
			DomainEvents.Raise(new RootViewChangedEvent{NewDepth = _viewModels.Count, NewView = destination, Transition = RootViewChangedEvent.TransitionType.Push});
		}
	}

	/// <summary>
	/// Pulls every entry for vm out of the stack, wherever it is, and keeps the rest in order.
	/// Entries are popped top-first into removedCache, then pushed back in reverse. With A, B and C
	/// (top), removing B caches C then A, and rebuilds A, C. The entry just below a removed one is
	/// segued back in if it is hidden or inactive. If vm is absent, the stack is unchanged but a
	/// Remove event is still raised.
	/// </summary>
	public void Remove(ViewModel vm, bool segueRemovedView = true)
	{
		var removedCache = new List<ViewEntry>();
		var wasSkippedUpdateDescendant = false;
		while (_viewModels.Count > 0)
		{
			var entry = _viewModels.Pop ();
			if (wasSkippedUpdateDescendant)
			{
				wasSkippedUpdateDescendant = false;
				if (!entry.View.IsVisible || !entry.View.gameObject.activeSelf)
				{
					if (segueRemovedView)
					{
						MojoApplication.Instance.SegueManager.Segue(entry.View.GetComponent<Segue>(), null, entry.View, true);
					}
				}
			}
			if (entry.View == vm)
			{
				wasSkippedUpdateDescendant = true;
			}
			else
			{
				removedCache.Add(entry);
			}
		}
		_viewModels.Clear();
		for (int i = removedCache.Count - 1; i >= 0; i--)
		{
			_viewModels.Push(removedCache[i]);
		}
		if (_viewModels.Count > 0)
		{
			DomainEvents.Raise(new RootViewChangedEvent{NewDepth = _viewModels.Count, NewView = _viewModels.Peek().View, Transition = RootViewChangedEvent.TransitionType.Remove});
		}
	}

	/// <summary>
	/// Nothing happens if the top view is mid-transition. With no target, the top entry is popped.
	/// With a target, entries are popped one at a time until the target is on top. If the target is
	/// never found, the loop ends with a final call at the root, which leaves the root in place.
	/// </summary>
	public void Pop(ViewModel popTo = null)
	{
		if (_viewModels.Count == 0)
			return;

		var source = _viewModels.Peek();
		if (source != null && source.View != null && source.View.IsTransitioning)
			return;

		if (popTo == null)
		{
			Pop(_viewModels.Peek(), null);
		}
		else
		{
			var iter = _viewModels.Peek();
			while (iter.View != popTo)
			{
				if (_viewModels.Count <= 1)
				{
					Pop(iter, _viewModels.Peek().View);
					break;
				}
				
				// Passing popTo as the transition target makes intermediate views transition out,
				// so only the view that uncovers the target transitions to it.
				Pop(iter, popTo);
				iter = _viewModels.Peek();
			}
		}
	}

	/// <summary>
	/// An entry is removed only while more than one remains. An isolated source transitions out.
	/// Any other source transitions to the newly exposed view when that view is the target or no
	/// target is given, and otherwise transitions out.
	/// </summary>
	void Pop(ViewEntry source, ViewModel transitionTarget)
	{
		if (_viewModels.Count > 1) _viewModels.Pop();
		var newHasDestination = _viewModels.Count > 0;
		
		if (source != null && source.View != null)
		{
			if (source.IsIsolated)
			{
				source.View.TransitionOut(false);
			}
			else
			{
				if (newHasDestination && (_viewModels.Peek().View == transitionTarget || transitionTarget == null))
				{
					source.View.TransitionTo(_viewModels.Peek().View, true);
				}
				else
				{
					source.View.TransitionOut();
				}
			}
		}

		DomainEvents.Raise(new RootViewChangedEvent{NewDepth = _viewModels.Count, NewView = newHasDestination ? _viewModels.Peek().View : null, Transition = RootViewChangedEvent.TransitionType.Pop});
	}

	/// <summary>
	/// Pops the top view unless it is the root, then pushes with ignoreOngoingTransition set so an
	/// ongoing transition does not drop the push.
	/// </summary>
	public void Swap(ViewModel destination, bool isIsolated = false, bool allowBack = true)
	{
		if (_viewModels.Count > 1)
		{
			Pop(null);
		}
		Push(destination, isIsolated, allowBack, true);
	}

	/// <summary>
	/// Pops down to popTo first, then pushes the destination over it, also ignoring ongoing
	/// transitions.
	/// </summary>
	public void SwapTo(ViewModel destination, ViewModel popTo, bool isIsolated = false, bool allowBack = true)
	{
		Pop(popTo);
		Push(destination, isIsolated, allowBack, true);
	}

	public int Count
	{
		get {return _viewModels.Count;}
	}

	/// <summary>
	/// Stack element: the view, whether it was pushed isolated, and whether the hardware back key
	/// may pop it.
	/// </summary>
	internal class ViewEntry
	{
		internal ViewModel View {get; set;}
		internal bool IsIsolated {get; set;}
		internal bool AllowBack { get; set; }
	}
}
