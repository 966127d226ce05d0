/*
 * Shows a bound int on a Text by counting from the last shown number to the new value after a
 * delay, with the pacing shaped by animationCurve. Each new value, and each enable, first shows
 * inactiveString and then restarts the count; a non-int value leaves inactiveString showing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using RentaFen;

[RequireComponent(typeof(Text))]
public class IntLerpAnimation : PropertyBinding
{
	public float transitionTime = 1.0f;
	public float initialTransitionDelay = 1.5f;
	public int startingNumber = 0;
	public bool alwaysStartFromStartingNumber = true;
	public AnimationCurve animationCurve;
	public string inactiveString = "???";

	int? _targetNumber;
	int _currentNumber;
	Text _text;
	
	protected void Awake() {
		_text = GetComponent<Text>();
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
		// Stopping here leaves _currentNumber at the last finished count, because it is only
		// updated when a count completes.
		StopAllCoroutines();
	}
	
	void Refresh() {
		_text.text = inactiveString;

		// With alwaysStartFromStartingNumber, every count begins at startingNumber; otherwise it
		// begins from the last finished value.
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
		while (elapsedTime <= transitionTime) {
			// Example: counting from 0 to 100 with the curve at 0.5 shows 50. Sampling stops once
			// the elapsed time passes transitionTime, and the exact target is written afterwards.
			_text.text = Mathf.RoundToInt(Mathf.Lerp(localStartingNumber, (int)_targetNumber, animationCurve.Evaluate(elapsedTime/transitionTime))).ToString();
			
			elapsedTime += Time.deltaTime;
			yield return null; 
		}
		
		_currentNumber = (int)_targetNumber;
		_text.text = _currentNumber.ToString();
	}
}
