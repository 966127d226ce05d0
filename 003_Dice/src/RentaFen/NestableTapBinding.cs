using UnityEngine.EventSystems;

namespace RentaFen
{
	/// <summary>
	/// An improved tap binding which tighter correlates to the underlying OS tap behaviour. Has additional IPointerDown and IPointerUpHandler.
	/// No child NestableTapBindings will intercept inputs from the parent.
	/// </summary>
	public class NestableTapBinding : TapBinding, IPointerDownHandler, IPointerUpHandler
	{
		/// <summary>
		/// Implementing these handlers, even empty, makes this object the press target, so pointer
		/// down and up are not passed up to parent handlers.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
		}

		public void OnPointerUp(PointerEventData eventData)
		{
		}
	}
}
