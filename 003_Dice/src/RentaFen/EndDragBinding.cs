using UnityEngine;
using UnityEngine.EventSystems;

namespace RentaFen
{
	/// <summary>
	/// Concrete Command binding for End Drags (when the drag is released)
	/// </summary>
	public class EndDragBinding : CommandBinding , IEndDragHandler
	{
		public void OnEndDrag(PointerEventData eventData)
		{
			// No custom argument, so the method's arguments follow Invoke's tag rules.
			Invoke();
		}
	}
}
