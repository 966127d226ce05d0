using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace RentaFen
{
	/// <summary>
	/// Concrete Command binding for PointerDown input events.
	/// </summary>
	public class PointerDownBinding : CommandBinding , IPointerDownHandler
	{

		public void OnPointerDown(PointerEventData eventData)
		{
			Selectable selectable = GetComponent<Selectable>();
			
			// With no Selectable it always invokes; otherwise only when it is interactable.
			if (selectable == null || selectable.IsInteractable())
			{
				Invoke();
			}
		}
	}
}
