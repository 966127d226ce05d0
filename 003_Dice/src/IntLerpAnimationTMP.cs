/*
 * Counts a TextMeshProUGUI label from its last shown number up or down to a bound int after
 * initialTransitionDelay, easing with animationCurve over transitionTime. Each new value, and each
 * enable, first shows inactiveString and then restarts the count; a non-int value leaves
 * inactiveString showing.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using RentaFen;

[RequireComponent(typeof(TextMeshProUGUI))]
public class IntLerpAnimationTMP : PropertyBinding
{
	public float transitionTime = 1.0f;
	public float initialTransitionDelay = 1.5f;
	public int startingNumber = 0;
	public bool alwaysStartFromStartingNumber = true;
	public AnimationCurve animationCurve;
	public string inactiveString = "???";

	int? _targetNumber;
	int _currentNumber;
	TextMeshProUGUI _text;
	
	protected void Awake() {
		_text = GetComponent<TextMeshProUGUI>();
	}
	
	protected override void ReceiveValue(object data) {
		base.ReceiveValue(data);
		
		// The value must be a boxed int. Any other type, such as float or long,
		// clears the target.
		if (data is int)
		{
			_targetNumber = (int)data;
		}
		else
		{
			_targetNumber = null;
		}
		
		Refresh();
	}
	
	protected void OnEnable() {
		Refresh();
	}
	
	protected void OnDisable() {
		StopAllCoroutines();
	}
	
	void Refresh() {
		_text.text = inactiveString;

		// When this flag is off, a count starts from wherever the last finished count ended.
		if (alwaysStartFromStartingNumber && _currentNumber != startingNumber)
		{
			_currentNumber = startingNumber;
		}

		if (!gameObject.activeInHierarchy || _targetNumber == null) {
			return;
		}
		
		StopAllCoroutines();
		StartCoroutine(LerpRoutine());
	}
	
	IEnumerator LerpRoutine() {
		int localStartingNumber = _currentNumber;
		
		yield return new WaitForSeconds(initialTransitionDelay);
		
		float elapsedTime = 0.0f;
		// The loop also ends early if a non-int value clears the target during the count; the last
		// finished number is then kept and shown instead.
		while (elapsedTime <= transitionTime && _targetNumber != null) {
			// Example: counting from 20 to 60 with the curve at 0.25 makes the label read 30.
			_text.text = Mathf.RoundToInt(Mathf.Lerp(localStartingNumber, (int)_targetNumber, animationCurve.Evaluate(elapsedTime/transitionTime))).ToString();
			
			elapsedTime += Time.deltaTime;
			yield return null; 
		}
		
		_currentNumber = _targetNumber == null ? _currentNumber : (int)_targetNumber;
		_text.text = _currentNumber.ToString();
	}
}
