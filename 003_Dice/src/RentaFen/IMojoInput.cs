using UnityEngine;

namespace RentaFen {
	/// <summary>
	/// The pointer, whether mouse or a single touch.
	/// </summary>
	public interface IMojoInput {
		bool IsPointerDown { get; }
		Vector2 PointerPos { get; }
	}
}
