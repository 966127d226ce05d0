using UnityEngine;

namespace RentaFen {
	public class MojoInput : MonoBehaviour, IMojoInput {

		Vector2 previousSingleTouchPos;
		
		void Update()
		{
			//store the position of the single touch because Unity mucks with the position once
			//it determines that the finger went up.
			if (Input.touchCount == 1)
				previousSingleTouchPos = Input.touches[0].position;
		}
		
		public bool IsPointerDown {
			get {
                // Mouse takes precedence when present. Touch counts only with exactly one finger,
                // so two fingers read as not pressed.
                if (Input.mousePresent)
					return Input.GetMouseButton(0);
				else
					return Input.touchCount == 1;
			}
		}
		
		public Vector2 PointerPos {
			get {
                if (Input.mousePresent)
                {
		            var mousePos = Input.mousePosition;
					return new Vector2(mousePos.x, mousePos.y);
				}
				else {
					if (Input.touchCount == 1)
						previousSingleTouchPos = Input.touches[0].position;
					// After a lift or during multi-touch, the last single-touch position is
					// returned.
					return previousSingleTouchPos;
				}
			}
		}
	}
}
