using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Opencoding.CommandHandlerSystem;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
	/// <summary>
	/// Base of every screen and cell. Bindings below it read its properties by name and are told of
	/// changes through RaisePropertyChanged; triggers reach its TriggerBindings, and segues move it
	/// in and out.
	/// </summary>
	public class ViewModel : MonoBehaviour {

		[Tooltip("When transitioned out, should the object stay active and only be hidden?")]
		public bool stayActiveWhenOut;

		private List<Action<string, object>> propertyChangedListeners = new List<Action<string, object>>();
		private Dictionary<string, ParentPropertyValueProvider> parentProperties = new Dictionary<string, ParentPropertyValueProvider>();
		private List<IDomainEventHandler<VersionUpdatedEvent>> versionChangeHandlers = new List<IDomainEventHandler<VersionUpdatedEvent>>();
		private bool isVisible = true;
		private bool isOccluded;
		private bool isTransitioning;
		private bool isContentVisible = true;
		private ScrollRect contentScrollRect;
		private bool hasSoughtScrollRect;
		private Vector3[] corners = new Vector3[4];
		private Vector3[] viewportCorners = new Vector3[4];

		protected virtual void Start() {
		}

		/// <summary>
		/// An enabled view model answers the debug console's commands that it declares.
		/// </summary>
		protected virtual void OnEnable() {
			CommandHandlers.RegisterCommandHandlers(this);
		}

		/// <summary>
		/// A disabled view model shows no content, so cells let go of what they loaded for it, and
		/// its debug commands stop unless it handles them while inactive.
		/// </summary>
		protected virtual void OnDisable() {
			SetContentVisible(false);
			if (!HandlesDebugCommandsWhileInactive) {
				CommandHandlers.UnregisterCommandHandlers(this);
			}
		}

		/// <summary>
		/// Whether this view model's debug commands may run while it is inactive, when it can start
		/// no coroutines.
		/// </summary>
		internal virtual bool HandlesDebugCommandsWhileInactive {
			get { return false; }
		}

		/// <summary>
		/// Tells the content hooks when this view scrolls out of, or back into, the viewport of the
		/// ScrollRect it sits in. Views outside any ScrollRect count as visible while enabled.
		/// </summary>
		protected virtual void LateUpdate() {
			if (!hasSoughtScrollRect) {
				hasSoughtScrollRect = true;
				if (transform.parent != null) {
					contentScrollRect = transform.parent.GetComponentInParent<ScrollRect>();
				}
			}

			var visible = true;
			var rectxform = transform as RectTransform;
			if (contentScrollRect != null && rectxform != null) {
				var viewport = contentScrollRect.viewport != null ? contentScrollRect.viewport : (RectTransform)contentScrollRect.transform;
				rectxform.GetWorldCorners(corners);
				viewport.GetWorldCorners(viewportCorners);
				// Corners run bottom-left, top-left, top-right, bottom-right; touching edges count
				// as overlapping.
				visible = corners[2].x >= viewportCorners[0].x && corners[0].x <= viewportCorners[2].x
					&& corners[2].y >= viewportCorners[0].y && corners[0].y <= viewportCorners[2].y;
			}
			SetContentVisible(visible);
		}

		protected virtual void OnDestroy() {
			propertyChangedListeners.Clear();
			foreach (var handler in versionChangeHandlers) {
				DomainEvents.UnregisterDomainEventHandler(handler);
			}
		}

		/// <summary>
		/// Calls handler on every VersionUpdatedEvent until this view model is destroyed.
		/// </summary>
		protected void RegisterVersionChangeHandler(Action<VersionUpdatedEvent> handler) {
			versionChangeHandlers.Add(DomainEvents.RegisterDomainEventHandler(handler));
		}

		private void SetContentVisible(bool visible) {
			if (visible != isContentVisible) {
				isContentVisible = visible;
				if (visible) {
					OnContentVisible();
				}
				else {
					OnContentHidden();
				}
			}
		}

		protected virtual void OnContentVisible() {
		}

		protected virtual void OnContentHidden() {
		}

		/// <summary>
		/// Hands a cell its item, e.g. from a CollectionBinding.
		/// </summary>
		public virtual void SetData(object data) {
		}

		public void AddOnPropertyChangedListener(Action<string, object> listener) {
			propertyChangedListeners.Add(listener);
		}

		public void RemoveOnPropertyChangedListener(Action<string, object> listener) {
			propertyChangedListeners.Remove(listener);
		}

		/// <summary>
		/// Sends the property's current value, read from its getter, to every listener. Without a
		/// name, every property may have changed.
		/// </summary>
		protected void RaisePropertyChanged(string propertyName = null) {
			RaisePropertyChanged(propertyName, GetPropertyValue(propertyName));
		}

		/// <summary>
		/// A null name means every property may have changed; bindings then read their own again.
		/// </summary>
		protected void RaisePropertyChanged(string propertyName, object value) {
			// A copy, so listeners may add or remove listeners while being told.
			foreach (var listener in propertyChangedListeners.ToArray()) {
				listener(propertyName, value);
			}
		}

		protected void RaiseAllPropertiesChanged() {
			RaisePropertyChanged(null, null);
		}

		private object GetPropertyValue(string propertyName) {
			var prop = propertyName == null ? null : GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
			return prop == null ? null : prop.GetValue(this, null);
		}

		/// <summary>
		/// Reads a property of the nearest view model above this one that has it, or gives
		/// defaultValue when none has.
		/// </summary>
		protected T GetParentViewModelValue<T>(string propertyName, T defaultValue = default(T)) {
			ParentPropertyValueProvider provider;
			if (!parentProperties.TryGetValue(propertyName, out provider)) {
				provider = null;
				if (transform.parent != null) {
					foreach (var vm in transform.parent.GetComponentsInParent<ViewModel>(true)) {
						var prop = vm.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
						if (prop != null) {
							provider = new ParentPropertyValueProvider { Host = vm, PropInfo = prop };
							break;
						}
					}
				}
				// Only a found property is remembered, so a parent added later can still be found.
				if (provider != null) {
					parentProperties[propertyName] = provider;
				}
			}

			if (provider == null) {
				return defaultValue;
			}
			var value = provider.PropInfo.GetValue(provider.Host, null);
			return value is T ? (T)value : defaultValue;
		}

		/// <summary>
		/// Fires every TriggerBinding below this view model, inactive ones included, whose tag is
		/// triggerName.
		/// </summary>
		public void RaiseTrigger(string triggerName, object data = null) {
			foreach (var trigger in GetComponentsInChildren<TriggerBinding>(true)) {
				if (trigger.bindingTag == triggerName) {
					trigger.Fire(data);
				}
			}
		}

		/// <summary>
		/// Calls the public method named message on every active view model below this one that
		/// has it, with data when the method takes one argument.
		/// </summary>
		protected void RaiseMessageToChildViewModels(string message, object data = null) {
			foreach (var vm in GetComponentsInChildren<ViewModel>()) {
				if (vm == this) {
					continue;
				}
				var method = vm.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.Instance);
				if (method != null) {
					method.Invoke(vm, method.GetParameters().Length == 1 ? new object[] { data } : new object[0]);
				}
			}
		}

		/// <summary>
		/// Sends the values held by the controls bound below this view model back to it. The work is
		/// done at once; the enumerator returned lets callers wait on it as a coroutine.
		/// </summary>
		public virtual IEnumerator CommitChanges() {
			foreach (var binding in GetComponentsInChildren<PropertyBinding>(true)) {
				binding.CommitChanges();
			}
			return Enumerable.Empty<object>().GetEnumerator();
		}

		/// <summary>
		/// True while shown. A view that stays active when out is hidden through this, with a
		/// CanvasGroup; any other view also counts as hidden while inactive.
		/// </summary>
		public bool IsVisible {
			get { return isVisible && gameObject.activeInHierarchy; }
			set {
				isVisible = value;
				if (stayActiveWhenOut) {
					UpdateCanvasGroup();
				}
			}
		}

		/// <summary>
		/// Set while views above this one cover it (see OccludeChildren); an occluded view is
		/// hidden, with a CanvasGroup, without being deactivated.
		/// </summary>
		public bool IsOccluded {
			get { return isOccluded; }
			set {
				if (value != isOccluded) {
					isOccluded = value;
					UpdateCanvasGroup();
				}
			}
		}

		private void UpdateCanvasGroup() {
			var shown = (isVisible || !stayActiveWhenOut) && !isOccluded;
			var group = GetComponent<CanvasGroup>();
			if (group == null) {
				group = gameObject.AddComponent<CanvasGroup>();
			}
			group.alpha = shown ? 1f : 0f;
			group.interactable = shown;
			group.blocksRaycasts = shown;
		}

		/// <summary>
		/// True while this view is active and it, or the view it sits in, is the top of the
		/// RootViewStack.
		/// </summary>
		public bool IsActiveAndOnTopOfViewStack() {
			var current = CommonServiceFactory.GetService<RootViewStack>().Current;
			return isActiveAndEnabled && current != null && transform.IsChildOf(current.transform);
		}

		/// <summary>
		/// True from the begin of a segue moving this view until that segue completes.
		/// </summary>
		public bool IsTransitioning {
			get { return isTransitioning; }
		}

		/// <summary>
		/// True while this view or any view model above it is transitioning.
		/// </summary>
		public bool IsTransitioningInHierarchy {
			get {
				foreach (var vm in GetComponentsInParent<ViewModel>(true)) {
					if (vm.IsTransitioning) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// A modal view stays on top of the view stack until it leaves by itself.
		/// </summary>
		public virtual bool IsModal {
			get { return false; }
		}

		public virtual bool IsNavigationLocked { get; set; }

		public virtual void OnWillTransitionIn() {
		}

		/// <summary>
		/// Raised when a segue moving this view out has been asked for.
		/// </summary>
		public event Action WillTransitionOut;

		public virtual void OnWillTransitionOut() {
			if (WillTransitionOut != null) {
				WillTransitionOut();
			}
		}

		public virtual void HandleSegueBegin() {
			isTransitioning = true;
		}

		public virtual void HandleSegueComplete() {
			isTransitioning = false;
		}

		/// <summary>
		/// Brings this view in with segue, or else with its own Segue component.
		/// </summary>
		public virtual void Transition(Segue segue = null, bool reverseEdge = false) {
			if (transform.parent != null) {
				var group = transform.parent.GetComponent<ViewModelVisibilityGroup>();
				if (group != null) {
					group.HandleChildViewModelVisible(this, true);
				}
			}
			MojoApplication.Instance.SegueManager.Segue(segue != null ? segue : SegueOf(this), null, this, reverseEdge);
		}

		/// <summary>
		/// Moves this view out with its own Segue component.
		/// </summary>
		public virtual void TransitionOut(bool reverseEdge = false) {
			MojoApplication.Instance.SegueManager.Segue(SegueOf(this), this, null, reverseEdge);
		}

		/// <summary>
		/// Moves from this view to another with the segue of the view coming in; going back
		/// (reverseEdge), the leaving view's segue plays in reverse.
		/// </summary>
		public void TransitionTo(ViewModel to, bool reverseEdge = false) {
			TransitionTo(reverseEdge ? SegueOf(this) : SegueOf(to), to, reverseEdge);
		}

		public void TransitionTo(Segue segue, ViewModel to, bool reverseEdge = false) {
			MojoApplication.Instance.SegueManager.Segue(segue, this, to, reverseEdge);
		}

		/// <summary>
		/// A view without a Segue component moves with a temporary EmptySegue, at once.
		/// </summary>
		private static Segue SegueOf(ViewModel vm) {
			var segue = vm.GetComponent<Segue>();
			if (segue == null) {
				segue = Segue.GetSegue<EmptySegue>(vm);
			}
			return segue;
		}

		public void DestroyGameObject() {
			Destroy(gameObject);
		}

		/// <summary>
		/// The view model on target, added as a plain ViewModel if it has none.
		/// </summary>
		public static ViewModel EnsureViewController(GameObject target) {
			var vm = target.GetComponent<ViewModel>();
			if (vm == null) {
				vm = target.AddComponent<ViewModel>();
			}
			return vm;
		}
	}
}
