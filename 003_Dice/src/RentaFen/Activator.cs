using UnityEngine;

namespace RentaFen {
	/// <summary>
	/// The activator service that MojoApplication holds.
	/// </summary>
	public class Activator : MonoBehaviour, IActivator {
	}
}
