using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace RentaFen
{
	/// <summary>
	/// Binds a ViewModel's method to the event system's drag-and-drop for drop operations.
	/// Argument type is determined by the first argument of the methodName specified, and how closely it comes to that.
	/// </summary>
	public class DropBinding : CommandBinding , IDropHandler
	{
		public void OnDrop(PointerEventData eventData)
		{
			Type type = this.ArgumentType;
			if (type == null)
			{
				Invoke();
			}
			else
			{
				// If the dragged object has no such component, the null falls through to Invoke's
				// other argument rules.
				Invoke(eventData.pointerDrag.GetComponent(type));
			}
		}
	}
}
