using UnityEngine.EventSystems;

namespace RentaFen
{
	/// <summary>
	/// Concrete Command binding for mouse/finger hover. Invokes only while the global pointer is down.
	/// </summary>
	public class HoverBinding : CommandBinding , IPointerEnterHandler
	{

		public void OnPointerEnter(PointerEventData eventData)
		{
			// Entering with no pointer pressed does nothing, so this fires only while a press is
			// dragged across.
			if (MojoApplication.Instance.Input.IsPointerDown)
			{
				Invoke();
			}
		}
	}
}
