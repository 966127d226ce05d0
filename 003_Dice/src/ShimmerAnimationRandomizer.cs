using System.Collections;
using UnityEngine;

/// <summary>
/// Fires the "start" trigger after a random delay and repeats each time the glint clip reaches its
/// end.
/// </summary>
[RequireComponent(typeof(Animator))]
public class ShimmerAnimationRandomizer : MonoBehaviour {

    private const string _functionName = "SetAnimationComplete";
    private const string _animName = "Shimmer_Glint";
    private Animator _animator;
    private float _minWaitTime;
    private float _maxWaitTime;
    private float _maxRangeMinWaitTime = 1.5f;
    private float _maxRangeMaxWaitTime = 4.0f;

	// Use this for initialization
	void Awake () 
    {
        _animator = GetComponent<Animator>();

        CheckForAnimationEvent();
	}

    /// <summary>
    /// Clips are shared assets, so the event is added only if the clip lacks one; otherwise each
    /// Awake would stack another call at the clip's end.
    /// </summary>
    private void CheckForAnimationEvent()
    {
        if(_animator.runtimeAnimatorController.animationClips != null && _animator.runtimeAnimatorController.animationClips.Length > 0)
        {
            foreach (AnimationClip clip in _animator.runtimeAnimatorController.animationClips)
            {
                if (clip.name == _animName)
                {
                    foreach(AnimationEvent evt in clip.events)
                    {
                        if(evt.functionName == _functionName)
                        {
                            return;
                        }
                    }

                    var newAnimEvent = new AnimationEvent();
                    // Unity logs an error if nothing on this GameObject receives
                    // SetAnimationComplete.
                    newAnimEvent.messageOptions = SendMessageOptions.RequireReceiver;
                    // Placed at the clip's length so the next wait only starts once the glint has
                    // finished.
                    newAnimEvent.time = clip.length;
                    newAnimEvent.functionName = _functionName;
                    clip.AddEvent(newAnimEvent);
                    return;
                }
            }
        }
    }

    void OnEnable()
    {
        if(_animator.isInitialized)
            ResetRandomValues();
    }

    void OnDisable()
    {
        if(_animator.isInitialized)
        {
            // Clears pending triggers so a queued "start" does not fire as soon as the object is
            // enabled again.
            _animator.ResetTrigger("idle");
            _animator.ResetTrigger("start");
        }
    }

    void SetAnimationComplete()
    {
        ResetRandomValues();
    }

    void ResetRandomValues()
    {
        _animator.SetTrigger("idle"); // need to reset to the base animation if the script ever gets disabled
        // The minimum is in [0, 1.5) and the maximum in [minimum, 4), so each delay falls between
        // 0 and 4 seconds and leans toward shorter ones.
        _minWaitTime = Random.Range(0.0f, _maxRangeMinWaitTime);
        _maxWaitTime = Random.Range(_minWaitTime, _maxRangeMaxWaitTime);

        StartCoroutine(WaitForRandomSeconds());
    }

    IEnumerator WaitForRandomSeconds()
    {
        yield return new WaitForSeconds(Random.Range(_minWaitTime, _maxWaitTime));

        _animator.SetTrigger("start");
        
    }

}
