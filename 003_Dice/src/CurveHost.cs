/*
 * Holds one AnimationCurve, set in the Inspector, for other components to read.
 */
using UnityEngine;

public class CurveHost : MonoBehaviour {
	public AnimationCurve curve;
}
