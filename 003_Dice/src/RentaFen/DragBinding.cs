using UnityEngine.EventSystems;

namespace RentaFen
{
	/// <summary>
	/// Concrete Command binding for drags
	/// </summary>
	public class DragBinding : CommandBinding , IDragHandler
	{
		public void OnDrag(PointerEventData eventData)
		{
			// Passes the pointer's offset from the press point in screen pixels. A press at
			// (100,200) dragged to (130,180) gives (30,-20).
			Invoke(eventData.position - eventData.pressPosition);
		}
	}
}
