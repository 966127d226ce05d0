using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RentaFen {
  /// <summary>
  /// Abstract base for the class used to transition between ViewControllers.
  /// </summary>
  /// <description>
  /// This class is the basis for all presentation and dismissal transitions.
  ///
  /// There are two options to enable a `Segue`, and these options are utilized in various parts of the framework to make transitions
  /// between view controllers. One is to subclass it and add a component of your type a GameObject with a view controller as its
  /// parent. The second is to use the built-in `GetSegue` methods, and call `Run` yourself.
  ///
  /// Because the segue system is generic and all transitions are built on this base, the easiest way to create new transition types
  /// involves overriding three methods:
  ///
  /// - `Begin()`. Executed prior to any animation taking place, allows initial values to be captured to give context for the transition or
  ///   objects to be placed off-screen that will be animated in. This should call `base.Begin()` at the end of the method, when you believe
  ///   the appropriate state for the animation is stored in the class. A common usage is to call a register animation method (described below)
  ///   that utilizes anonymous functions to play back the transition.
  /// - `RegisterFromAnimationType` and `RegisterToAnimationType`. A segue has two sets of animations to perform, one on the `From` object
  ///   being transitioned away from and on the `To` object being transitioned to. This flexible implementation allows AnyViewToAnyView
  ///   transitions to be created, and to differentiate between instantiations of the same animation object that require separate sets of
  ///   property data without having to resort to very complex anonymous functions or making the animation class itself a stateful object.
  ///   These methods can be called in combination or exclusively, depending on how the transition you're building works, in `Begin()` any
  ///   time before `base.Begin()` is called, and tells the segue that you want to add animations of a given type, or a set of these types,
  ///   to a transition. Each animation type can only be used once in each segue, and different animation types provide different effects.
  ///   Animation types are child classes of `MojoAnimation`.
  ///
  /// You can also specify additional animations for the segue to play along with any animations it does internally. Two arrays of
  /// animation types are included in the body of `Segue` and are exposed in the Unity Editor, these are `extraInAnimations`
  /// and `extraOutAnimations`. Items in these arrays will be played simultaneously with the transition the animated types are attached to,
  /// if `extraInAnimations` is used, animations in this list will be played alongside the `To` object of the transition, whereas
  /// `extraOutAnimations` will be played alongside the `From` object.
  /// </description>
  public class Segue : MonoBehaviour {

    /// <summary>
    /// The duration, in seconds, that the entire animated segue should take to complete
    /// </summary>
    [Tooltip("The duration, in seconds, that the entire animated segue should take to complete")]
    public float segueTime;

    /// <summary>
    /// Additional animations that will be played on the object being segued to, in addition to those already provided by the segue itself, if any
    /// </summary>
    [Tooltip("Additional animations that will be played on the object being segued to, in addition to those already provided by the segue itself, if any")]
    public Animations[] extraInAnimations;

    /// <summary>
    /// Additional animations that will be played on the object being segued from, in addition to those already provided by the segue itself, if any
    /// </summary>
    [Tooltip("Additional animations that will be played on the object being segued from, in addition to those already provided by the segue itself, if any")]
    public Animations[] extraOutAnimations;

    /// <summary>
    /// If true, the sibling order of `To` (or its parent) will be raised to at least that of `From` as part of the transition
    /// </summary>
    public bool applySortingOrders;

    /// <summary>
    /// Time captured when the segue run is started, Time elapsed is calculated from this
    /// </summary>
    protected float beginTime;

    /// <summary>
    /// The value of `RectTransform` `pivot` on `From` at the time the transition started
    /// </summary>
    protected Vector2 origFromPivot;

    /// <summary>
    /// The value of `RectTransform` `pivot` on `To` at the time the transition started
    /// </summary>
    protected Vector2 origToPivot;

    /// <summary>
    /// The value of `RectTransform` `anchoredPosition` on `From` at the time the transition started
    /// </summary>
    protected Vector2 origFromPosition;

    /// <summary>
    /// The value of `RectTransform` `anchoredPosition` on `To` at the time the transition started
    /// </summary>
    protected Vector2 origToPosition;

    /// <summary>
    /// Local reference to the `From` view's `RectTransform` to avoid expensive regetting
    /// </summary>
    protected RectTransform fromRectxform;

    /// <summary>
    /// Local reference to the `To` view's `RectTransform` to avoid expensive regetting
    /// </summary>
    protected RectTransform toRectxform;

    /// <summary>
    /// The value of `RectTransform` rect on `From` at the time the transition started
    /// </summary>
    protected Rect origFromRect;

    /// <summary>
    /// The value of `RectTransform` rect on `To` at the time the transition started
    /// </summary>
    protected Rect origToRect;

    /// <summary>
    /// Rotations captured in Begin and put back in End with pivot and anchored position; End does
    /// not restore scale or any other property.
    /// </summary>
    private Vector3 origFromEulers;
    private Vector3 origToEulers;

    /// <summary>
    /// Set only by GetSegue; a temporary segue destroys its own component at the end of End.
    /// </summary>
    private bool isTemporary;
    /// <summary>
    /// The duration captured on the first Begin, so each later Begin starts from it again even if
    /// segueTime was changed in between.
    /// </summary>
    private float origSegueTime;

    /// <summary>
    /// Internal bool to indicate (dangerously) granular control of transition animations
    /// </summary>
    public bool _keepNewPosition;

    /// <summary>
    /// Registered types persist across runs and are never cleared; each set holds a type once per
    /// side.
    /// </summary>
    HashSet<Type> fromAnimationTypes = new HashSet<Type>();
    HashSet<Type> toAnimationTypes = new HashSet<Type>();

    /// <summary>
    /// Null until first enumerated; ResetAnimations destroys the instances and nulls these so the
    /// next enumeration rebuilds them.
    /// </summary>
    HashSet<MojoAnimation> fromAnimations;
    HashSet<MojoAnimation> toAnimations;

    /// <summary>
    /// The main `IEnumerator` called when this segue is run. <see cref="GetSegue"/> will return a temporary instance in this case, but
    /// when the segue-based run method is in use, it's more likely that this method would be called from <see cref="SegueManager"/>
    /// </summary>
    public virtual IEnumerator Run() {
      // The views are switched on once, after the first yield, so each animation's Begin and first
      // step run before activation.
      var hasActivated = false;

      // Copied once so the lazy sets are realized a single time and the order stays fixed: From
      // animations, then To animations.
      var animations = new List<MojoAnimation>(Animations);

      for (int i = 0; i < animations.Count; i++) {
        var a = animations[i];

        // Edge and duration are set before Begin so the animation starts with this run's values.
        a.ReverseEdge = ReverseEdge;
        a.Duration = segueTime;

        a.Begin();

        // Started on MojoApplication, so these coroutines are not tied to this segue component.
        a.RunAnimationRoutine = MojoApplication.Instance.StartCoroutine(a.Run());
      }

      var isFinished = false;
      // With no animations the loop passes once without yielding, still activates the views, and
      // goes straight to End.
      while (!isFinished) {
        isFinished = true;
        for (int i = 0; i < animations.Count; i++) {
          if (!animations[i].IsFinished) {
            isFinished = false;
            break;
          }
        }

        if (!isFinished) {
          yield return null;
        }

        if (!hasActivated) {
          if (From != null) {
            From.gameObject.SetActive(true);
          }

          if (To != null) {
            // Views that stay active when out are shown through IsVisible as well as by activating
            // the object.
            if (To.stayActiveWhenOut) {
              To.IsVisible = true;
            }

            To.gameObject.SetActive(true);
          }

          if (applySortingOrders) {
            SetSortOrder(From, To);
          }

          hasActivated = true;
        }
      }

      End();
    }

    /// <summary>
    /// Only ever raises To's order. Example: same parent, From at 3, To at 1; To moves to 3 and
    /// From shifts to 2, so To comes later and draws on top.
    /// </summary>
    private void SetSortOrder(ViewModel from, ViewModel to) {
      if (from != null && to != null) {
        if (from.transform.parent == to.transform.parent) {
          if (to.transform.GetSiblingIndex() < from.transform.GetSiblingIndex()) {
            to.transform.SetSiblingIndex(from.transform.GetSiblingIndex());
          }
        }
        else if (from.transform.parent != null && to.transform.parent != null && from.transform.parent.parent == to.transform.parent.parent) {
          // When the parents differ but share a grandparent, the parents are reordered instead.
          if (to.transform.parent.GetSiblingIndex() < from.transform.parent.GetSiblingIndex()) {
            to.transform.parent.SetSiblingIndex(from.transform.parent.GetSiblingIndex());
          }
        }
      }
    }

    /// <summary>
    /// The view being moved from in this transition
    /// </summary>
    public ViewModel From { get; internal set; }

    /// <summary>
    /// The view being moved to in this transition
    /// </summary>
    public ViewModel To { get; internal set; }

    /// <summary>
    /// Option to reverse edge in a transition, if it applies
    /// </summary>
    public bool ReverseEdge { get; internal set; }

    /// <summary>
    /// Returns a temporary instance of the generic type provided that has `to` as its target transition, with no
    /// transition driving object to animate from. Preferred to use with <see cref="Run"/> manually, rather than through
    /// the framework's interpretation of transitions based on responder methods such as `ShowView`
    /// </summary>
    /// <returns>An instance of the provided generic type</returns>
    public static T GetSegue<T>(GameObject to) where T : Segue {
      return GetSegue<T>(null, ViewModel.EnsureViewController(to));
    }

    /// <summary>
    /// Returns a temporary instance of the generic type provided that has `to` as its target transition, with no
    /// transition driving object to animate from. Preferred to use with <see cref="Run"/> manually, rather than through
    /// the framework's interpretation of transitions based on responder methods such as `ShowView`
    /// </summary>
    /// <returns>An instance of the provided generic type</returns>
    public static T GetSegue<T>(ViewModel to) where T : Segue {
      return GetSegue<T>(null, to);
    }

    /// <summary>
    /// Returns a temporary instance of the generic type provided that has `to` as its target transition and `from` as its driving transition.
    /// Preferred to use with <see cref="Run"/> manually, rather than through the framework's interpretation of transitions based
    /// on responder methods such as `NavigateTo`
    /// </summary>
    /// <returns>An instance of the provided generic type</returns>
    public static T GetSegue<T>(ViewModel from, ViewModel to) where T : Segue {
      var segue = (T)null;

      // Each call adds a new component to MojoApplication's object; End destroys it because
      // isTemporary is set.
      segue = MojoApplication.Instance.gameObject.AddComponent<T>();
      segue.From = from;
      segue.To = to;
      segue.isTemporary = true;

      return segue;
    }

    /// <summary>
    /// Called before the <see cref="Run"/> method, prior to animation starting.
    ///
    /// Captures initial state prior to animation, notifies objects that will be involved in the transition that
    /// it is occurring.
    ///
    /// Subclasses should ensure that `Begin` is called at the *end* of their overriden method, in order to capture any
    /// initial state prior to the animation (such as a layout).
    /// </summary>
    public virtual void Begin() {
      // Restores the captured duration, then falls back to 1 second for zero or negative. Example:
      // segueTime 0 on a first run becomes 1 and is kept as origSegueTime.
      if (origSegueTime > 0) {
        segueTime = origSegueTime;
      }

      if (segueTime <= 0) {
        segueTime = 1;
      }

      origSegueTime = segueTime;

      // Notifications and triggers fire before the canvas update and capture below, so layout
      // changes made in response are in the captured state.
      if (From != null) {
        From.HandleSegueBegin();
        From.RaiseTrigger("SegueOutBegin", null);
      }

      if (To != null) {
        To.HandleSegueBegin();
        To.RaiseTrigger("SegueInBegin", null);
      }

      beginTime = Time.time;
      // Forces pending layout to be computed so the rects captured below match what is on screen.
      Canvas.ForceUpdateCanvases();

      if (From != null) {
        fromRectxform = From.GetComponent<RectTransform>();
        origFromPivot = fromRectxform.pivot;
        origFromPosition = fromRectxform.anchoredPosition;
        origFromRect = fromRectxform.rect;
      }

      if (To != null) {
        toRectxform = To.GetComponent<RectTransform>();
        origToPivot = toRectxform.pivot;
        origToPosition = toRectxform.anchoredPosition;
        origToRect = toRectxform.rect;
      }
      else {
        toRectxform = null;
      }

      if (From != null) {
        origFromEulers = fromRectxform.localEulerAngles;
      }
      if (To != null) {
        origToEulers = toRectxform.localEulerAngles;
      }

      // With a shared parent, To is placed after From so it draws above it; FoldSegue reverses
      // this after calling here.
      if (To != null && From != null && fromRectxform.parent == toRectxform.parent) {
        var fromSiblingIndex = fromRectxform.GetSiblingIndex();
        toRectxform.SetSiblingIndex(fromSiblingIndex + 1);
      }
    }

    /// <summary>
    /// Called at the end of the <see cref="Run"/> method after all animation is completed.
    /// Restores transition objects to the state they started in, unless `_keepNewPosition` is true, manages the state
    /// of the `From` and `To` objects being transitioned from either being visible or notifies them that the transition has completed.
    /// </summary>
    protected virtual void End() {
      // Only pivot, anchored position and rotation are put back; with _keepNewPosition set, the
      // views stay where the animation left them.
      if (!_keepNewPosition) {
        if (From != null) {
          fromRectxform.pivot = origFromPivot;
          fromRectxform.anchoredPosition = origFromPosition;
          fromRectxform.localEulerAngles = origFromEulers;
        }
        if (To != null) {
          toRectxform.pivot = origToPivot;
          toRectxform.anchoredPosition = origToPosition;
          toRectxform.localEulerAngles = origToEulers;
        }
      }

      if (From != null) {
        // Views that stay active are hidden through IsVisible; others are deactivated and their
        // parent's visibility group, if any, is told.
        if (From.stayActiveWhenOut) {
          From.IsVisible = false;
        }
        else {
          fromRectxform.gameObject.SetActive(false);

          var vmvg = fromRectxform.parent.GetComponent<ViewModelVisibilityGroup>();
          if (vmvg != null) {
            vmvg.HandleChildViewModelVisible(From, false);
          }
        }

        From.HandleSegueComplete();
      }

      if (To != null) {
        To.HandleSegueComplete();
        To.RaiseTrigger("SegueInEnd", null);
      }

      // Animation components are destroyed after every run; the next enumeration creates fresh
      // ones.
      ResetAnimations();

      if (isTemporary) {
        Destroy(this); // Kill the segue
      }
    }

    private void ResetAnimations() {
      // Enumerating Animations realizes any missing set, so this runs only when one already
      // exists; otherwise it would create components just to destroy them.
      if (fromAnimations != null || toAnimations != null) {
        foreach (var anim in Animations) {
          Destroy(anim);
        }

        fromAnimations = null;
        toAnimations = null;
      }
    }

    /// <summary>
    /// Register a type that should be instantiated and run over the `From` view during the transition. Can be called multiple times
    /// for different types. Must be called in <see cref="Begin"/>.
    /// </summary>
    protected void RegisterFromAnimationType(Type t) {
      // Drops any realized instances so the next enumeration includes the new type.
      ResetAnimations();

      if (!fromAnimationTypes.Contains(t))
        fromAnimationTypes.Add(t);
    }

    /// <summary>
    /// Register a type that should be instantiated and run over the `To` view during the transition. Can be called multiple times
    /// for different types. Must be called in <see cref="Begin"/>.
    /// </summary>
    protected void RegisterToAnimationType(Type t) {
      ResetAnimations();

      if (!toAnimationTypes.Contains(t))
        toAnimationTypes.Add(t);
    }

    /// <summary>
    /// An enumeration of the animations run on the `From` view during the animated transition
    /// </summary>
    protected IEnumerable<MojoAnimation> FromAnimations {
      get {
        if (fromAnimations == null) {
          fromAnimations = new HashSet<MojoAnimation>();
          // Registered types first, then the editor extras; a null extras array adds nothing.
          RealizeAnimationInstances(fromAnimationTypes, fromAnimations);

          RealizeAnimationInstances(extraOutAnimations, fromAnimations);
          SetAnimationTargets(fromAnimations, From, AnimationDirection.Out);
        }

        foreach (var anim in fromAnimations) {
          yield return anim;
        }
      }
    }

    /// <summary>
    /// An enumeration of the animations run on the `To` view during the animated transition
    /// </summary>
    protected IEnumerable<MojoAnimation> ToAnimations {
      get {
        if (toAnimations == null) {
          toAnimations = new HashSet<MojoAnimation>();
          RealizeAnimationInstances(toAnimationTypes, toAnimations);

          RealizeAnimationInstances(extraInAnimations, toAnimations);
          SetAnimationTargets(toAnimations, To, AnimationDirection.In);
        }

        foreach (var anim in toAnimations) {
          yield return anim;
        }
      }
    }

    /// <summary>
    /// Each animation moves the view of its side: out for `From`, in for `To`. A side without a
    /// view has nothing to animate, so its animations are dropped.
    /// </summary>
    private void SetAnimationTargets(HashSet<MojoAnimation> animations, ViewModel view, AnimationDirection direction) {
      if (view == null) {
        foreach (var anim in animations) {
          Destroy(anim);
        }
        animations.Clear();
        return;
      }

      foreach (var anim in animations) {
        anim.Target = view.GetComponent<RectTransform>();
        anim.Direction = direction;
      }
    }

    /// <summary>
    /// Enumerates all the animations that the <see cref="Run"/> method needs to wait to complete before the animated transition is fully complete
    /// </summary>
    protected IEnumerable<MojoAnimation> Animations {
      get {
        foreach (var anim in FromAnimations) {
          yield return anim;
        }

        foreach (var anim in ToAnimations) {
          yield return anim;
        }
      }
    }

    /// <summary>
    /// All instances are added to the segue's own GameObject; a result that is not a MojoAnimation
    /// is logged and left out of the set.
    /// </summary>
    private void RealizeAnimationInstances(IEnumerable<Type> types, ICollection<MojoAnimation> instances) {
      foreach (var t in types) {
        var obj = gameObject.AddComponent(t) as MojoAnimation;

        if (obj == null) {
          Debug.LogError("Failed to create animation of type [" + t + "] - this probably isn't a valid Type to use as an animation!");
        }
        else {
          instances.Add(obj);
        }
      }
    }

    /// <summary>
    /// Maps each editor value to its animation type; a null array adds nothing and an unlisted
    /// value is logged and skipped.
    /// </summary>
    private void RealizeAnimationInstances(Animations[] animations, ICollection<MojoAnimation> instances) {
      if (animations != null) {
        foreach (var anim in animations) {
          Type t = null;
          if (anim == RentaFen.Animations.Fold) {
            t = typeof(FoldAnimation);
          }

          else if (anim == RentaFen.Animations.Flip) {
            t = typeof(FlipAnimation);
          }

          else if (anim == RentaFen.Animations.Bounce) {
            t = typeof(BounceAnimation);
          }

          else if (anim == RentaFen.Animations.Fade) {
            t = typeof(FadeAnimation);
          }

          else if (anim == RentaFen.Animations.Pop) {
            t = typeof(PopAnimation);
          }

          else if (anim == RentaFen.Animations.Screech) {
            t = typeof(ScreechAnimation);
          }

          else if (anim == RentaFen.Animations.Shake) {
            t = typeof(ShakeAnimation);
          }

          else if (anim == RentaFen.Animations.Stretch) {
            t = typeof(StretchAnimation);
          }

          else if (anim == RentaFen.Animations.Swing) {
            t = typeof(SwingAnimation);
          }

          else if (anim == RentaFen.Animations.Wipe) {
            t = typeof(WipeAnimation);
          }

          else if (anim == RentaFen.Animations.Slide) {
            t = typeof(SlideAnimation);
          }

          else if (anim == RentaFen.Animations.Animator) {
            t = typeof(AnimatorAnimation);
          }

          else if (anim == RentaFen.Animations.LayoutHeight) {
            t = typeof(LayoutHeightAnimation);
          }

          else if (anim == RentaFen.Animations.LayoutWidth) {
            t = typeof(LayoutWidthAnimation);
          }

          else if (anim == RentaFen.Animations.DimensionalScale) {
            t = typeof(DimensionalScalerAnimation);
          }

          else {
            Debug.LogError("Unrecognized animation type: " + anim);
          }

          if (t != null) {
            var obj = gameObject.AddComponent(t) as MojoAnimation;
            if (obj == null) {
              Debug.LogError("Failed to create animation of type [" + t + "] - this probably isn't a valid Type to use as an animation!");
            }
            else {
              instances.Add(obj);
            }
          }
        }
      }
    }
  }

}
