using UnityEngine;
using TorneVik.Common;

/// <summary>
/// Moves the cloud transform between the hidden and visible heights as the weekly challenge slider
/// moves.
/// </summary>
public class StickyCloudParallaxEffect : MonoBehaviour {
    [SerializeField]
    private Transform _parallaxTransform;
    [SerializeField]
    private Transform _cloudVisiblePosition;
    [SerializeField]
    private Transform _cloudHiddenPosition;
    [Tooltip("At what map position should the entire StickyClouds be shown?  Valid values are between 0 (bottom) and 1 (top) and more than MinShowCloudsSliderPosition")]
    [SerializeField]
    private float _maxShowCloudsSliderPosition;
    [Tooltip("At what map position should the entire StickyClouds be hidden?  Valid values are between 0 (bottom) and 1 (top) and less than MaxShowCloudsSliderPosition")]
    [SerializeField]
    private float _minShowCloudsSliderPosition;
    private float _normalizedSliderDifference;

    private void Start() {
        // The min and max slider positions must differ, or the division in ApplyParallaxEffect is
        // by zero.
        _normalizedSliderDifference = Mathf.Abs(_maxShowCloudsSliderPosition - _minShowCloudsSliderPosition);
        var weeklyChallengeView = CommonServiceFactory.GetService<Views>().WeeklyChallengeLobbyView;
        weeklyChallengeView.OnSliderValueChangedCallback += ApplyParallaxEffect;
    }

    private void ApplyParallaxEffect(float normalizedVerticalPosition) {
        normalizedVerticalPosition = Mathf.Clamp(normalizedVerticalPosition, _minShowCloudsSliderPosition, _maxShowCloudsSliderPosition);
        var normalizedPercentageTraveled = normalizedVerticalPosition - _minShowCloudsSliderPosition;
        // Example: min 0.6, max 0.9 and slider 0.75 give 0.15 / 0.3 = 0.5.
        var normalizedValue = normalizedPercentageTraveled / _normalizedSliderDifference;
        SetCloudVisibility(normalizedValue);
    }

    private void SetCloudVisibility(float percentageVisiblity) {
        // A value of 1 puts the clouds at the visible height and 0 at the hidden height.
        var updatedPositionY = Mathf.Lerp(_cloudVisiblePosition.localPosition.y, _cloudHiddenPosition.localPosition.y, (1f - percentageVisiblity));
        // The two-argument Vector3 constructor sets z to 0.
        _parallaxTransform.localPosition = new Vector3(_parallaxTransform.localPosition.x, updatedPositionY);
    }
}
