using UnityEngine;

namespace RentaFen {
	/// <summary>
	/// The toaster service that MojoApplication holds; the game queues its toasts with ToasterManager.
	/// </summary>
	public class Toaster : MonoBehaviour, IToaster {
	}
}
