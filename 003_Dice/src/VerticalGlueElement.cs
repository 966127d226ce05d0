/*
 * Moves a target transform's y to follow this object's y. Optional top and bottom limits stop the
 * following and park the target at the crossed limit. Start resolves the GrabTransform references,
 * disables the object if there is no target, and can glue one frame later. When the
 * RecurringChallenges feature is on, it waits for WeeklyChallengeManager to track goal completion,
 * then subscribes to orientation changes to recenter. Update acts as a small state machine. While
 * unglued, it waits for the offset to the target to reach zero or change sign. While glued, it
 * follows until a limit is crossed. A met goal forces following unless _mobileAfterGoalIsCompleted
 * is set.
 */
using System.Collections;
using UnityEngine;
using TorneVik.Common;

public class VerticalGlueElement : MonoBehaviour {
    [SerializeField][Tooltip("The transform that will be driven by this glue element.")]
    private GrabTransform _grabGluedElement;
    [SerializeField][Tooltip("Stop driving the glued element when this transform moves above this point.")]
    private GrabTransform _grabTopLimit;
    [SerializeField][Tooltip("Stop driving the glued element when this transform moves below this point.")]
    private GrabTransform _grabBottomLimit;
    [SerializeField][Tooltip("Set y position of glued element to this transform's y value at start.")]
    private bool _glueAtStart;
		
		[Tooltip("Option that doesn't stick the object at the top limit when scrolling down")]
		[SerializeField]
		private bool _dontGlueAtTopLimitWhenScrollingDown;
		[Tooltip("Is the referenced gameobject the StickyMe gameobject")]
		[SerializeField]
		private bool _mobileAfterGoalIsCompleted;

    private Transform _gluedElement;
    private Transform _bottomLimit;
    private Transform _topLimit;
    private bool _glued;
    private float _lastDelta;

		private bool _goalCompleted;

    private OrientationListener _orientation;
    
    /// <summary>
    /// Runs as a coroutine, so the orientation subscription at the end happens only after the
    /// optional wait for WeeklyChallengeManager; until then, rotations do not recenter.
    /// </summary>
    private IEnumerator Start() {
        if (_grabGluedElement != null) {
            _gluedElement = _grabGluedElement.Grab();
        }
        if (_grabTopLimit != null) {
            _topLimit = _grabTopLimit.Grab();
        }
        if (_grabBottomLimit != null) {
            _bottomLimit = _grabBottomLimit.Grab();
        }

        if (_gluedElement == null) {
            gameObject.SetActive(false);
        }
        else {
            if (_glueAtStart) {
                // Deferred by one frame through yield return null inside _forceGlueDelayed.
                StartCoroutine(_forceGlueDelayed());
            }
        }

	    if (Singleton<TorneVik.Client.Services.FeatureService>.Instance.HasFeature("RecurringChallenges"))
	    {
		    // Wait for our service dependency before listening.
		    yield return new WaitWhile(() => !CommonServiceFactory.ServiceExists<WeeklyChallengeManager>());

		    WeeklyChallengeManager manager = CommonServiceFactory.GetService<WeeklyChallengeManager>();
		    WeeklyChallengeLobbyViewModel lobby = CommonServiceFactory.GetService<Views>().WeeklyChallengeLobbyView;

		    manager.OnPropertyChanged += (propertyName) =>
		    {
			    if (propertyName == "WeeklyChallengeReady" ||
			        propertyName == "WeeklyChallengeUpdate")
			    {
						_goalCompleted = lobby.GoalMet;
			    }
		    };
		    // Reads the goal state once now, so it is known without waiting for the first property
		    // change.
		    _goalCompleted = lobby.GoalMet;
	    }	
			
			//Update sticky position when orientation is changed
			OrientationListener orientation = CommonServiceFactory.GetService<OrientationListener>();
			_orientation = orientation;
			orientation.OnOrientationChanged += _onOrientationChanged;
    }

    private void _onOrientationChanged(DeviceOrientation newOrientation) {
        CenterGrabbedGameobject();
    }

    private void OnDestroy() {
        if (_orientation != null) {
            // Unsubscribing stops the orientation listener from calling into this destroyed
            // component.
            _orientation.OnOrientationChanged -= _onOrientationChanged;
            _orientation = null;
        }
    }
    
    private IEnumerator _forceGlueDelayed() {
        yield return null;
        GlueAt(transform.position.y);
    }
    
    void Update() {
      // Once the goal is met and the option is off, the target follows this object every frame and
      // the limits are ignored.
      if (!_mobileAfterGoalIsCompleted && _goalCompleted)
      {
        GlueAt(transform.position.y);
      }
      else if (_glued) {
            if (_topLimit != null) {
                // Above the top limit (greater world y), following stops and the target is parked
                // at the limit.
                if (transform.position.y > _topLimit.position.y) {
                    _glued = false;
                    GlueAt (_topLimit.position.y);
                    return;
                }
            }
            if (_bottomLimit != null) {
                if (transform.position.y < _bottomLimit.position.y) {
                    _glued = false;
                    GlueAt (_bottomLimit.position.y);
                    return;
                }
            }
            GlueAt(transform.position.y);
        }
        else {
            float delta = _gluedElement.position.y - transform.position.y;
            // Glues when the offset is within 0.0001 or has changed sign since last frame, e.g.
            // _lastDelta -0.3 then delta 0.2. Since _lastDelta starts at 0, the sign test cannot
            // pass on the first frame.
            if (Mathf.Abs(delta) <= 0.0001f || (delta > 0 && _lastDelta < 0 || delta < 0 && _lastDelta > 0)) {
                _glued = true;
							if (_dontGlueAtTopLimitWhenScrollingDown)
							{
								// With this option, the target snaps right away; otherwise the
								// first follow happens next frame through the glued branch.
								GlueAt(transform.position.y);
							}
            }
            else if (_glueAtStart && _topLimit != null && !_dontGlueAtTopLimitWhenScrollingDown) {
                // While unglued, a glue-at-start element holds the target at the top limit every
                // frame.
                GlueAt(_topLimit.position.y);
            }
            // Stored only while unglued, for the next frame's sign-change test.
            _lastDelta = delta;
        }
    }
    
    private void GlueAt(float y) {
        if (_gluedElement != null) {
            // Only y changes; x and z are kept. Without a target this does nothing.
            _gluedElement.position = new Vector3(
                _gluedElement.position.x,
                y,
                _gluedElement.position.z
            );
        }
    }
	
    /// <summary>
    /// Center the grabbed gameobject to the current height of this object 
    /// </summary>
    public void CenterGrabbedGameobject()
    {
      // Called on orientation change and by WeeklyChallengeLobbyScroller when its lobby is ready.
      GlueAt(transform.position.y);
    }
}
