using UnityEngine.EventSystems;

namespace RentaFen
{
	/// <summary>
	/// Concrete Command binding for clicks.
	/// </summary>
	public class ClickBinding : CommandBinding, IPointerClickHandler
	{
		public void OnPointerClick(PointerEventData eventData)
		{
			Invoke();
		}
	}
}
