/*
 * Spins a rigidbody die in response to horizontal swipes of the first touch. When a release leaves
 * the die spinning fast enough, it plays a reveal: interaction stops, an animator trigger fires,
 * and the material's colour and rim values ease to fixed final values. Start records the
 * material's starting values and the die's rotation. A MysteryDiceRevealAnimationCompleteEvent
 * calls Reset, which restores them, re-enables touch and raises a ready-for-removal event.
 */
using System.Collections;
using UnityEngine;
using TorneVik.Client.Services;

public class MysteryDiceSpinner : MonoBehaviour 
{
    /// <summary>
    /// Final shader values that the reveal eases toward; _finalColor and _finalRimColor complete
    /// the set.
    /// </summary>
    const float _finalRimPower      = 0.001f;
    const float _finalRimChoke      = 1f;
    const float _finalAffectBlack   = 1f;

    [SerializeField] float _moveDrag;

	[SerializeField, Header("Physics")] float  _forceMultiplier = 1.1f;
    [SerializeField] float  _idleDrag   = 8f;
	[SerializeField] float  _releaseDrag = 0.05f;
    [SerializeField]        Rigidbody _affectedRigidbody;
    [SerializeField] float  _maxAngularVelocity = 7f;
    
	/// <summary>
	/// Together with _dpiOffset, scales pixel deltas by screen density: at 160 dpi the factor is
	/// 0.9 - 0.25 = 0.65, and at 320 dpi it is 0.4.
	/// </summary>
	[SerializeField] float  _dpiScale = -0.0015625f;
	[SerializeField] float  _dpiOffset = 0.9f;
    float   _dpiFactor = 1f;
    
    /// <summary>
    /// Fraction of _maxAngularVelocity the spin must reach at release; with the defaults that is
    /// 0.75 * 7 = 5.25 rad/s.
    /// </summary>
    [SerializeField, Header("Trigger"), Range(0.01f, 1f)] float _minimumExitVelocity = 0.75f;
    
    [SerializeField, Header("Animation Values")]  Animator       _affectedAnimator;
    [SerializeField]                               MeshRenderer   _affectedMeshRenderer;
    [SerializeField]                               float          _blastDuration = 0.5f;
    [SerializeField]                               float          _blastStartDelay;

    readonly int _blastTrigger = Animator.StringToHash("ShowFlippingDice");

    readonly Color  _finalColor     = Color.white;
    readonly Color  _finalRimColor  = Color.white;

    Material    _material;

    Color   _initialColor;
    Color   _initialRimColor;
    float   _initialRimPower;
    float   _initialRimChoke;
    float   _initialAffectBlack;
    Quaternion  _initialRotation;

	bool    _allowInteraction;
	float   _previousPos;

    public void Reset()
    {
        _affectedRigidbody.angularVelocity = Vector3.zero;
        _affectedRigidbody.rotation = _initialRotation;
        _allowInteraction = true;
        SetInitialValues();
        DomainEvents.Raise(new MisteryDiceRevealAnimationReadyForRemovalEvent());
    }

    IEnumerator DispatchReadyForRemoval()
    {
        yield return 0;
    }

	void Start()
	{
	    _affectedRigidbody.maxAngularVelocity = _maxAngularVelocity;
        _initialRotation = _affectedRigidbody.rotation;
        // Renderer.material gives this renderer its own material instance, so the changes below do
        // not affect other objects that share the asset.
        _material = _affectedMeshRenderer.material;
        _initialColor = _material.GetColor("_Color");
        _initialRimColor = _material.GetColor("_RimColor");
        _initialRimPower = _material.GetFloat("_RimPower");
        _initialRimChoke = _material.GetFloat("_RimChoke");
        _initialAffectBlack = _material.GetFloat("_AffectBlack");
        _allowInteraction = true;
        // Computed once. Screen.dpi reports 0 when the density is unknown, which leaves the factor
        // at _dpiOffset.
        _dpiFactor = _dpiScale*Screen.dpi + _dpiOffset;
        // The die mesh starts hidden at zero scale.
        SetDiceMeshScale(0f);
        DomainEvents.RegisterDomainEventHandler<MysteryDiceRevealAnimationCompleteEvent>(evt => Reset());
	}

	void Update()
	{
		// Cleared while a reveal runs and set again by Reset.
		if (!_allowInteraction) 
		{
			return;
		}

		// Only the first touch is read; any other fingers are ignored.
		if(Input.touchCount > 0 )
		{
			 var touch = Input.GetTouch( 0 );

			switch( touch.phase )
			{
			case TouchPhase.Began:
				Init( touch.position );
				break;
			case TouchPhase.Moved:
			case TouchPhase.Stationary:
				// Stationary frames produce a zero delta, so a finger held still applies _idleDrag
				// and brakes the spin.
				Process( touch.position );
				break;
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				Release();
				break;
			}
		}
	}

	void Init(Vector2 pos)
	{
		_previousPos = pos.x;
	    SetInitialValues();
	}

	void Release()
	{
        // Low drag lets the die coast after the finger lifts.
        _affectedRigidbody.angularDrag = _releaseDrag;

        if ( _affectedRigidbody.angularVelocity.magnitude / _affectedRigidbody.maxAngularVelocity >= _minimumExitVelocity)
        {
            StartCoroutine( Blast());
        }
	}

    void Process(Vector2 pos)
    {
        // Delta is measured against the previous frame's x and then scaled by _dpiFactor.
        float delta = pos.x - _previousPos;
        _previousPos = pos.x;
        delta *= _dpiFactor;

        if (Mathf.Approximately(delta, 0))
        {
            _affectedRigidbody.angularDrag = _idleDrag;
        }
        else
        {
            _affectedRigidbody.angularDrag = _moveDrag;
            // VelocityChange adds the torque straight to angular velocity regardless of mass; the
            // sign of the delta sets which way the die turns about its local down axis.
            _affectedRigidbody.AddRelativeTorque(Vector3.down * (delta*_forceMultiplier), ForceMode.VelocityChange);
        }
    }

	IEnumerator Blast()
	{
	    _allowInteraction = false;

        _affectedAnimator.SetTrigger(_blastTrigger);

        yield return new WaitForSeconds(_blastStartDelay);

        var blastTime = 0f;

        while (blastTime < _blastDuration) 
        {
            SetValues(blastTime / _blastDuration);
            blastTime += Time.deltaTime;
            yield return null;
        }

        // Ends exactly on the final values, because the loop stops before t reaches 1.
        SetFinalValues();
	}

	void SetValues(float t)
	{
	    // SmoothStep eases both ends: t = 0.25 becomes 0.15625, and 0.5 stays 0.5.
	    t = Mathf.SmoothStep(0f, 1f, Mathf.Clamp01(t));
	
	    _material.SetColor("_Color", Color.Lerp(_initialColor, _finalColor, t));
	    _material.SetColor("_RimColor", Color.Lerp(_initialRimColor, _finalRimColor, t));
	    _material.SetFloat("_RimPower", Mathf.Lerp(_initialRimPower, _finalRimPower, t));
	    _material.SetFloat("_RimChoke", Mathf.Lerp(_initialRimChoke, _finalRimChoke, t));
	    _material.SetFloat("_AffectBlack", Mathf.Lerp(_initialAffectBlack, _finalAffectBlack, t));
	}

    void SetInitialValues()
    {
        SetValues(0f);
        SetDiceMeshScale(0f);
    }

    void SetFinalValues()
    {
        SetValues(1f);
    }

    void SetDiceMeshScale(float f)
    {
        _affectedMeshRenderer.transform.localScale = new Vector3(f, f, f);
    }
}
