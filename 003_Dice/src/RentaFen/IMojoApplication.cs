using System.Collections;
using UnityEngine;

namespace RentaFen {
	/// <summary>
	/// The application-wide host of the framework's services and coroutines.
	/// </summary>
	public interface IMojoApplication {
		IActivator Activator { get; }
		IToaster Toaster { get; }
		IMojoInput Input { get; }
		ISegueManager SegueManager { get; }
		GameObject gameObject { get; }
		Coroutine StartCoroutine(IEnumerator routine);
	}
}
