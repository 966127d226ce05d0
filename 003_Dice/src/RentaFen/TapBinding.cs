using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RentaFen
{
	public class TapBinding : CommandBinding, IPointerClickHandler
	{
		[Tooltip("The minimum number of seconds that must pass before subsequent taps will trigger the binding again")]
		public float minSecondsBetweenTaps;
		[Tooltip("If the pointer moves signficantly after going down, should we ignore the click?")]
		public bool ignoreIfPointerMoved = false;

		private float lastTapTime   = 0f;
		private Vector2 pointerDownPos;

		protected virtual void OnInvoke()
		{
		}
		
		public void OnPointerClick(PointerEventData eventData)
		{
			// The cooldown clock restarts on every click past the interval, even one then dropped
			// as non-interactable or as a swipe. With the default of zero, every click passes.
			if (Time.time - lastTapTime >= minSecondsBetweenTaps) {
				lastTapTime = Time.time;
				var selectable = GetComponent<Selectable>();

				if (selectable == null || selectable.IsInteractable()) {
					//If the user moved the pointer too much, it was probably a swipe or a flick
					if (ignoreIfPointerMoved){
						// don't consider the tap as valid if the pointer move exceeds 3% of screen width
						var swipeThreshold = Screen.width * .03f;

						var vec = eventData.pressPosition - eventData.position;
						// Squared lengths avoid a square root. Example: on a 1080-pixel-wide
						// screen the threshold is 32.4 pixels.
						if (vec.sqrMagnitude > swipeThreshold * swipeThreshold) {
							return;
						}
					}
					Bugsnag.LeaveBreadcrumb($"Tapped on {gameObject.name} to call {viewModel}.{methodName}");
					this.Invoke(null);
				}
			}
		}
	}
}
